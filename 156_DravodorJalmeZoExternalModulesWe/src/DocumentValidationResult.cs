namespace Dravodor.JalmeZo.ExternalModules.WebPortalApproval {

  using System;

  /// <summary>
  /// Результат выполнения операции DocumentReadyForSend
  /// </summary>
  [Serializable]
  public class DocumentValidationResult {
    /// <summary>
    /// Результат.
    /// </summary>
    public DocumentSendCheckResult Result { get; set; }
    /// <summary>
    /// Сообщение.
    /// </summary>
    public string Message { get; set; }
  }
}
