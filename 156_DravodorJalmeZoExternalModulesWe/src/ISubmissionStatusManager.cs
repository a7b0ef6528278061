namespace Dravodor.JalmeZo.ExternalModules.WebPortalApproval {
  using System;
  using DS;

  /// <summary>
  /// Менеджер реакций на смену состояния отправленных документов.
  /// </summary>
  public interface ISubmissionStatusManager : IDisposable {

    /// <summary>
    /// Устанавливает состояние отправки как "Доставлен на портал".
    /// </summary>
    /// <param name="documentOID">
    /// Ид. на письмо.
    /// </param>
    /// <param name="categoryRecordOID">
    /// Запись категории отправленного письма.
    /// </param>
    /// <param name="recordOID">
    /// Записи об отправленном письме.
    /// </param>
    void SetSubmissionStatus(OID documentOID, OID categoryRecordOID, OID recordOID);
  }
}
