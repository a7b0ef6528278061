namespace AAC {

    /// <summary>
    /// Access and accounting control of a user session: the user, group and domain controls in
    /// one interface.
    /// </summary>
    [global::Ch.Rennolix.Iiop.Idl.RepositoryIDAttribute("IDL:AAC/IAAC:1.0")]
    [global::Ch.Rennolix.Iiop.Idl.InterfaceTypeAttribute(global::Ch.Rennolix.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    public interface IAAC : global::AAC.IUserControl, global::AAC.IGroupControl, global::AAC.IDomainControl, global::Ch.Rennolix.Iiop.Idl.IIdlEntity {
    }
}
