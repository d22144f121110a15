/*
 * Adapts a page's Session and Application collections to the business-context indexer, so business
 * objects are read and stored by name in per-user or application-wide state, through the page kept
 * at construction.
 */
namespace Framework.Core.Web.UI
{
    public abstract class PageBizCtxProvider : Core.Business.BizContextProvider<Core.Business.BizBase>
    {
        protected System.Web.UI.Page _page;

        public PageBizCtxProvider(System.Web.UI.Page page)
        {
            _page = page;
        }

        public abstract override Core.Business.BizBase this[string name] { get; set; }
    }
    public class SessionBizCtxProvider : PageBizCtxProvider
    {
        public SessionBizCtxProvider(System.Web.UI.Page page) : base(page) { }

        public override Core.Business.BizBase this[string name]
        {
            get
            {
                // The as-cast yields null when the name is absent or holds a non-BizBase object.
                return _page.Session[name] as Core.Business.BizBase;
            }
            set
            {
                _page.Session[name] = value;
            }
        }
    }
    public class ApplicationBizCtxProvider : PageBizCtxProvider
    {
        public ApplicationBizCtxProvider(System.Web.UI.Page page) : base(page) { }

        public override Core.Business.BizBase this[string name]
        {
            get
            {
                return _page.Application[name] as Core.Business.BizBase;
            }
            set
            {
                // Application state is shared by every user of the web application.
                _page.Application[name] = value;
            }
        }
    }
}
