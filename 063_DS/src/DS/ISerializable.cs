/*
 * Exposes an object's data as an IStreamIterator, with SerializationDirection choosing the
 * direction; AccessDenied is the only declared failure, and the bytes then move through the
 * iterator's read and write calls.
 */
namespace DS {
    using Ch.Elca.Iiop.Idl;
    
    
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/ISerializable:1.0")]
    public interface ISerializable : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Serialize")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        DS.IStreamIterator Serialize(DS.ISerializable_package.SerializeEnum SerializationDirection);
    }
}
