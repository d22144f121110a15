namespace Framework.Core.Business {
    /// <summary> Base class for business objects. </summary>
    public class BizBase { 
        /// <summary> Get session bussiness context provider. </summary>
        private IBizContextProvider<BizBase> _sessionBizCtx;
        /// <summary> Get application bussiness context provider. </summary>
        private IBizContextProvider<BizBase> _applicationBizCtx;

        /// <summary> Get session bussiness context provider. </summary>
        public IBizContextProvider<BizBase> SessionBizCtx {
            // Null when the object was built with a null session provider; derived objects pass it
            // on unchanged through CreateBusiness.
            get { return _sessionBizCtx; }
        }
        /// <summary> Get application bussiness context provider. </summary>
        public IBizContextProvider<BizBase> ApplicationBizCtx {
            get { return _applicationBizCtx; }
        }

        /// <summary> Default constructor. </summary>
        private BizBase () { }
        /// <summary> Constructor for bussiness objects.
        /// <param name="sessionbizctx"> Session context provider instance.</param>
        /// <param name="applicationbizctx"> Application context provider instance.</param></summary>
        public BizBase (IBizContextProvider<BizBase> sessionBizCtx, IBizContextProvider<BizBase> applicationBizCtx) {
            // Both providers are kept so that objects made through CreateBusiness share the same
            // session and application stores as this one.
            _sessionBizCtx = sessionBizCtx;
            _applicationBizCtx = applicationBizCtx; 
        }

        /// <summary> Create new business objects business factory. </summary>
        protected TBizBase CreateBusiness<TBizBase> () where TBizBase : BizBase {
            // The new object gets this object's providers, so a session- or application-scoped
            // type resolves to the instance already held in the same store.
            return BusinessFactory.Create<TBizBase> (_sessionBizCtx, _applicationBizCtx);
        }
    }
}
