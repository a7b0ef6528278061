/*
 * Links a column index to a property tag as one IDL struct. ColumnIndex is a signed 32-bit integer
 * that is not range-checked here, so negative values or values past the last column are stored
 * unchanged.
 */
namespace DS {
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
