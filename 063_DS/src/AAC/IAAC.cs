namespace AAC {

    /// <summary>
    /// Access and accounting control of a user session: the user, group and domain controls in
    /// one interface.
    /// </summary>
    [global::Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:AAC/IAAC:1.0")]
    [global::Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(global::Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    public interface IAAC : global::AAC.IUserControl, global::AAC.IGroupControl, global::AAC.IDomainControl, global::Ch.Elca.Iiop.Idl.IIdlEntity {
    }
}
