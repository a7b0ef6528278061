/*
 * Defines a batch property read. GetObjectProperties takes a sequence of object OIDs and a
 * sequence of property tags, and returns a sequence of sequences of ObjectProperty.
 */
using Ch.Elca.Iiop.Idl;
using Ch.Elca.Iiop.Marshalling;
using Ch.Elca.Iiop;
using omg.org.CORBA;

namespace DS {
#region Interface
#region IDL-to-C# Adapter
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    [RepositoryIDAttribute("IDL:DS/IAccessor:1.0")] 
    public interface IAccessor : Ch.Elca.Iiop.Idl.IIdlEntity {
        /// <summary>
        /// IdlSequence(0) and IdlSequence(1) mark the outer and inner dimensions of the jagged
        /// array as nested unbounded sequences.
        /// </summary>
        [FromIdlNameAttribute("GetObjectProperties")]
        [return: IdlSequence(0)]
        [return: IdlSequence(1)]
        DS.ObjectProperty[][] GetObjectProperties(
    [IdlSequence(0)]DS.OID[] OIDs, 
    [IdlSequence(0)]DS.TPropertyTag[] PropertyTags);

    }
#endregion IDL-to-C# Adapter
#endregion Interface
}
