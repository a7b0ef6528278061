using Ch.Elca.Iiop.Idl;

namespace CallaTia {
  #region Interface
  #region IDL interface IBusinessLogic


  /// <summary>
  /// Interface mapping for IDL interface 'IBusinessLogic': the business logic object the business
  /// logic module (134) hands out under "Business logic" (its class BusinessLogic implements it and
  /// names it in SupportedInterface and SupportedInterfaceNames). No part calls an operation on it,
  /// so it declares none; clients use the module's Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2.
  /// </summary>
  [RepositoryIDAttribute("IDL:CallaTia/IBusinessLogic:1.0")]
  [InterfaceTypeAttribute(IdlTypeInterface.normal_interface)]
  public interface IBusinessLogic : Ch.Elca.Iiop.Idl.IIdlEntity {
  }
  #endregion
  #endregion
}
