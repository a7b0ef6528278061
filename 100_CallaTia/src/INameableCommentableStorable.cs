using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  /// <summary>Interface mapping for IDL interface 'INameableCommentableStorable': a stored object with a name and a comment.</summary>
  [RepositoryIDAttribute("IDL:CallaTia/INameableCommentableStorable:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
  public interface INameableCommentableStorable : CallaTia.INameable, CallaTia.ICommentable, DS.IStorable, Ch.Elca.Iiop.Idl.IIdlEntity {
  }
}
