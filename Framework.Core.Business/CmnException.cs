using System;

namespace Framework.Core.Common {
    /// <summary> Base class for the framework's execptions. </summary>
    public class CmnException : Exception {
        /// <summary> Default constructor. </summary>
        public CmnException () : base () { }
        /// <summary> Alternative constructor. </summary>
        /// <param name="message">Message to be shown to user.</param>
        public CmnException (string message) : base (message) { }
        /// <summary> Alternative constructor. </summary>
        /// <param name="message">Message to be shown to user.</param>
        /// <param name="innerException">Inner execption.</param>
        public CmnException (string message, Exception innerException) : base (message, innerException) { }
    }
}
