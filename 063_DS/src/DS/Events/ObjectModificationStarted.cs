/*
 * Defines an IDL struct event naming an object whose modification has begun. It carries the
 * object's ID and value category, and IIOP.NET maps it through its repository ID.
 */
namespace DS.Events {
    using System;
    using Ch.Elca.Iiop.Idl;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The attribute order here differs from the other event structs, but C# attribute order has no
    /// effect on the IDL mapping.
    /// </summary>
    [Serializable()]
    [StructLayout(LayoutKind.Auto)]
    [RepositoryIDAttribute("IDL:DS/Events/ObjectModificationStarted:1.0")]
    [IdlStructAttribute()]
    public struct ObjectModificationStarted : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        public DS.OID AffectedObjectId;
        
        public DS.TValueCategory AffectedObjectCategory;
        
        // Constructor which takes all attributes
        public ObjectModificationStarted(DS.OID AffectedObjectId, DS.TValueCategory AffectedObjectCategory) {
            this.AffectedObjectId = AffectedObjectId;
            this.AffectedObjectCategory = AffectedObjectCategory;
        }
    }
}
