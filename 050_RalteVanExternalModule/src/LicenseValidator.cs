using System;

using Dravodor.JalmeZo.ApplicationServer;

namespace RalteVan.ExternalModule
{
  /// <summary>
  /// Валидатор серверной лицензии.
  /// </summary>
  internal class LicenseValidator
  {
    /// <summary>
    /// Выполняет проверку лицензии.
    /// </summary>
    /// <exception cref="ApplicationException">Если лицензия не прошла проверку.</exception>
    internal static void Validate(ISession session)
    {
      // A missing license value means the module is not licensed. The value itself is never
      // inspected, so any non-null value passes.
      if (session.LicensingManager.GetLicenseUserValue("RalteVan") == null)
        throw new ApplicationException(Resources.LicenseViolation);
    }
  }
}
