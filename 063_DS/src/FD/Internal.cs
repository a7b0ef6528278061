/*
 * Maps the IDL struct FD::TVersion, an int paired with a wstring name, for IIOP.NET marshalling.
 */
namespace FD {

    #region IDL Type: struct TVersionStruct (IDL:FD/TVersion:1.0)

    [global::Ch.Elca.Iiop.Idl.IdlStructAttribute()]
    [global::Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:FD/TVersion:1.0")]
    [global::System.Serializable()]
    [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Auto)]
    public struct TVersion : global::Ch.Elca.Iiop.Idl.IIdlEntity {
        /// <summary>
        /// C# int is the 32-bit IDL long.
        /// </summary>
        public int Number;
        
        [global::Ch.Elca.Iiop.Idl.StringValueAttribute()]
        [global::Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        public string Name;
        
        /// <summary>
        /// Sets both fields. TVersion is copied on assignment, and the Name string it shares is
        /// immutable.
        /// </summary>
        public TVersion(int Number, string Name) {
            this.Number = Number;
            this.Name = Name;
        }
    }

    #endregion
}
