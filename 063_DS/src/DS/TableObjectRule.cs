namespace DS {
using System;
using Ch.Rennolix.Iiop.Idl;
using Ch.Rennolix.Iiop.Marshalling.Types;
using Ch.Rennolix.Iiop.Marshalling;
using Ch.Rennolix.Iiop.CdrSerialization;
using omg.org.CORBA;
using org.omg.CORBA;
    
    
    /// <summary>
    /// Links a column, by index, to a property tag. ColumnIndex is a signed 32-bit IDL long, and
    /// fields keep declaration order.
    /// </summary>
    [IdlStructAttribute()]
    [Serializable()]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    [RepositoryIDAttribute("IDL:DS/TableObjectRule:1.0")]
    public struct TableObjectRule : IIdlEntity {
        
        public int ColumnIndex;
        
        public TPropertyTag RecivePropertyTag;
        
        public TableObjectRule(int ColumnIndex, TPropertyTag RecivePropertyTag) {
            this.ColumnIndex = ColumnIndex;
            this.RecivePropertyTag = RecivePropertyTag;
        }
    }
}
