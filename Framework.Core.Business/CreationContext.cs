using System;

namespace Framework.Core.Business {  
    /// <summary> Business context attribute. </summary>
    public class CreationContext : Attribute {
        /// <summary> Get or set business context attribute. </summary>
        public CreationContextLocation BusinessContext { get; set; }

        /// <summary> Constructor. </summary>
        public CreationContext (CreationContextLocation businessContext) {
            // The location is read by BizContext only when this attribute's type is exactly
            // CreationContext.
            BusinessContext = businessContext;
        }

        /// <summary> Constructor. </summary>
        public CreationContext () {
            // None makes the type behave as if it had no attribute: a new instance on every
            // request.
            BusinessContext = CreationContextLocation.None;
        }
    }
}
