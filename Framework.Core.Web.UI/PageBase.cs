/*
 * Lets pages obtain business objects from the business factory using this page's session and
 * application state.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Framework.Core.Web.UI
{
    public class PageBase : System.Web.UI.Page
    {
        /// <summary>
        /// 创建与业务类型一致的业务实例（如果系统中已存在某个名称的实例，则将该实例返回）
        /// </summary>
        protected TBizBase CreateBusiness<TBizBase>() where TBizBase : Core.Business.BizBase
        {
            // Two fresh providers per call; both wrap this same page instance.
            return Core.Business.BusinessFactory.Create<TBizBase>(
                new SessionBizCtxProvider(this),
                new ApplicationBizCtxProvider(this));
        }
    }
}
