/*
 * Defines an IDL struct event with one boolean member, which IIOP.NET marshals under repository ID
 * DS/Events/Empty.
 */
namespace DS.Events {
    using System;
    using Ch.Elca.Iiop.Idl;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [Serializable()]
    [StructLayout(LayoutKind.Auto)]
    [IdlStructAttribute()]
    [RepositoryIDAttribute("IDL:DS/Events/Empty:1.0")]
    public struct Empty : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// This is the only member. IDL structs need at least one field, so this gives the type
        /// something to marshal.
        /// </summary>
        public bool Dummy;
        
        // Constructor which takes all attributes
        public Empty(bool Dummy) {
            this.Dummy = Dummy;
        }
    }
}
