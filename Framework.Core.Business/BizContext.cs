using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace Framework.Core.Business {
    public interface IBizContextProvider<T> where T : BizBase {
        /// <summary> Indexer. </summary>
        T this [String name] { get; set; }
    }

    /// <summary> Base class for bizcontext provider. </summary>
    public abstract class BizContextProvider<T> : IBizContextProvider<T> where T : BizBase {
        /// <summary> Indexer. </summary>
        public abstract T this [String name] { get; set; }

        /// <summary> Default constructor. </summary>
        public BizContextProvider () { }
    }

    /// <summary> Context for creating business instances. </summary>
    /// <typeparam name="T">BizBase based type.</typeparam>
    public class BizContext<T> : IBizContextProvider<T> where T : BizBase {
        /// <summary> Session context provider instance. </summary>
        private IBizContextProvider<BizBase> _sessionBizCtx;
        /// <summary> Application context provider instance. </summary>
        private IBizContextProvider<BizBase> _applicationBizCtx;
        /// <summary> Event indicating a get operation for business objects. </summary>
        #region BizEventHandler
        internal event BizEventHandler GetValue;
        internal delegate void BizEventHandler (object sender, BizEventArgs<T> e);
        #endregion BizEventHandler

        /// <summary> Event indicating a put operation for business objects. </summary>
        #region BizEventHandler
        internal event BizEventHandler PutValue;
        #endregion BizEventHandler

        /// <summary>
        /// One args object is reused for every lookup and store, so Get returns whatever Value was
        /// last left in it.
        /// </summary>
        private BizEventArgs<T> _valueEventArgs;                // Event data.
        private T _instance;                                    // Business object instance.
        /// <summary>
        /// Static per closed type T and per thread; it always holds the context made by the
        /// thread's latest CreateBusinessContext call for that T.
        /// </summary>
        [ThreadStatic]
        private static BizContext<T> _bizContext;               // Context instance.
        private CreationContextLocation _contextType;           // Session context type.

        /// <summary> Get or set current instance of bussiness object.</summary>
        private T Instance {
            get { return _instance; }
            set { _instance = value; }
        }

        /// <summary> Get or set session state.</summary>
        public CreationContextLocation ContextType {
            get { return _contextType; }
            set { _contextType = value; }
        }

        /// <summary> Create instance of context. (Factory method.)
        /// <param name="sessionbizctx"> Session context provider instance.</param>
        /// <param name="applicationbizctx"> Application context provider instance.</param></summary>
        public static BizContext<T> CreateBusinessContext (IBizContextProvider<BizBase> sessionBizCtx, IBizContextProvider<BizBase> applicationBizCtx) {
            // Replaces the thread's context for T, which CreateBusinessInstance and
            // CreateBusinessInContext then act on.
            _bizContext = new BizContext<T> (sessionBizCtx, applicationBizCtx);
            return _bizContext;
        }

        /// <summary> Create new instance of business class. </summary>
        public T CreateBusiness () {

            // Check CreationContext attribute in business objects to determine context, maybe there is no attribute 
            // means no dependency injection.

            Object [] attributes = typeof (T).GetCustomAttributes (false);
            // Exact type match, so attributes derived from CreationContext are not recognized.
            IEnumerable<Object> creationContexts = attributes.Where (a => a.GetType () == typeof (CreationContext));
            if (creationContexts == null || !creationContexts.Any ())
                return CreateBusinessInstance ();

            // Only the first matching attribute is used.
            CreationContext bizAttribute = creationContexts.First () as CreationContext;
            this._contextType = bizAttribute.BusinessContext;

            switch (this._contextType) {
            case CreationContextLocation.None:
                break;
            default:
                // Session and Application both go through the store lookup; only the event args'
                // ContextType picks the store.
                return CreateBusinessInContext (_contextType);
            }

            return CreateBusinessInstance ();
        }

        /// <summary> Creates instance of business object in current creation context. </summary>
        /// <returns>BizBase based type instance.</returns>
        private T CreateBusinessInstance () {
            // T must declare a public constructor taking exactly two IBizContextProvider<BizBase>
            // arguments; otherwise ctor is null and the Invoke call fails.
            ConstructorInfo ctor = typeof (T).GetConstructor (new Type [] {
                    typeof (IBizContextProvider<BizBase>)
                  , typeof (IBizContextProvider<BizBase>)
                });
            T instance = (T)ctor.Invoke (new object [] {
                        _sessionBizCtx
                      , _applicationBizCtx
                });

            // The result is also recorded on the thread's static context for T, not only on this
            // instance.
            _bizContext.Instance = instance;
            return _bizContext.Instance;
        }

        /// <summary> Create business object per session. </summary>
        /// <param name="context">Context location type.</param> 
        private T CreateBusinessInContext (CreationContextLocation context) {
            // A lookup that finds nothing, or finds an entry of another type, yields null.
            _bizContext.Instance = _bizContext.Get ();
            if (_bizContext.Instance == null) {
                // Created and stored only on a miss, so later requests in the same store get this
                // same instance.
                _bizContext.Instance = CreateBusinessInstance ();
                _bizContext.Put (_bizContext.Instance);
            }
            return _bizContext.Instance;
        }

        /// <summary> Default private constructor. </summary>
        private BizContext (IBizContextProvider<BizBase> sessionBizCtx, IBizContextProvider<BizBase> applicationBizCtx) {
            _sessionBizCtx = sessionBizCtx;
            _applicationBizCtx = applicationBizCtx;
            // Created once per context and reused by every Get and Put.
            _valueEventArgs = new BizEventArgs<T> ();
        }

        /// <summary> Calls registered PutValue event handler. </summary>
        /// <param name="sender">Usually BizBase.</param> 
        internal void OnPutValue (object sender, BizEventArgs<T> e) {
            // With no handler attached, Value is not changed by the event.
            if (PutValue != null)
                PutValue (sender, e);
        }

        /// <summary> Calls registered GetValue event handler. </summary>
        /// <param name="sender">Usually BizBase.</param> 
        internal void OnGetValue (object sender, BizEventArgs<T> e) {
            if (GetValue != null)
                GetValue (sender, e);
        }

        /// <summary> A value is set from outside. </summary>
        /// <param name="p">Instance of BizBase.</param>
        protected void Put (T p) {
            _valueEventArgs.Value = p;
            _valueEventArgs.ContextType = _contextType;
            // Storing raises PutValue, whose factory handler writes to the store.
            OnPutValue (_instance, _valueEventArgs);
        }
        /// <summary> Get instance of business object from the context. </summary>
        /// <returns>Null object if no instance was found.</returns>
        protected T Get () {
            // ContextType must be set before raising, because the handler selects the store from
            // it; None leaves Value as it is.
            _valueEventArgs.ContextType = _contextType;
            OnGetValue (_instance, _valueEventArgs);
            return _valueEventArgs.Value;
        }

        /// <summary> Indexxer for puting or getting instances to or from the context. </summary>
        /// <param name="name">Name of instance context.</param> 
        public T this [String name] {
            get {
                // The name argument is ignored; the key comes from T's full name in the factory
                // handlers.
                return Get ();
            }
            set {
                Put (value);
            }
        }
    }

    /// <summary> Context location. </summary>
    public enum CreationContextLocation {
        /// <summary> Create business objects without context. </summary>
        None,
        /// <summary> Create businss object in session context. </summary>         
        Session,
        /// <summary> Create business object in application context. </summary>
        Application
    }
}
