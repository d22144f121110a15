using Framework.Core.Business;

namespace Framework.Core.Win.UI
{
    public class SessionBizCtxProvider : PageBizCtxProvider
    {
        /// <summary>
        /// Adds nothing to the base; the distinct type only marks the session level.
        /// </summary>
        public SessionBizCtxProvider(System.Windows.Forms.Form form)
            : base(form)
        { }
    }
}
