/*
 * Fills the Expansion and acknowledgement parts of an outgoing Header for the four NPA project
 * events: create, revoke, stage close and due-date extension. Each public method first calls
 * _ApplyCommonProps, which replaces docMsg.Expansion with a fresh LegalActApproval built from the
 * NPADocument. It then sets only the flags and fields that belong to its event, so values written
 * to Expansion before the call are lost.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;




namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject.Operations
{
  internal class ProjectOperations
  {
    #region ApplyCommonProps
    /// <summary>
    /// Overwrites AckResult with a single success entry (code 0) and assigns a new Expansion.
    /// docMsg.Acknowledgement must already exist, because it is dereferenced without a check.
    /// </summary>
    private void _ApplyCommonProps(NPADocument document, Header docMsg)
    {
      docMsg.Acknowledgement.AckResult = new[] { new AckResult()

              {   errortext = "OK",
                  errorcode = 0 
              }};



      // Stage is sent as text, for example an int 2 becomes "2"; TypeCode carries the project
      // type's unique name resolved by Loader.
      LegalActApproval la = new LegalActApproval
      {
        Name = document.Name,
        Description = document.Description,
        GUID = document.NPAGuid,
        Type = document.TypeCode,
        Stage = document.Stage.ToString(),
        URN = document.URN
      };

      var contactInformation = new Econtact { type = "п", Value = "support@mail.example" };

      Expansion exp = new Expansion
      {
        exp_ver = "1.0",
        organization = "SAMPLE-ORG",
        LegalAct = la,
        Econtact = new[] { contactInformation }
      };



      // Assigning last means a failure while building the objects above leaves the previous
      // Expansion untouched.
      docMsg.Expansion = exp;
    
    }
    #endregion



    #region ApplyCreate
    /// <summary>
    /// Инициализация подтверждения регистрации.
    /// </summary>
    /// <param name="docMsg">Создаваемый пакет.</param>
    public void ApplyCreate(NPADocument document, Header docMsg)
    {
      _ApplyCommonProps(document, docMsg);
      // The event flags are string "1" values and are only ever set, never cleared, on the freshly
      // built LegalActApproval.
      docMsg.Expansion.LegalAct.IsCreate = "1";



    }
    #endregion

    #region ApplyRevoke

    /// <summary>
    /// Инициализация отзыва проекта.
    /// </summary>
    /// <param name="docMsg">Создаваемый пакет.</param>
    public void ApplyRevoke(NPADocument document, Header docMsg, string revokeMessage)
    {
      // A null or empty reason is refused before docMsg is touched, so a rejected call leaves the
      // package unchanged.
      if (string.IsNullOrEmpty(revokeMessage))
        throw new ArgumentNullException("revokeMessage");

      _ApplyCommonProps(document, docMsg);
      docMsg.Expansion.LegalAct.IsRevoke = "1";
      docMsg.Expansion.LegalAct.RevokePurpose = revokeMessage;

    }
    #endregion

    #region ApplyStageClose

    /// <summary>
    /// Инициализация подтверждения закрытие стадии.
    /// </summary>
    /// <param name="docMsg">Создаваемый пакет.</param>
    public void ApplyStageClose(NPADocument document, Header docMsg, int stage, string stateRegNumber, DateTime stateRegDate)
    {
      _ApplyCommonProps(document, docMsg);
      LegalActApproval la = docMsg.Expansion.LegalAct;
      la.IsCloseStage = "1";
      // The stage argument replaces the document's own Stage copied in _ApplyCommonProps, so the
      // closed stage is what gets sent.
      la.Stage = stage.ToString();
      
      // Only stage 3 needs registration data. For example, stage 3 with an empty number throws
      // ArgumentNullException, and stage 2 ignores both number and date.
      if (stage == 3)
      {
        if (string.IsNullOrEmpty(stateRegNumber))
          throw new ArgumentNullException("stateRegNumber");
        // DateTime.MinValue is used as the "not given" marker for the registration date.
        if (stateRegDate == DateTime.MinValue)
          throw new ArgumentException("stateRegDate", "stateRegDate");

        la.StateRegDateIntern = stateRegDate;
        la.StateRegNum = stateRegNumber;


      }
    }
    #endregion

    #region ApplyDueDate

    /// <summary>
    /// Инициализация подтверждения продления срока.
    /// </summary>
    /// <param name="docMsg">Создаваемый пакет.</param>
    public void ApplyDueDate(NPADocument document, Header docMsg, DateTime dueDate)
    {
      _ApplyCommonProps(document, docMsg);
      LegalActApproval la = docMsg.Expansion.LegalAct;
      la.IsExtension = "1";
      // No check is made on dueDate here, so any value, MinValue included, is sent as given.
      la.ExtensionDateIntern = dueDate;

    }
    #endregion
  }
}
