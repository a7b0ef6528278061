/*
 * Drives a client-side signing session for one incoming EDI document. Begin loads the document and
 * its signed attachments; the client then downloads the document body and a receipt, uploads its
 * own signature for each, and calls AcceptDocument or RejectDocument. The decision method packs
 * the body and receipt with those signatures into signed containers, sends the answer, records who
 * acted and when, and advances the department's document version. The post-accept processing then
 * moves the document. Working files live in a temp folder created by Begin, and the body, receipt
 * and signature caches are held in fields between calls. The decision method must match the
 * decision given to Begin.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.FileSignsLoader;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.P7Splitter;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.SinglePackCreation;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.UserSigns;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Acceptance.PostProcessing;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Answer;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Attaches;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.B64;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.FromEDI;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Kvt;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Logging;
using static Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentIncoming;
using Dravodor.JalmeZo.ExternalModules.EDI.Synchronization;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Acceptance.PostProcessing;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.UserSigns;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Acceptance.SignOnClient
{

  /// <summary>
  /// Public members other than Begin and SetDownloadStreamForKvt first check that Begin completed;
  /// Begin, the stream members and SetDownloadStreamForKvt serialize on _LockRoot.
  /// </summary>
  internal class DocumentAcceptanceClient : DisposableMarshalByRefObject, IDocumentAcceptanceClient
  {

    /// <summary>
    /// Empty until Begin runs; a non-empty value also marks the instance as used, so Begin cannot
    /// be called again.
    /// </summary>
    private DS.OID _DocumentID;

    private IObjectDataManager _Obj;
    private IManager _Messaging;
    private IIncomingFromEDIDocumentLoader _IncomingFromEDIDocumentLoader;
    private IncomingFromEDIDocument _Document;
    private IDepartmentInfo _DepInfo;
    private IKvtMaker _KvtMaker;
    private IAnswerSender _AnswerSender;
    private IFilesIncomingFromEDILoader _FilesIncomingFromEDILoader;
    private IDocumentPostAcceptProcessing _DocumentPostAcceptProcessing;
    private IFilesWithSignatures2 _FilesWithSignatures;
    /// <summary>
    /// Set only as the last step of Begin, so a Begin that throws after assigning _DocumentID
    /// leaves this false and the instance cannot be reused.
    /// </summary>
    private bool _PrepareDone;
    private string _TempFolder;
    /// <summary>
    /// Created on the first body download and reused after that; both decision methods read it, so
    /// the body must be downloaded before either one runs.
    /// </summary>
    private XMLBodyCachedOnDisk _XMLMedocBody;
    private DataCachedOnDisk _XMLMedocSignature;
    /// <summary>
    /// Replaced on every receipt download or set; the decision methods merge the latest file with
    /// the uploaded receipt signature, so the client must sign the receipt it received last.
    /// </summary>
    private DataCachedOnDisk _Kvt;
    private DataCachedOnDisk _KvtSignature;
    private IB64FileBody _Base64FromFile;
    private IUserSignsLoader _UserSignsLoader;
    /// <summary>
    /// The attachment whose signature goes into the separate image-body slot of the answer rather
    /// than into the attachment lists.
    /// </summary>
    private DS.OID _ImageBodyAttachID;
    private KvtTypes _Decision;
    private string _RejectText;

    private DS.OID _UserID;
    /// <summary>
    /// Loaded in Begin only for an Accept decision; AcceptDocument reads it and RejectDocument does
    /// not.
    /// </summary>
    private UserSignsInfo _Signatures;
    private IRegistrationValidator _RegistrationValidator;
    private ISinglePackRequestSplitter _SinglePackRequestSplitter;

    private ISendLogger _SendLogger;

    private object _LockRoot = new object();
    /// <summary>
    /// Session used, with object locks ignored, to write who sent or rejected the document and
    /// when.
    /// </summary>
    private ISession _AdminSession;

    /// <summary>
    /// Every dependency except adminSession and userID must be non-null; nothing is loaded until
    /// Begin.
    /// </summary>
    public DocumentAcceptanceClient(
      ISession adminSession,
      DS.OID userID,
      IObjectDataManager obj,
      IManager messaging,
      IIncomingFromEDIDocumentLoader incomingFromEDIDocumentLoader,
      IUserSignsLoader userSignsLoader,
      IFilesWithSignatures2 filesWithSignatures,
      IDepartmentInfo depInfo,
      IKvtMaker kvtMaker,
      IAnswerSender answerSender,
      IB64FileBody base64FromFile,
      IFilesIncomingFromEDILoader filesIncomingFromEDILoader,
      IDocumentPostAcceptProcessing documentPostAcceptProcessing,

      IRegistrationValidator registrationValidator,
      ISinglePackRequestSplitter singlePackRequestSplitter,
      ISendLogger sendLogger
      )
    {
      _AdminSession = adminSession;
      _UserID = userID;
      _Obj = obj ?? throw new ArgumentNullException("obj");
      _Messaging = messaging ?? throw new ArgumentNullException("messaging");
      _IncomingFromEDIDocumentLoader = incomingFromEDIDocumentLoader ?? throw new ArgumentNullException("incomingFromEDIDocumentLoader");
      _UserSignsLoader = userSignsLoader ?? throw new ArgumentNullException("userSignsLoader");
      _FilesWithSignatures = filesWithSignatures ?? throw new ArgumentNullException("filesWithSignatures");
      _DepInfo = depInfo ?? throw new ArgumentNullException("depInfo");
      _KvtMaker = kvtMaker ?? throw new ArgumentNullException("kvtMaker");
      _AnswerSender = answerSender ?? throw new ArgumentNullException("answerSender");
      _Base64FromFile = base64FromFile ?? throw new ArgumentNullException("base64FromFile");
      _FilesIncomingFromEDILoader = filesIncomingFromEDILoader ?? throw new ArgumentNullException("filesIncomingFromEDILoader");
      _DocumentPostAcceptProcessing = documentPostAcceptProcessing ?? throw new ArgumentNullException("documentPostAcceptProcessing");
     
      _RegistrationValidator = registrationValidator ?? throw new ArgumentNullException("registrationValidator");
      _SinglePackRequestSplitter = singlePackRequestSplitter ?? throw new ArgumentNullException("singlePackRequestSplitter");
      _SendLogger = sendLogger ?? throw new ArgumentNullException("sendLogger");
    }

    /// <summary>
    /// Checks the ID and decision outside the lock. Under _LockRoot it then stores the decision and
    /// reject text, creates the temp folder, loads the document and its EDI attachments and, for
    /// Accept only, the user signature records of those attachments.
    /// </summary>
    public void Begin(DS.OID documentID, KvtTypes kvt, string rejectText)
    {
      if (documentID.IsEmptyOrUnspecified())
      {
        throw new ArgumentException("documentID: " + documentID.ToStringRepresentation() + " IsEmptyOrUnspecified", "documentID");
      }

      if (kvt != KvtTypes.Accept && kvt != KvtTypes.Reject)
      {
        throw new ArgumentException(string.Format("{0} not allowed", kvt), "kvt");
      }

      lock (_LockRoot)
      {
        if (!_DocumentID.IsEmptyOrUnspecified())
        {
          throw new ApplicationException(Resources.ThisManagerCanBeUsedOnlyOncePerDocument);
        }

        _Decision = kvt;
        // A null reject text becomes empty; RejectDocument later writes this value to the
        // document.
        _RejectText = rejectText ?? string.Empty;
        _TempFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", "EDI_APPROVAL_CLI");
        _DocumentID = documentID;
        _Document = _IncomingFromEDIDocumentLoader.Load(documentID);

        DS.OID imageBodyAttachID;
        // The out parameter identifies which returned attachment is the image body; Begin fails
        // when no signed attachments come back.
        var attaches = _FilesIncomingFromEDILoader.GetAttachesFromEDI(documentID, out imageBodyAttachID);
        if (attaches == null || attaches.Length == 0)
        {
          throw new ApplicationException("Attaches with digital signature package body not found (no signed files coming from PTAH)");
        }

        _ImageBodyAttachID = imageBodyAttachID;
        if (kvt == KvtTypes.Accept)
        {
          _Signatures = _UserSignsLoader.GetAttachSignatures(attaches, true);
        }

        _PrepareDone = true;
      }
    }

    /// <summary>
    /// Reads _PrepareDone under the same lock that Begin uses to set it.
    /// </summary>
    private void _ValidateBeginDone()
    {
      lock (_LockRoot)
      {
        if (!_PrepareDone)
        {
          throw new ApplicationException(Resources.CallBeginMethod);
        }
      }
    }

    /// <summary>
    /// The body is read from the document and split only once; later calls return a fresh read
    /// stream over the same medocbody_&lt;id&gt;.xml file.
    /// </summary>
    public StreamEx GetDownloadStreamForXML()
    {
      _ValidateBeginDone();

      lock (_LockRoot)
      {
        if (_XMLMedocBody == null)
        {
          var fileName = "medocbody_" + _DocumentID.ToStringRepresentation() + ".xml";
          var fullFileName = Path.Combine(_TempFolder, fileName);
          _XMLMedocBody = new XMLBodyCachedOnDisk(_Obj, _DocumentID, _SinglePackRequestSplitter, fullFileName);
        }

        return _XMLMedocBody.OpenForRead();
      }
    }

    /// <summary>
    /// The cache object for medocbody_&lt;id&gt;.p7s is created once, and each call wraps the
    /// stream from its Create method. Requesting this stream is what makes the non-null check in
    /// the decision methods pass.
    /// </summary>
    public StreamEx GetUploadSignatureStreamForXML()
    {
      _ValidateBeginDone();
      lock (_LockRoot)
      {
        if (_XMLMedocSignature == null)
        {
          var fileName = "medocbody_" + _DocumentID.ToStringRepresentation() + ".p7s";
          var fullFileName = Path.Combine(_TempFolder, fileName);
          _XMLMedocSignature = new DataCachedOnDisk(fullFileName);
        }

        return new StreamExWrapper(_XMLMedocSignature.Create());
      }
    }

    /// <summary>
    /// Regenerates the unsigned receipt on every call from the document, department, decision and
    /// reject text, overwrites kvt_&lt;id&gt; and replaces _Kvt.
    /// </summary>
    public StreamEx GetDownloadStreamForKvt()
    {
      _ValidateBeginDone();
      lock (_LockRoot)
      {
        var kvtBody = _KvtMaker.MakeKvt(_Document, _DepInfo, _Decision, _RejectText); //делает неподписанный квт в зависимости от параметра принято или нет
        var name = "kvt_" + _DocumentID.ToStringRepresentation();
        var fullFileName = Path.Combine(_TempFolder, name);
        File.WriteAllBytes(fullFileName, kvtBody);
        _Kvt = new DataCachedOnDisk(fullFileName);

        return _Kvt.OpenForRead();
      }
    }


    /// <summary>
    /// Lets the caller supply the receipt bytes in place of the generated ones, writing them to the
    /// same kvt_&lt;id&gt; file. It does not check that Begin ran, but it needs the temp folder
    /// that Begin creates.
    /// </summary>
    public void SetDownloadStreamForKvt(byte[] kvtBody)
    {
      lock (_LockRoot)
      {
        var name = "kvt_" + _DocumentID.ToStringRepresentation();
        var fullFileName = Path.Combine(_TempFolder, name);
        File.WriteAllBytes(fullFileName, kvtBody);
        _Kvt = new DataCachedOnDisk(fullFileName);
      }
    }


    /// <summary>
    /// Same pattern as the body signature upload, with kvt_&lt;id&gt;.p7s as the target file.
    /// </summary>
    public StreamEx GetUploadSignatureStreamForKvt()
    {
      _ValidateBeginDone();
      lock (_LockRoot)
      {
        if (_KvtSignature == null)
        {
          var fileName = "kvt_" + _DocumentID.ToStringRepresentation() + ".p7s";
          var fullFileName = Path.Combine(_TempFolder, fileName);
          _KvtSignature = new DataCachedOnDisk(fullFileName);
        }

        return new StreamExWrapper(_KvtSignature.Create());
      }
    }


    /// <summary>
    /// Requires the Accept decision from Begin, both signature uploads and a passing registration
    /// check. It then builds the body and receipt containers, sends the answer, records the sender
    /// and time, advances the department version, logs the send and moves the document.
    /// </summary>
    public void AcceptDocument()
    {
      _ValidateBeginDone(); //Begin()

      if (_Decision != KvtTypes.Accept)
      {
        throw new ApplicationException(Resources.BeginMethodCalledWithOtherKvtDecision);
      }

      // Both the body signature and the receipt signature must have been uploaded.
      if (_XMLMedocSignature == null)
      {
        throw new ApplicationException("You need upload xml body signature");
      }

      if (_KvtSignature == null)
      {
        throw new ApplicationException("You need upload kvt signature");
      }

      // Runs before the signature caches are disposed and before anything is merged or sent.
      _RegistrationValidator.ValidateRequirementsPassed(_DocumentID);

      // The signature caches are disposed before the merge steps below read their FullFileName
      // paths.
      _XMLMedocSignature.Dispose();
      _KvtSignature.Dispose();

      var imageBodyAttachSignFileNames = new List<string>();
      var imageBodyAttachSignFileNamesB64 = new List<string>();
      string imageBodySignFileName = null;
      string imageBodySignB64 = null;


      var controlledFileIDs = new List<DS.OID>(); //файлы с собранными файлами для подписания сервером
      // Each signature record of each signed attachment adds its ID, so an attachment with two
      // signatures contributes two entries.
      foreach (var fileSignatureInfo in this._Signatures.FilesAndSigns)
      {
        foreach (var signatureInfo in fileSignatureInfo.Signatures)
        {
          controlledFileIDs.Add(signatureInfo.ID);
        }
      }

      // Turns the records into p7s files in the working temp folder.
      var filesWithSignatures = _FilesWithSignatures.PrepareFilesForSinglePackFromRecords(controlledFileIDs.ToArray(), _TempFolder);

      foreach (var fws in filesWithSignatures)
      {
        var signatureBlobMimeFile = _Base64FromFile.GetBase64FileBodyForFile(fws.FullP7sTempFileName); //base64
        // The image-body attachment fills the single image-body slot, and if several entries
        // match, the last one wins. Every other file is appended to both lists at the same index,
        // which keeps names and base64 bodies aligned.
        if (fws.FileID.IsEquals(_ImageBodyAttachID))
        {
          imageBodySignFileName = fws.OriginalFileName;
          imageBodySignB64 = signatureBlobMimeFile;
        }
        else
        {
          imageBodyAttachSignFileNames.Add(fws.OriginalFileName);
          imageBodyAttachSignFileNamesB64.Add(signatureBlobMimeFile);
        }
      }

      // A new GUID on each call gives every combined body container its own file.
      var newMedocBody = Path.Combine(_TempFolder, "medocbody_complex_p7s_" + Guid.NewGuid().ToString() + ".p7s");

      // Joins any signers already present in the stored body with the user's body signature,
      // attaches the body data and returns the result as base64.
      string medocBodyB64 = _MergeIntoSingleP7S_Append(
        _XMLMedocBody.MedocBodyP7S,
        _XMLMedocBody.MedocBodyIsComplexP7S,
        _XMLMedocSignature.FullFileName,
        _XMLMedocBody.FullFileName,
        newMedocBody);

      string kvtB64;
      {
        // The receipt container is the last receipt file written, plus the user's receipt
        // signature.
        var p7sKvt = new P7sFileMerge().MergeIntoSingleP7S(_Kvt.FullFileName, _KvtSignature.FullFileName);
        kvtB64 = _Base64FromFile.GetBase64FileBodyForFile(p7sKvt);
      }

      ISyncDepartment sync = _DepInfo.Sync;

      // The last known document version is sent only in synchronization mode; otherwise null is
      // passed.
      long? lastDocVer = null;
      if (sync.SynchronizationMode)
        lastDocVer = sync.LastDocVer;

      // These initial values are what the failure log receives when SendAns itself throws: a null
      // file name and version 0.
      string ansUniqFileName = null;
      long responseDocVer = 0;
      try
      {
        ansUniqFileName = _AnswerSender.SendAns(_Document, _DepInfo, lastDocVer, kvtB64, medocBodyB64,
          imageBodySignFileName, imageBodySignB64,
          imageBodyAttachSignFileNames.ToArray(), imageBodyAttachSignFileNamesB64.ToArray(), out responseDocVer);

        using (_AdminSession.ObjectDataManager.BeginIgnoreObjectLocks())
        {
          _AdminSession.ObjectDataManager.SetProperties(this._DocumentID,
            Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_UserID, EDI.Schema.DocumentIncoming.Attributes.EmployeeWhoSentDigitalSignature.Tag),
            Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(DateTime.Now, EDI.Schema.DocumentIncoming.Attributes.TimeSendingDigitalSignature.Tag)
            );
        }

        EDI.TraceSources.Main.Instance.TraceInformation(string.Format("AcceptDocument {0} (user: {1}) ansSender.SendAns -  ansUniqFileName: {2} responseDocVer:{3}",
          this._DocumentID.ToStringRepresentation(), this._UserID.ToStringRepresentation(),
          ansUniqFileName, responseDocVer
          ));

        // The department version advances to the server's response only after the send and the
        // property writes have succeeded.
        sync.LastDocVer = responseDocVer;

        // A success entry is logged before the move, so a move that fails produces a second entry
        // carrying the exception.
        _SendLogger.LogAcceptDocument(_Document, _DepInfo, lastDocVer, kvtB64, medocBodyB64,
          imageBodySignFileName, imageBodySignB64,
          imageBodyAttachSignFileNames.ToArray(), imageBodyAttachSignFileNamesB64.ToArray(),
          responseDocVer,
          ansUniqFileName, null);

        _DocumentPostAcceptProcessing.MoveDocumentAfterDecision(
          this._DocumentID, _UserID, _Messaging,
          ansUniqFileName,
          _Decision,
          _DepInfo);
      }
      catch (Exception ex)
      {
        // Any failure inside the try block is logged with the values reached so far, then rethrown
        // unchanged.
        _SendLogger.LogAcceptDocument(_Document, _DepInfo, lastDocVer, kvtB64, medocBodyB64,
          imageBodySignFileName, imageBodySignB64,
          imageBodyAttachSignFileNames.ToArray(), imageBodyAttachSignFileNamesB64.ToArray(),
          responseDocVer,
          ansUniqFileName, ex);

        throw;
      }
    }

    /// <summary>
    /// Uses the same checks as acceptance except the registration check. The body signature is
    /// merged directly with the body data, so earlier signers are not carried over, and no
    /// attachment signatures are sent. There is no failure logging here.
    /// </summary>
    public void RejectDocument()
    {
      _ValidateBeginDone();

      if (_Decision != KvtTypes.Reject)
      {
        throw new ApplicationException(Resources.BeginMethodCalledWithOtherKvtDecision);
      }

      if (_XMLMedocSignature == null)
      {
        throw new ApplicationException("You need upload xml body signature");
      }

      if (_KvtSignature == null)
      {
        throw new ApplicationException("You need upload kvt signature");
      }

      _XMLMedocSignature.Dispose();
      _KvtSignature.Dispose();

      var sp = new P7sFileMerge();
      var p7sDataName = sp.MergeIntoSingleP7S(_XMLMedocBody.FullFileName, _XMLMedocSignature.FullFileName);
      var p7sKvt = sp.MergeIntoSingleP7S(_Kvt.FullFileName, _KvtSignature.FullFileName);

      string kvtB64 = _Base64FromFile.GetBase64FileBodyForFile(p7sKvt);
      string medocBodyB64 = _Base64FromFile.GetBase64FileBodyForFile(p7sDataName);

      // A rejection sends empty image-body fields and null attachment arrays.
      string imageBodySignFileName = string.Empty;
      string imageBodySignB64 = string.Empty;
      string[] imageBodyAttachSignFileNames = null;
      string[] imageBodyAttachSignFileNamesB64 = null;

      ISyncDepartment sync = _DepInfo.Sync;
      long? lastDocVer = null;
      if (sync.SynchronizationMode)
        lastDocVer = sync.LastDocVer;

      long responseDocVer;
      string ansUniqFileName = _AnswerSender.SendAns(_Document, _DepInfo, lastDocVer, kvtB64, medocBodyB64,
        imageBodySignFileName, imageBodySignB64, imageBodyAttachSignFileNames, imageBodyAttachSignFileNamesB64, out responseDocVer);
      using (_AdminSession.ObjectDataManager.BeginIgnoreObjectLocks())
      {
        // Records who rejected the document, when, and the reject text given to Begin.
        _AdminSession.ObjectDataManager.SetProperties(this._DocumentID,
          Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_UserID, EDI.Schema.DocumentIncoming.Attributes.EmployeeWhoRejectedDocument.Tag),
          Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(DateTime.Now, EDI.Schema.DocumentIncoming.Attributes.TimeDocumentRejection.Tag),
          Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(_RejectText, EDI.Schema.DocumentIncoming.Attributes.RejectionText.Tag)
          );
      }

      EDI.TraceSources.Main.Instance.TraceInformation(string.Format("RejectDocument {0} (user: {1}) ansSender.SendAns -  ansUniqFileName: {2} responseDocVer:{3}",
        this._DocumentID.ToStringRepresentation(), this._UserID.ToStringRepresentation(),
        ansUniqFileName, responseDocVer
        ));

      sync.LastDocVer = responseDocVer;

      _DocumentPostAcceptProcessing.MoveDocumentAfterDecision(this._DocumentID, _UserID, _Messaging, ansUniqFileName, _Decision, _DepInfo);
    }

    /// <summary>
    /// Builds one container holding several signers. It takes signers and digests from the stored
    /// body when that body is a complex container, then those from the user's signature file, and
    /// writes them all with AsnCreator to tempMultiP7sFileName. That file is merged with the body
    /// data file. For example, a body with 2 signers plus a user file with 1 gives 3 signers, with
    /// the user last.
    /// </summary>
    string _MergeIntoSingleP7S_Append(
      byte[] medocBodyP7SOriginal,
      bool medocBodyP7SIsComplexDataAndSign,
      string xmlMedocSignatureP7sFileName,
      string medocBodyDataFileName,
      string tempMultiP7sFileName)
    {
      Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi.UserSignerInfo[] bodySigners = null;
      Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi.DigestInfo[] bodyDigestInfo = null;
      // A plain body adds no signers of its own, so only the user's signers are used.
      if(medocBodyP7SIsComplexDataAndSign)
      {
        var splitBodyWithNormalization = new Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi.SplitMultiSignaturesWithNormalization();
        try
        {
          splitBodyWithNormalization.Load(medocBodyP7SOriginal, out bodySigners, out bodyDigestInfo);
        }
        catch(Exception ex)
        {
          // Load failures are traced together with the input and rethrown.
          EDI.TraceSources.Main.LogDigitalSignature("_MergeIntoSingleP7S_Append: medocBodyP7SOriginal ", _XMLMedocBody.MedocBodyP7S, ex);
          throw;
        }
      }

      var splitOur = new Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi.SplitMultiSignaturesWithNormalization();
      Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi.UserSignerInfo[] ourSigners = null;
      Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi.DigestInfo[] ourDigestInfo = null;
      try
      {
        splitOur.Load(xmlMedocSignatureP7sFileName, out ourSigners, out ourDigestInfo);
      }
      catch (Exception ex)
      {
        EDI.TraceSources.Main.LogDigitalSignature("_MergeIntoSingleP7S_Append: splitOur xmlMedocSignatureP7sFileName ", xmlMedocSignatureP7sFileName, ex);
        throw;
      }


      var allSigners = new List<Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi.UserSignerInfo>();
      var allDigestInfos = new List<Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi.DigestInfo>();

      // Body entries are added first, so the earlier signers come before the user's in the output.
      if(bodySigners != null && bodySigners.Length > 0)
      {
        allSigners.AddRange(bodySigners);
      }
      allSigners.AddRange(ourSigners);

      if(bodyDigestInfo != null && bodyDigestInfo.Length > 0)
      {
        allDigestInfos.AddRange(bodyDigestInfo);
      }
      allDigestInfos.AddRange(ourDigestInfo);

      var multiCreator = new Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi.AsnCreator();
      multiCreator.Create(
        allSigners.ToArray(),
        allDigestInfos.ToArray(),
        tempMultiP7sFileName);

      var p7sDataName = new P7sFileMerge().MergeIntoSingleP7S(medocBodyDataFileName, tempMultiP7sFileName);
      return _Base64FromFile.GetBase64FileBodyForFile(p7sDataName);
    }



    /// <summary>
    /// Only the two upload-signature caches are disposed and cleared here; the body and receipt
    /// caches and the temp folder are left as they are.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        Disposable.TryDisposeAndClear(ref _XMLMedocSignature);
        Disposable.TryDisposeAndClear(ref _KvtSignature);
      }

      base.Dispose(disposing);
    }
  }
}
