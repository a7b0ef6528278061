namespace Dravodor.JalmeZo.ExternalModules.WebPortalApproval {
  using System;
  using DS;

  /// <summary>
  /// Опубликованный интерфейс.
  /// </summary>
  public interface IPublishedManager : IDisposable {

    /// <summary>
    /// Отправить справочники категоий записей.
    /// </summary>
    void SendCategories();

    /// <summary>
    /// Отправить справочник контрагентов.
    /// </summary>
    void SendKontragents();

    /// <summary>
    /// Отклонить-\\\" Согласование документа.
    /// </summary>
    /// <param name="documentOID">
    /// Изменяемый документ.
    /// </param>
    /// <param name="rejectionReason">
    /// Причина отказа.
    /// </param>
    void Reject(OID documentOID, string rejectionReason);

    /// <summary>
    /// Отправить цифровые подписи к письму для согласования.
    /// </summary>
    /// <param name="documentOID">
    /// Согласуемый документ.
    /// </param>
    void SendDigitalSignatures(OID documentOID);

    /// <summary>
    /// Отправить письмо для согласования.
    /// </summary>
    /// <param name="documentOID">
    /// Согласуемый документ.
    /// </param>
    void SendDocument(OID documentOID);
    /// <summary>
    /// Sends a contact record to the portal. It takes only an OID and returns nothing, so a caller
    /// learns of failure only through an exception.
    /// </summary>
    void SendContact(OID contactOID);
    /// <summary>
    /// Blocks a contact record on the portal. Like SendContact it is identified by OID alone and
    /// returns nothing.
    /// </summary>
    void BlockContact(OID contactOID);
  }
}
