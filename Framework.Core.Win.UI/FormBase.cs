using System.Windows.Forms;
using Framework.Core.Business;

namespace Framework.Core.Win.UI
{
    public class FormBase : System.Windows.Forms.Form
    {
        protected TBizBase CreateBusiness<TBizBase>() where TBizBase : BizBase
        {
            // Every call builds fresh session and application providers; they share the form's
            // session store and the process's application store.
            return BusinessFactory.Create<TBizBase>(new SessionBizCtxProvider(this), new ApplicationBizCtxProvider(this));
        }
    }
}
