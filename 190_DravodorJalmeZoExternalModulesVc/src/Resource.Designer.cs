namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
  using System.CodeDom.Compiler;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Globalization;
  using System.Resources;

  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
  [DebuggerNonUserCode]
  internal class Resource
  {
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal Resource()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        if (resourceMan == null)
          resourceMan = new ResourceManager("Dravodor.JalmeZo.ExternalModules.Vchasno.Resource", typeof(Resource).Assembly);
        return resourceMan;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      get { return resourceCulture; }
      set { resourceCulture = value; }
    }

    internal static string AddingCorrecpondentsError => ResourceManager.GetString("AddingCorrecpondentsError", resourceCulture);

    internal static string AddingSignatureError => ResourceManager.GetString("AddingSignatureError", resourceCulture);

    internal static string AttachNotExistsError => ResourceManager.GetString("AttachNotExistsError", resourceCulture);

    internal static string CannotAddSignaturesDocText => ResourceManager.GetString("CannotAddSignaturesDocText", resourceCulture);

    internal static string CannotRejectDocText => ResourceManager.GetString("CannotRejectDocText", resourceCulture);

    internal static string CannotSendDocText => ResourceManager.GetString("CannotSendDocText", resourceCulture);

    internal static string CorrespondentsMultilateralNotSpecifiedError => ResourceManager.GetString("CorrespondentsMultilateralNotSpecifiedError", resourceCulture);

    internal static string CreatingDocumentError => ResourceManager.GetString("CreatingDocumentError", resourceCulture);

    internal static string DepartmentNotExistError => ResourceManager.GetString("DepartmentNotExistError", resourceCulture);

    internal static string DepartmentWithoutName => ResourceManager.GetString("DepartmentWithoutName", resourceCulture);

    internal static string DocumentNotExistError => ResourceManager.GetString("DocumentNotExistError", resourceCulture);

    internal static string DocumentWithoutStatsusText => ResourceManager.GetString("DocumentWithoutStatsusText", resourceCulture);

    internal static string ErrorGettingDocIDVchasno => ResourceManager.GetString("ErrorGettingDocIDVchasno", resourceCulture);

    internal static string ErrorGettingParentRecord => ResourceManager.GetString("ErrorGettingParentRecord", resourceCulture);

    internal static string ErrorGettingSentAttachment => ResourceManager.GetString("ErrorGettingSentAttachment", resourceCulture);

    internal static string FailedGetDocumentIDError => ResourceManager.GetString("FailedGetDocumentIDError", resourceCulture);

    internal static string FailedGetPropDepartmentError => ResourceManager.GetString("FailedGetPropDepartmentError", resourceCulture);

    internal static string FailedGetPropsCorrError => ResourceManager.GetString("FailedGetPropsCorrError", resourceCulture);

    internal static string FailedGetPropsRecordError => ResourceManager.GetString("FailedGetPropsRecordError", resourceCulture);

    internal static string FailedGetSignatureBodyError => ResourceManager.GetString("FailedGetSignatureBodyError", resourceCulture);

    internal static string GettingArchiveError => ResourceManager.GetString("GettingArchiveError", resourceCulture);

    internal static string GettingDocStatusError => ResourceManager.GetString("GettingDocStatusError", resourceCulture);

    internal static string InCorrespondentNotMailboxVchasnoError => ResourceManager.GetString("InCorrespondentNotMailboxVchasnoError", resourceCulture);

    internal static string InDocumentNotSpecifiedCorrespondentError => ResourceManager.GetString("InDocumentNotSpecifiedCorrespondentError", resourceCulture);

    internal static string IntegrationNotEnabledForDepartment => ResourceManager.GetString("IntegrationNotEnabledForDepartment", resourceCulture);

    internal static string InСorrespondentNotEDRPOUCodeError => ResourceManager.GetString("InСorrespondentNotEDRPOUCodeError", resourceCulture);

    internal static string LicenseViolation => ResourceManager.GetString("LicenseViolation", resourceCulture);

    internal static string MailboxNotFilledError => ResourceManager.GetString("MailboxNotFilledError", resourceCulture);

    internal static string NotFilledCodeInCorrError => ResourceManager.GetString("NotFilledCodeInCorrError", resourceCulture);

    internal static string QueueRecordName => ResourceManager.GetString("QueueRecordName", resourceCulture);

    internal static string ReceivingIncDocError => ResourceManager.GetString("ReceivingIncDocError", resourceCulture);

    internal static string ReceptionDocumentsTaskDepartmentProcessingText => ResourceManager.GetString("ReceptionDocumentsTaskDepartmentProcessingText", resourceCulture);

    internal static string ReceptionDocumentsTaskDepartmentProcessingTextEnd => ResourceManager.GetString("ReceptionDocumentsTaskDepartmentProcessingTextEnd", resourceCulture);

    internal static string RejectingDocError => ResourceManager.GetString("RejectingDocError", resourceCulture);

    internal static string SendingDocumentError => ResourceManager.GetString("SendingDocumentError", resourceCulture);

    internal static string SendingError => ResourceManager.GetString("SendingError", resourceCulture);

    internal static string SendRecordDispNameAccepted => ResourceManager.GetString("SendRecordDispNameAccepted", resourceCulture);

    internal static string SendRecordDispNameAwaitingYourSignature => ResourceManager.GetString("SendRecordDispNameAwaitingYourSignature", resourceCulture);

    internal static string SendRecordDispNameDelivered => ResourceManager.GetString("SendRecordDispNameDelivered", resourceCulture);

    internal static string SendRecordDispNameRejected => ResourceManager.GetString("SendRecordDispNameRejected", resourceCulture);

    internal static string SendRecordDispNameRemovedFromService => ResourceManager.GetString("SendRecordDispNameRemovedFromService", resourceCulture);

    internal static string SignatureText => ResourceManager.GetString("SignatureText", resourceCulture);

    internal static string SpecifyMoreCorrespondentText => ResourceManager.GetString("SpecifyMoreCorrespondentText", resourceCulture);

    internal static string TokenNotFound => ResourceManager.GetString("TokenNotFound", resourceCulture);

    internal static string UpdateStatusesTaskDepartmentProcessingText => ResourceManager.GetString("UpdateStatusesTaskDepartmentProcessingText", resourceCulture);

    internal static string UpdateStatusesTaskDepartmentProcessingTextEnd => ResourceManager.GetString("UpdateStatusesTaskDepartmentProcessingTextEnd", resourceCulture);

    internal static string URLNotFound => ResourceManager.GetString("URLNotFound", resourceCulture);

    internal static string VchasnoInboxFolderNotSpecifiedFoundForDepartment => ResourceManager.GetString("VchasnoInboxFolderNotSpecifiedFoundForDepartment", resourceCulture);
  }
}
