/*
 * Carries a user's Login, Name and Description as one IDL struct sent over IIOP. The constructor
 * copies its three arguments into the fields of the same names, in the order given, and checks
 * none of them.
 */
namespace AAC.IDomain_package {
using System;
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling.Types;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    [IdlStructAttribute()]
    [Serializable()]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    [RepositoryIDAttribute("IDL:AAC/IDomain/TUser:1.0")]
    public struct TUser : IIdlEntity {
        
        /// <summary>
        /// Each string field is marked wide, so IIOP.NET marshals it as a CORBA wstring rather than
        /// a narrow string.
        /// </summary>
        [WideCharAttribute(true)]
        [StringValueAttribute()]
        public string Login;
        
        [WideCharAttribute(true)]
        [StringValueAttribute()]
        public string Name;
        
        [WideCharAttribute(true)]
        [StringValueAttribute()]
        public string Description;
        
        public TUser(string Login, string Name, string Description) {
            this.Login = Login;
            this.Name = Name;
            this.Description = Description;
        }
    }
}
