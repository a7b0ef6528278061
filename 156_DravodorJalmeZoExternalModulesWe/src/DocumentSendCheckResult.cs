namespace Dravodor.JalmeZo.ExternalModules.WebPortalApproval {

  using System;

  /// <summary>
  /// Результат проверки готовности документа к отправке.
  /// </summary>
  [Flags]
  public enum DocumentSendCheckResult {
    /// <summary>
    /// Документ готов к отправке.
    /// </summary>
    Success = 0,
    /// <summary>
    /// Ошибка.
    /// </summary>
    Error = 1,
    /// <summary>
    /// Для некоторых файлов не найдены ЭЦП.
    /// </summary>
    DigitalSignaturesNotFoundForSomeFiles = 2,
    /// <summary>
    /// Нет файлов.
    /// </summary>
    NoFiles = 4,
  }
}
