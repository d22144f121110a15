/*
 * Counts page visits: each load asks CreateBusiness for a SessionCounter and an ApplicationCounter
 * and keeps what Next returns in fields for the page. A count grows across loads only if
 * CreateBusiness returns a kept instance, which each class's CreationContext attribute selects.
 */
using System;
using Framework.Core.Business;
using Framework.Core.Web.UI;

namespace Example.Web
{
    public class Default : PageBase
    {
        protected int SessionVisits;
        protected int ApplicationVisits;

        protected void Page_Load(object sender, EventArgs e)
        {
            SessionVisits = CreateBusiness<SessionCounter>().Next();
            ApplicationVisits = CreateBusiness<ApplicationCounter>().Next();
        }
    }

    /// <summary> Counts the visits of one visitor. </summary>
    [CreationContext(CreationContextLocation.Session)]
    public class SessionCounter : BizBase
    {
        /// <summary>
        /// Starts at zero, so the first Next on a new instance returns 1.
        /// </summary>
        private int _count;
        public SessionCounter(IBizContextProvider<BizBase> session, IBizContextProvider<BizBase> application) : base(session, application) { }
        public int Next() { return ++_count; }
    }

    /// <summary> Counts the visits of all visitors. </summary>
    [CreationContext(CreationContextLocation.Application)]
    public class ApplicationCounter : SessionCounter
    {
        public ApplicationCounter(IBizContextProvider<BizBase> session, IBizContextProvider<BizBase> application) : base(session, application) { }
    }
}
