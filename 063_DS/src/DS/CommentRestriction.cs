/*
 * Pairs an array of ObjectProperty values with a TableRestriction as one IDL struct. The
 * constructor stores both as given, which means the array reference is shared with the caller, not
 * copied, and it does no null checks.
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
    [RepositoryIDAttribute("IDL:DS/CommentRestriction:1.0")]
    public struct CommentRestriction : IIdlEntity {
        
        /// <summary>
        /// A bound of 0 marks the sequence as unbounded, so any number of properties, including
        /// none, can be sent.
        /// </summary>
        [IdlSequenceAttribute(0L)]
        public ObjectProperty[] Properties;
        
        public TableRestriction Restriction;
        
        public CommentRestriction(ObjectProperty[] Properties, TableRestriction Restriction) {
            this.Properties = Properties;
            this.Restriction = Restriction;
        }
    }
}
