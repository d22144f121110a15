using System.Linq;

namespace Framework.Core.Business {
    /// <summary> Factory for creating business instances. </summary>
    public class BusinessFactory {
        IBizContextProvider<BizBase> _sessionBizCtx;
        IBizContextProvider<BizBase> _applicationBizCtx;

        /// <summary> Creates business instances. </summary>
        public static T Create <T> (IBizContextProvider<BizBase> sessionBizCtx, IBizContextProvider<BizBase> applicationBizCtx) where T : BizBase {
            // A fresh factory per call, because the handlers read the providers held in its
            // fields.
            BusinessFactory instanceFactory = new BusinessFactory ();
            return instanceFactory.CreateBusiness <T> (sessionBizCtx, applicationBizCtx);
        }

        /// <summary> Private constructor. </summary>
        private BusinessFactory () { }
        /// <summary> Create business entity. </summary>
        /// <param name="sessionBizCtx"> Session context provider.</param>
        /// <param name="applicationBizCtx"> Application context provider.</param>
        private T CreateBusiness<T> (IBizContextProvider<BizBase> sessionBizCtx, IBizContextProvider<BizBase> applicationBizCtx) where T : BizBase {
            // The providers must be stored before the handlers are attached, since the handlers
            // read these fields and not the context's.
            _sessionBizCtx = sessionBizCtx;
            _applicationBizCtx = applicationBizCtx;
            BizContext<T> bizContext = BizContext<T>.CreateBusinessContext (_sessionBizCtx, _applicationBizCtx);
            bizContext.GetValue += bizContext_GetValue;
            bizContext.PutValue += bizContext_PutValue;
            // Handlers are attached first, because creation raises them to look up and store the
            // instance.
            return bizContext.CreateBusiness ();
        }

        /// <summary> Get bizobject from context. </summary>
        /// <param name="sender"> Sender of event.</param>
        /// <param name="e"> Context location.</param> 
        void bizContext_GetValue<T> (object sender, BizEventArgs<T> e) where T : BizBase {
            // Raised from BizContext.Get: fills e.Value from the store, keyed by the type's full
            // name, so each store holds one instance per type.
            switch (e.ContextType) {
            case CreationContextLocation.None:
                break;
            case CreationContextLocation.Session:
                // An entry of another type gives null through the cast, and a new instance is then
                // created and stored over it.
                e.Value = _sessionBizCtx [typeof (T).FullName] as T;
                break;
            case CreationContextLocation.Application:
                e.Value = _applicationBizCtx [typeof (T).FullName] as T;
                break;
            }
        }

        /// <summary> Put bizobject into context. </summary>
        /// <param name="sender"> Sender of event.</param>
        /// <param name="e"> Context location.</param> 
        void bizContext_PutValue<T> (object sender, BizEventArgs<T> e) where T : BizBase {
            // Raised from BizContext.Put: writes e.Value to the chosen store under the type's full
            // name, replacing any earlier entry.
            switch (e.ContextType) {
            case CreationContextLocation.None:
                break;
            case CreationContextLocation.Session:
                _sessionBizCtx [typeof (T).FullName] = e.Value;
                break;
            case CreationContextLocation.Application:
                _applicationBizCtx [typeof (T).FullName] = e.Value;
                break;
            }
        }
    }
}
