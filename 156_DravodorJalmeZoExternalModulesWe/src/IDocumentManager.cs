namespace Dravodor.JalmeZo.ExternalModules.WebPortalApproval {

  using System;
  using Dravodor.JalmeZo.ApplicationServer.AccessControl;

  using DS;

  /// <summary>
  /// Contract for sending a document for approval and recording the reply. It extends
  /// IPasswordChanger, so it also changes a password. It is IDisposable, so callers must dispose it
  /// once they are done.
  /// </summary>
  public interface IDocumentManager : IPasswordChanger, IDisposable {
    /// <summary>
    /// Отправить согласование документа
    /// </summary>
    void SendDocument(OID documentID, OID fileIDForPDFBody, OID[] correspondentIDs);

    /// <summary>
    /// Проверить возможность согласования документа.
    /// Здесь проверяется только готовность документа к отправке на согласования.
    /// Права пользователя на отпрвку документа проверяются отдельно перед 
    /// отправкой документа.
    /// </summary>
    DocumentValidationResult DocumentReadyForSend(OID documentID);

    /// <summary>
    /// Отклонить \\\ согласование документа.
    /// </summary>
    void RejectDocument(OID documentID, string rejectText);

    /// <summary>
    /// Принять \\\ согласование документа.
    /// </summary>
    void AcceptDocument(OID documentID);

    /// <summary>
    /// Указать + СИНХРОНИЗИРОВАТЬ ПАРОЛЬ ДЛЯ ОТДЕЛЕНИЯ.
    /// </summary>
    void ApplyEDIPasswordToDepartment(OID departmentID);

  }
}
