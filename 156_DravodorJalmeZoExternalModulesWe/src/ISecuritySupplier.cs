namespace Dravodor.JalmeZo.ExternalModules.WebPortalApproval {

  using System;
  using DS;
  using Dravodor.JalmeZo.ApplicationServer.AccessControl;

  /// <summary>
  /// Поставщик средств безопасности.
  /// </summary>
  public interface ISecuritySupplier : IDisposable {

    /// <summary>
    /// Изменятель пароля для свойства "Пароль к БД WEB-интерфейса" папки "WEB-интерфейс согласования документов"
    /// </summary>
    IPasswordChanger QueryWebPortalApprovalLibraryPwdSecurePropertyChanger();
  }
}
