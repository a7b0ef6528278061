/*
 * Defines an IDL struct event that names one external module by its object ID. The repository ID
 * attribute binds the struct to its IDL type for IIOP.NET marshalling.
 */
namespace DS.Events {
    using System;
    using Ch.Elca.Iiop.Idl;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [Serializable()]
    [StructLayout(LayoutKind.Auto)]
    [IdlStructAttribute()]
    [RepositoryIDAttribute("IDL:DS/Events/ExternalModuleActivity:1.0")]
    public struct ExternalModuleActivity : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// This is the struct's sole payload, and the constructor assigns it directly.
        /// </summary>
        public DS.OID ExternalModuleObjectId;
        
        // Constructor which takes all attributes
        public ExternalModuleActivity(DS.OID ExternalModuleObjectId) {
            this.ExternalModuleObjectId = ExternalModuleObjectId;
        }
    }
}
