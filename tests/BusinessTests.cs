/*
 * Tests how CreateBusiness picks instances when called from a form or a business object, for types
 * with no, Session or Application CreationContext. Each test checks, through the SessionBizCtx and
 * ApplicationBizCtx stores keyed by type full name, whether an instance is new per call, kept per
 * form or shared by all forms. RacedBiz and RawProvider let tests overlap two session creations
 * and place a non-business value straight into a store.
 */
using System;
using Framework.Core.Business;
using Framework.Core.Common;
using Framework.Core.Win.UI;
using Xunit;

namespace Framework.Core.Tests
{
    public class TestForm : FormBase
    {
        public T Make<T>() where T : BizBase => CreateBusiness<T>();
    }

    public class Plain : BizBase
    {
        public Plain(IBizContextProvider<BizBase> session, IBizContextProvider<BizBase> application) : base(session, application) { }
        public T Make<T>() where T : BizBase => CreateBusiness<T>();
    }

    /// <summary>
    /// The attribute with no argument is checked to act like none: a new instance each call,
    /// nothing stored.
    /// </summary>
    [CreationContext]
    public class NoneBiz : Plain
    {
        public NoneBiz(IBizContextProvider<BizBase> session, IBizContextProvider<BizBase> application) : base(session, application) { }
    }

    [CreationContext(CreationContextLocation.Session)]
    public class SessionBiz : Plain
    {
        public SessionBiz(IBizContextProvider<BizBase> session, IBizContextProvider<BizBase> application) : base(session, application) { }
    }

    [CreationContext(CreationContextLocation.Application)]
    public class ApplicationBiz : Plain
    {
        public ApplicationBiz(IBizContextProvider<BizBase> session, IBizContextProvider<BizBase> application) : base(session, application) { }
    }

    [CreationContext(CreationContextLocation.Session)]
    public class RacedBiz : Plain
    {
        /// <summary>
        /// Run once by the next RacedBiz constructor; clearing it first stops the nested creation
        /// from running it again.
        /// </summary>
        public static Action Racer;
        public RacedBiz(IBizContextProvider<BizBase> session, IBizContextProvider<BizBase> application) : base(session, application)
        {
            Action racer = Racer;
            Racer = null;
            if (racer != null)
            {
                var thread = new System.Threading.Thread(() => racer());
                thread.Start();
                // Join keeps the outer construction unfinished until the other thread's RacedBiz
                // exists, so both creations overlap.
                thread.Join();
            }
        }
    }

    public class RawProvider : PageBizCtxProvider
    {
        public RawProvider(System.Windows.Forms.Form form) : base(form) { }
        /// <summary>
        /// Writes straight into the protected store, bypassing CreateBusiness, so a test can put a
        /// value that is not a BizBase under a key.
        /// </summary>
        public void Store(string name, object value) => _contextHolder[name] = value;
    }

    public class BusinessTests
    {
        [Fact]
        public void WithoutContextEachCallGivesNewInstanceHoldingFormProviders()
        {
            using (var form = new TestForm())
            {
                var first = form.Make<Plain>();
                Assert.NotSame(first, form.Make<Plain>());
                Assert.IsType<SessionBizCtxProvider>(first.SessionBizCtx);
                Assert.IsType<ApplicationBizCtxProvider>(first.ApplicationBizCtx);
                Assert.NotSame(first.Make<NoneBiz>(), first.Make<NoneBiz>());
                Assert.Null(first.SessionBizCtx[typeof(NoneBiz).FullName]);
            }
        }

        [Fact]
        public void SessionTypeIsOneInstancePerSessionStore()
        {
            using (var form = new TestForm())
            {
                var owner = form.Make<Plain>();
                var session = owner.Make<SessionBiz>();
                Assert.Same(session, owner.Make<SessionBiz>());
                Assert.Same(session, owner.SessionBizCtx[typeof(SessionBiz).FullName]);
                Assert.Same(owner.SessionBizCtx, session.SessionBizCtx);
                // A fresh Plain from the same form still gets the same SessionBiz, so the store
                // belongs to the form, not to the owning object.
                Assert.Same(session, form.Make<Plain>().Make<SessionBiz>());
                using (var other = new TestForm())
                {
                    var otherOwner = other.Make<Plain>();
                    // A second form has its own session store and its own SessionBiz.
                    Assert.NotSame(session, otherOwner.Make<SessionBiz>());
                    RacedBiz otherRaced = null;
                    // While owner's RacedBiz is being built, otherOwner builds one for the other
                    // form; each store must end up with its own instance.
                    RacedBiz.Racer = () => otherRaced = otherOwner.Make<RacedBiz>();
                    var raced = owner.Make<RacedBiz>();
                    Assert.Same(raced, owner.SessionBizCtx[typeof(RacedBiz).FullName]);
                    Assert.Same(otherRaced, otherOwner.SessionBizCtx[typeof(RacedBiz).FullName]);
                }
            }
        }

        [Fact]
        public void ApplicationTypeLivesInApplicationStore()
        {
            using (var form = new TestForm())
            {
                var owner = form.Make<Plain>();
                var application = owner.Make<ApplicationBiz>();
                Assert.Same(application, owner.Make<ApplicationBiz>());
                Assert.Same(application, owner.ApplicationBizCtx[typeof(ApplicationBiz).FullName]);
                // Application objects are not also put into the session store.
                Assert.Null(owner.SessionBizCtx[typeof(ApplicationBiz).FullName]);
                using (var other = new TestForm())
                    Assert.Same(application, other.Make<Plain>().Make<ApplicationBiz>());
            }
        }

        [Fact]
        public void BizExceptionKeepsMessageAndInnerAndIsCmnException()
        {
            var inner = new InvalidOperationException("inner");
            CmnException caught = Assert.ThrowsAny<CmnException>((Action)(() => throw new BizException("outer", inner)));
            Assert.Equal("outer", caught.Message);
            Assert.Same(inner, caught.InnerException);
            // With only an inner exception, the message is taken from it.
            var wrapped = new BizException(inner);
            Assert.Equal("inner", wrapped.Message);
            Assert.Same(inner, wrapped.InnerException);
        }

        [Fact]
        public void StoreRules()
        {
            using (var form = new TestForm())
            {
                var owner = form.Make<Plain>();
                string name = typeof(SessionBiz).FullName;
                // A slot holding an object of the wrong type is replaced: CreateBusiness builds a
                // SessionBiz and overwrites the Plain.
                owner.SessionBizCtx[name] = form.Make<Plain>();
                var session = owner.Make<SessionBiz>();
                Assert.IsType<SessionBiz>(session);
                Assert.Same(session, owner.SessionBizCtx[name]);

                var raw = new RawProvider(form);
                raw.Store(name, "not a business object");
                // The indexer yields null both for a stored value that is not a business object
                // and for a key never stored.
                Assert.Null(raw[name]);
                Assert.Null(raw["missing"]);
            }
        }
    }
}
