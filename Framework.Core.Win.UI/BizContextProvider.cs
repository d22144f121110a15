/*
 * Stores business objects by name for a form. The page provider keeps its own dictionary, while
 * the application provider replaces it with one static dictionary, so every application provider
 * in the process reads and writes the same entries.
 */
using System.Collections.Generic;
using Framework.Core.Business;

namespace Framework.Core.Win.UI
{
    public class PageBizCtxProvider : BizContextProvider<BizBase>
    {
        protected System.Windows.Forms.Form _form;
        protected Dictionary<string, object> _contextHolder;
        public PageBizCtxProvider(System.Windows.Forms.Form form)
        {
            this._form = form;
            // Each instance starts with its own empty store; the session and application providers
            // put a shared one in its place.
            this._contextHolder = new Dictionary<string, object>();
        }
        public override BizBase this[string name]
        {
            get
            {
                // A missing name yields null instead of throwing.
                if (_contextHolder.ContainsKey(name))
                {
                    // A stored value that is not a BizBase also comes back as null.
                    return _contextHolder[name] as BizBase;
                }
                else
                    return null;
            }
            set
            {
                // Assigning to an existing name replaces its value.
                _contextHolder[name] = value;
            }
        }
    }
    public class ApplicationBizCtxProvider : PageBizCtxProvider
    {
        /// <summary>
        /// Created once per process and given to every instance in place of the base class's own
        /// dictionary.
        /// </summary>
        private static readonly Dictionary<string, object> _applicationHolder = new Dictionary<string, object>();
        public ApplicationBizCtxProvider(System.Windows.Forms.Form form)
            : base(form)
        { this._contextHolder = _applicationHolder; }
    }
}
