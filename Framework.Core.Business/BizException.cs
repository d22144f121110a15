using System;
using Framework.Core.Common;

namespace Framework.Core.Business {
    /// <summary> Class for signaling business execptions. </summary>
    public class BizException : CmnException {
        /// <summary> Default constructor. </summary>
        public BizException () : base () { }
        /// <summary> Alternative constructor. </summary>
        /// <param name="message">Message to be shown to user.</param>
        public BizException (string message) : base (message) { }
        /// <summary> Alternative constructor. </summary>
        /// <param name="message">Message to be shown to user.</param>
        /// <param name="innerException">Inner execption.</param>
        public BizException (string message, Exception innerException) : base (message, innerException) { }
        /// <summary> Alternative constructor. </summary>
        /// <param name="exception">Exception.</param>
        public BizException (Exception exception) : base (exception.Message, exception) { }
    }
}
