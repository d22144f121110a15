using System;

namespace Framework.Core.Business {
    /// <summary> Bussiness event data. Internal use only. </summary>
    internal class BizEventArgs<T> : EventArgs where T : BizBase {
        /// <summary> Business object instance. </summary>
        private T _value;

        /// <summary> Get or set business object instance. </summary>
        public T Value {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary> Context location. </summary>
        public CreationContextLocation ContextType { get; set; }

        /// <summary> Default constructor. </summary>
        public BizEventArgs () {
            // Value stays null until a lookup fills it or Put assigns it.
            _value = default (T);
        }

        /// <summary> Constructor. </summary>
        public BizEventArgs (T value) {
            // ContextType is left at None here and must be set before the args are raised.
            _value = value;
        }
    }
}
