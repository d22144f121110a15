using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Framework.Core.Business;

namespace Framework.Core.Win.UI
{
    public class SessionBizCtxProvider : PageBizCtxProvider
    {
        private static readonly ConditionalWeakTable<System.Windows.Forms.Form, Dictionary<string, object>> _sessionHolders = new ConditionalWeakTable<System.Windows.Forms.Form, Dictionary<string, object>>();
        /// <summary>
        /// Uses the store of its form, so every provider made for one form shares it.
        /// </summary>
        public SessionBizCtxProvider(System.Windows.Forms.Form form)
            : base(form)
        { this._contextHolder = _sessionHolders.GetOrCreateValue(form); }
    }
}
