/*
 * Defines an IDL struct event that carries the origin string of a user login.
 */
namespace DS.Events {
    using System;
    using Ch.Elca.Iiop.Idl;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [Serializable()]
    [StructLayout(LayoutKind.Auto)]
    [IdlStructAttribute()]
    [RepositoryIDAttribute("IDL:DS/Events/UserLoggedIn:1.0")]
    public struct UserLoggedIn : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// StringValueAttribute maps this field to an IDL string rather than a boxed value type,
        /// and WideCharAttribute(true) makes it a wide string.
        /// </summary>
        [StringValueAttribute()]
        [WideCharAttribute(true)]
        public string Origin;
        
        // Constructor which takes all attributes
        public UserLoggedIn(string Origin) {
            this.Origin = Origin;
        }
    }
}
