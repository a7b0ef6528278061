/*
 * Converts between stored document objects and an XML message Header in both directions.
 * ImportFromXML either records an acknowledgement or builds a property dictionary for a new
 * object, enriched per category with dictionary lookups, purpose and approval data, legal-act
 * fields, duplicate marks and route points, and then creates the object, its route, files,
 * cross-links and error log in one transaction. ExportToXML reads a fixed tag array from an object
 * by position and builds the header's document, addressees, references, tasks, writer, author and
 * files before serializing it. The From/To properties and tag properties configure both
 * directions, while _LogList, _TempFolder and _OptimizeMemoryUsageForFiles hold per-call state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using System.IO;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Document;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema;
using Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.TemplateLibrary.Queue;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.HeaderLoader;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils;
using Dravodor.JalmeZo.ApplicationServer.VersionsManagement;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.NPAProject;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Duplicate;
using DS;
using OID = DS.OID;
using String = System.String;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.RoutePoint;
using StreamCopy = Dravodor.TemplateLibrary.StreamCopy;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
	/// <summary>
	/// Служит для универсального импорта и экспорта документов в по схеме СЭД.
	/// </summary>
	public class ElectronicDocument
	{


        /// <summary>
        /// Length of a textual OID. A ForcedCategoryID of any other length is ignored on import. In
        /// _GetLinkedDocument a 40-character idnumber is parsed as an object id, while a
        /// GUID_LENGTH (36) idnumber goes to the acknowledgement finder instead.
        /// </summary>
        public const int OID_LENGTH = 40;
        public const int GUID_LENGTH = 36;
        /// <summary>
        /// Written as retype on every Referred that export builds for a document: the
        /// self-reference inside an execution task and each reference to a linked document.
        /// Resolution references built from linked tasks use a different code.
        /// </summary>
        public const string DOCUMENT_REFFERED_CODE = "д";

        /// <summary>
        /// Import compares Field.uniqueName against these seven values with case-sensitive string
        /// equality. Export writes four of them (type of appeal, question, subject, how to respond)
        /// back as Field unique names. Changing a value therefore changes what both directions
        /// recognise.
        /// </summary>
        public const string FIELD_TYPE_OF_APPEAL = "Type of appeal";
        public const string FIELD_HOW_TO_RESPOND = "How to respond";
        public const string FIELD_SUBJECT = "Subject";
        public const string FIELD_QUESTION = "Question category";
        public const string FIELD_APPEAL_CHARACTERISTICS = "Appeal characteristics";
        public const string FIELD_PEOPLE_COUNT = "People complained";
        public const string FIELD_APPEAL_FORM = "Appeal form";

        /// <summary>
        /// Object store used for every read and write in this class. It is also passed to
        /// DocTransfer, Route, DuplicateDocumentFind and the other helpers.
        /// </summary>
        private IObjectDataManager _Obj;
        /// <summary>
        /// Null until _Log is first called. ImportFromXML(Header, ...) sets it back to null at its
        /// start, so each import logs only its own messages. _CreateLogFileInDocument skips the log
        /// file while it is null.
        /// </summary>
        private List<string> _LogList;

        /// <summary>
        /// Supplies the current user id and, during import, the user's Projects folder and
        /// department inbox.
        /// </summary>
        private IUserFactory _CurrentUserFactory;
        private Dravodor.JalmeZo.ApplicationServer.ITransactionManager _Trans;
        private ITrace _Trace;
        private IJalmeZoDictionary _Dictionary;
        private IRouteStorageManager _RouteStorageManager;
        /// <summary>
        /// Set only while the low-memory ExportToXML overload runs the inner export, and reset in
        /// its finally block. It is copied into Document.TempFolder, so a plain ExportToXML call
        /// passes null.
        /// </summary>
        private string _TempFolder;
        /// <summary>
        /// Paired with _TempFolder. It becomes Document.AddFilesWithoutBody, which is true only
        /// inside the low-memory export.
        /// </summary>
        private bool _OptimizeMemoryUsageForFiles;

        /// <summary>
        /// Optional legal-act hooks. When NPAFiller is null, export skips FillLegalActApproval.
        /// When the two import hooks are null, import skips FindNPA, ProcessIncomingReport and
        /// CreateNPA.
        /// </summary>
        public ILegalActApprovalFill NPAFiller { get; set; }
        public ILegalActIncomingApprovalProcessing NPAIncomingApprovalProcessing { get; set; }
        public ITransferredCreator NPACreator { get; set; }

        #region Служебные поля и свойства

        /// <summary>
        /// FromOrgId, FromOrgName and FromSystemID are passed to the Header constructor on export.
        /// FromDepartmentID is copied only when not blank.
        /// </summary>
        public string FromOrgId { get; set; }
        public string FromOrgName { get; set; }
        public string FromDepartmentID { get; set; }
        public string FromSystemID { get; set; }
        /// <summary>
        /// Указывает, какой msg_id будет встветь в заголовок отправляемого XML
        /// Если это свойство - пустая строка, то будет сгенерировано новый идентификатор
        /// </summary>
        public string XML_msg_id { get; set; }

        /// <summary>
        /// Copied into the exported header only when not blank. ToOrgId and ToOrgName also fill the
        /// approval request and the execution task's executor organization. The header's to_org_id
        /// decides which linked documents become references. FillToOrgFieldsFromKorrespondents can
        /// set both values from an object's correspondents.
        /// </summary>
        public string ToOrgId { get; set; }
        public string ToOrgName { get; set; }
        /// <summary>
        /// Copied into the header's to_department on export only when not blank.
        /// </summary>
        public string ToDepartmentID { get; set; }

        /// <summary>
        /// A non-empty DigitalSignatureRecords selects AddFilesBySignatureRecords on export.
        /// Otherwise AddFilesByUserSignature is called with DigitalSignatureAuthorUsers, which may
        /// be null.
        /// </summary>
        public OID[] DigitalSignatureAuthorUsers { get; set; }
        public OID[] DigitalSignatureRecords { get; set; }

        /// <summary>
        /// When not blank on export, this value overrides document.kind last, after the category
        /// name and the outgoing-type record name.
        /// </summary>
        public string kind { get; set; }
        /// <summary>
        /// Флаг показывает, что цифровая подпись файлов документов не требуется.
        /// </summary>
        /// <remarks>
        /// При экспотре файлы документов включаются в XML без цифровых подписей.
        /// </remarks>
        public bool DigitalSignForFilesNotRequired { get; set; }
        /// <summary>
        /// Copied to Expansion._PublishDate on export unless it is DateTime.MinValue, its default.
        /// </summary>
        public DateTime PublishDate { get; set; }

        /// <summary>
        /// When set, applied to the finished header just before serialization, so it sees and can
        /// change everything built earlier in ExportToXML.
        /// </summary>
        public MOREQ_OBTELIX OBTELIXStandartApplier { get; set; }
        /// <summary>
        /// The constructor points these tags at IncomingLetterExt attributes, and callers may
        /// redirect them. Import stores message metadata under them. Export passes
        /// DocumentTagDocumentID, DocumentTagToOrgID and DocumentTagToOrgName to SEVInfoLoader to
        /// read linked documents.
        /// </summary>
        public TPropertyTag DocumentTagMsgID { get; set; }
        public TPropertyTag DocumentTagAckAddress { get; set; }
        public TPropertyTag DocumentTagMsgAcknow { get; set; }
        public TPropertyTag DocumentTagToOrgID { get; set; }
        public TPropertyTag DocumentTagToOrgName { get; set; }
        public TPropertyTag DocumentTagDocumentID { get; set; }
        public TPropertyTag DocumentTagOriginalXMLTime { get; set; }
        public TPropertyTag DocumentTagFromSystem { get; set; }
        /// <summary>
        /// Not set by the constructor. Import writes from_department to this tag only when its Id
        /// is non-zero.
        /// </summary>
        public TPropertyTag DocumentTagToDepartment { get; set; }

        /// <summary>
        /// Определяет, следует ли определять msg_type как Document или DocumentAnswer
        /// </summary>
        /// <remarks>
        /// В вызывающей процедуре можно задать явный параметр msg_type с нужным значением.
        /// </remarks>
        public bool DontApplyMsgTypeAnswer { get; set; }
        
        /// <summary>
        /// When true, export of a citizen request omits the extended Fields but still writes the
        /// author as Writer.
        /// </summary>
        public bool SEVMode { get; set; }

        #endregion

        /// <summary>
        /// Appends a string.Format result to _LogList, creating the list on first use. A message
        /// with braces that are not valid placeholders throws FormatException here.
        /// </summary>
        private void _Log(string message, params object[] args)
        {
            if (_LogList == null)
            {
                _LogList = new List<string>();
            }
            _LogList.Add(string.Format(message, args));
        }

        /// <summary>
        /// Writes each collected message as one line of an "Error.log" file attached to documentID;
        /// the file type comes from the name's extension. ImportFromXML calls it inside its
        /// transaction after the other files are created. MemoryStream.ToArray still returns the
        /// bytes after the writer's disposal has closed the stream.
        /// </summary>
        private void _CreateLogFileInDocument(OID documentID)
        {
            if (_LogList == null)
            {
                return;
            }

            DocTransfer doc = new DocTransfer();
            doc.description = "Error.log";
            doc.type = Path.GetExtension(doc.description);

            using (MemoryStream stream = new MemoryStream())
            {
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    foreach (string message in _LogList)
                    {
                        writer.WriteLine(message);
                    }
                    writer.Flush();
                }
                doc.Value = stream.ToArray();
                doc.Create(_Obj, documentID);
            }
        }

        /// <summary>
        /// Rejects a null obj, trans, userFactory or routeStorageManager, but replaces a null trace
        /// with TraceDummy. It sets the default document tags and IncomingLetterCategoryID and
        /// builds a Dictionary over obj. Properties assigned after construction override these
        /// defaults.
        /// </summary>
        public ElectronicDocument(IObjectDataManager obj, Dravodor.JalmeZo.ApplicationServer.ITransactionManager trans,
            IUserFactory userFactory, ITrace trace, IRouteStorageManager routeStorageManager)
		{

            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            if (trans == null)
            {
                throw new ArgumentNullException("trans");
            }
            if (userFactory == null)
            {
                throw new ArgumentNullException("userFactory");
            }
            if (routeStorageManager == null)
            {
                throw new ArgumentNullException("routeStorageManager");
            }
            _Obj = obj;
            _Trans = trans;
            _CurrentUserFactory = userFactory;
            _RouteStorageManager = routeStorageManager;

            DocumentTagMsgID = Schema.SEV.IncomingLetterExt.Attributes.msg_id.Tag;
            DocumentTagAckAddress = Schema.SEV.IncomingLetterExt.Attributes.AcknowledgementAddress.Tag;
            DocumentTagMsgAcknow = Schema.SEV.IncomingLetterExt.Attributes.msg_acknow.Tag;
            DocumentTagToOrgID = Schema.SEV.IncomingLetterExt.Attributes.to_org_id.Tag;
            DocumentTagToOrgName = Schema.SEV.IncomingLetterExt.Attributes.to_org_name.Tag;
            DocumentTagDocumentID = Schema.SEV.IncomingLetterExt.Attributes.document_id.Tag;
            DocumentTagOriginalXMLTime = Schema.SEV.IncomingLetterExt.Attributes.XML_original_time.Tag;
            DocumentTagFromSystem = Schema.SEV.IncomingLetterExt.Attributes.XML_from_system.Tag;

            IncomingLetterCategoryID = CA_IncomingLetter.CategoryId;
            _Trace = trace ?? new TraceDummy();
            _Dictionary = new Dictionary(obj);
        }

        /// <summary>
        /// Replaceable lookup service. Every FindOrCreateRecord and GetRecordByName call made
        /// during import goes through it.
        /// </summary>
        public IJalmeZoDictionary Dictionary
        {
            get { return _Dictionary; }
            set { _Dictionary = value; }
        }

        /// <summary>
        /// When null, ImportFromXML creates a new AcknowledgementManager for each acknowledgement
        /// message it receives.
        /// </summary>
        public IAcknowledgementManager AcknowledgeManager { get; set; }
        /// <summary>
        /// When true, export replaces result.TaskList with tasks built from route points. This
        /// includes replacing an execution task built earlier for the execution purpose.
        /// </summary>
        public bool EnableTaskTransfer { get; set; }
        /// <summary>
        /// When true, importing an incoming letter finds or creates a correspondent record from the
        /// sender's organization id and name.
        /// </summary>
        public bool SearchCorrespondentAutomatically { get; set; }
        /// <summary>
        /// Set at the very start of every header import, including acknowledgement messages and
        /// imports that later throw.
        /// </summary>
        public Header LastImportedMsg { get; private set; }

        /// <summary>
        /// Import selects the incoming-letter branch only by exact equality with this id. Export
        /// treats any category that is or inherits from it as DocType.Incoming.
        /// </summary>
        public OID IncomingLetterCategoryID { get; set; }

        /// <summary>
        /// Deserializes the stream into a Header, sets xmlLoaded to true once that succeeds, and
        /// delegates to the Header overload. A deserialization exception propagates to the caller.
        /// </summary>
        public OID ImportFromXML(Stream stream, OID parentID, TPropertyTag containerTag, OID newDocumentID, String senderAddress, out TypeHeader_BaseMsg_acknow acknowMode, 
            out bool xmlLoaded)
        {
            var header = Header.Deserialize(stream);
            xmlLoaded = true;
            return ImportFromXML(header, parentID, containerTag, newDocumentID, senderAddress, out acknowMode);
        }

        /// <summary>
        /// Returns the created object id, or OID.Unspecified when the header is an acknowledgement.
        /// acknowMode is DontSendNotifications for acknowledgements and the header's msg_acknow
        /// otherwise. A missing Document node throws ApplicationException. An empty or unspecified
        /// newDocumentID lets the store assign the id; any other value is used as the new object's
        /// OID.
        /// </summary>
        public OID ImportFromXML(Header document, OID parentID, TPropertyTag containerTag, OID newDocumentID, String senderAddress, out TypeHeader_BaseMsg_acknow acknowMode)
        {
            LastImportedMsg = document;
            _LogList = null;
            acknowMode = TypeHeader_BaseMsg_acknow.DontSendNotifications;
            // An acknowledgement message only updates the acknowledged document and returns. No
            // object, file or log is created.
            if (document.Acknowledgement != null)
            {
                var ackMgr = this.AcknowledgeManager;
                if (ackMgr == null)
                {
                    ackMgr = new AcknowledgementManager(_Obj, _Trace);
                }
                ackMgr.CreateAcknowledgementInDocument(document);
                return ApplicationServer.Converters.OID.Unspecified;
            }

            Document doc = document.Document;
            acknowMode = document.msg_acknow;
            if (doc == null)
            {
                throw new ApplicationException(Resources.DocumentNodeNotFoundInXML);
            }

            OID categoryID = ApplicationServer.Converters.OID.Unspecified;
            ObjectProperty prop;
            // The category comes from the document's creation properties and may stay Unspecified.
            // The projectable branch requires a specified category.
            if (doc.PropertiesForCreation.TryGetValue(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, out prop))
            {
                categoryID = prop.Value.GetoidVal();
            }


            /// Exps – наш контейнер в XML
            var Exps = document.Expansion;
            ExtendedDocument documentInExps = null;

            // Set categoryID from XML !!
            if (Exps != null)
            {
                documentInExps = Exps.ExtendedDocument;
                // The forced category is applied only when it is exactly OID_LENGTH characters
                // long. Both the creation property and the local categoryID are updated, so the
                // branch choice below uses it. A malformed 40-character string makes
                // OID.FromString throw, and that exception is not caught.
                if (documentInExps != null && !string.IsNullOrWhiteSpace(documentInExps.ForcedCategoryID))
                {
                    if (documentInExps.ForcedCategoryID.Length == OID_LENGTH)
                    {
                        OID forcedCategoryID = ApplicationServer.Converters.OID.FromString(documentInExps.ForcedCategoryID);
                        doc.PropertiesForCreation[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID] = ObjectPropertyBuilder.Create(forcedCategoryID, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID);
                        categoryID = forcedCategoryID;
                    }
                }
            }

            bool isProject = false;
            OID linkedIncomingDocumentID = ApplicationServer.Converters.OID.Unspecified;
            OID responseOnReportingDocumentID = ApplicationServer.Converters.OID.Unspecified;

            // Incoming-letter enrichment. For DocumentAnswer messages, the replied-to document is
            // found here and cross-linked after the object is created.
            if (categoryID.IsEquals(IncomingLetterCategoryID))
            {
                if (document.msg_type == MsgType.DocumentAnswer)
                {
                    linkedIncomingDocumentID = _GetLinkedDocument(doc);
                }

                // Runs only when both the sender's org id and name are present. The record is
                // looked up or created under the correspondent attribute of the incoming-letter
                // category, with the sender department passed along.
                if (SearchCorrespondentAutomatically
                    && !string.IsNullOrWhiteSpace(document.from_org_id)
                    && !string.IsNullOrWhiteSpace(document.from_organization))
                {
                    string department = document.from_department;
                    OID correspondentID = _Dictionary.FindOrCreateRecord(ApplicationServer.Converters.OID.Unspecified, document.from_org_id, document.from_organization,
                        IncomingLetterCategoryID, PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT, department);
                    // GetProperties returns one slot per requested tag. A different tag in the
                    // slot means the value is absent, so a found record without a unique name gets
                    // the sender's org id as its unique name.
                    var checkProps = _Obj.GetProperties(correspondentID, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
                    if (checkProps != null && !checkProps[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName)) //Запись есть, но уникального имени нет. Пробуем корректировать
                    {
                        // A failure to set the unique name is swallowed, and the correspondent is
                        // still assigned to the document.
                        try
                        {
                            var newProp = ObjectPropertyBuilder.Create(document.from_org_id, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
                            _Obj.SetProperties(correspondentID, newProp);
                        }
                        catch (Exception)
                        {
                            //Не можем добавить свойство, что-то не так в домене. Пробигаем
                        }
                    }

                    doc.PropertiesForCreation[PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT] =
                        ObjectPropertyBuilder.Create(correspondentID, PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT);
                }

                // doc.kind is resolved by name only, with a null id, into an incoming-type record.
                // The property is set only when a record id comes back.
                if (!string.IsNullOrWhiteSpace(doc.kind))
                {
                    OID incomingTypeID = _Dictionary.FindOrCreateRecord(ApplicationServer.Converters.OID.Unspecified, null, doc.kind,
                        IncomingLetterCategoryID, PropertyTags.CA_IncomingLetter.EDMS_FIELD_INCOMING_TYPE);
                    if (!incomingTypeID.IsEmptyOrUnspecified())
                    {
                        doc.PropertiesForCreation[PropertyTags.CA_IncomingLetter.EDMS_FIELD_INCOMING_TYPE] =
                            ObjectPropertyBuilder.Create(incomingTypeID, PropertyTags.CA_IncomingLetter.EDMS_FIELD_INCOMING_TYPE);
                    }
                }

                // Sender name: official person names are joined with ';', skipping null or blank
                // names. For example, "A", a null entry and "B" give "A;B". The private person's
                // name is used only when no official name was found.
                if (doc.Writer != null)
                {
                    string who = String.Empty;
                    TypeOrganization_OPerson org = doc.Writer.Organization;
                    if (org != null && org.OfficialPerson != null)
                    {
                        for (int i = 0; i < org.OfficialPerson.Length; i++)
                        {
                            var oPerson = org.OfficialPerson[i];
                            if (oPerson == null || oPerson.Name == null)
                            {
                                continue;
                            }
                            string fullName = oPerson.Name.Value;
                            if (string.IsNullOrWhiteSpace(fullName))
                            {
                                continue;
                            }
                            if (!string.IsNullOrWhiteSpace(who))
                            {
                                who += ";";
                            }
                            who += fullName;
                        }
                    }
                    if (String.IsNullOrWhiteSpace(who))
                    {
                        var pPerson = doc.Writer.PrivatePerson;
                        if (pPerson != null && pPerson.Name != null)
                        {
                            string personName = pPerson.Name.Value;
                            if (!string.IsNullOrWhiteSpace(personName))
                            {
                                who = personName;
                            }
                        }
                    }
                    if (!String.IsNullOrWhiteSpace(who))
                    {
                        doc.PropertiesForCreation[PropertyTags.CA_IncomingLetter.PR_SENDER_NAME] = ObjectPropertyBuilder.Create(who, PropertyTags.CA_IncomingLetter.PR_SENDER_NAME);
                    }
                }

                // Each Author appends its persons to one list. The joined "A;B" form is stored as
                // WhoSigned only when at least one person was found.
                if (doc.Author != null)
                {
                    List<String> authorsPersons = new List<string>();
                    foreach (Author author in doc.Author)
                    {
                        author.ExtractAuthorsPersons(authorsPersons);
                    }
                    if (authorsPersons.Count > 0)
                    {
                        string impS = string.Join(";", authorsPersons.ToArray());
                        doc.PropertiesForCreation[PropertyTags.CA_IncomingLetter.WhoSigned] = ObjectPropertyBuilder.Create(impS, PropertyTags.CA_IncomingLetter.WhoSigned);
                    }
                }
            }
            else if (categoryID.IsEquals(CitizensRequests_Request.CategoryId))
            {
                // A null Fields array is skipped here. An empty but non-null array reaches
                // _AddPropertiesFromFields, which throws ArgumentException.
                if (documentInExps != null && documentInExps.Fields != null)
                {
                    _AddPropertiesFromFields(documentInExps.Fields, doc.PropertiesForCreation);
                }

                // Only a private-person writer is used for citizen requests. It becomes a
                // physical-person record linked as the request author.
                if (doc.Writer != null)
                {
                    PrivatePerson pPerson = doc.Writer.PrivatePerson;
                    if (pPerson != null)
                    {
                        _AddCitizenRequestAuthor(pPerson, doc.PropertiesForCreation);
                    }
                }
            }

/// Работаем с возможностью создавать документ как проект
            else if (!categoryID.IsEmptyOrUnspecified())
            {
                // isProject also matters after the branches: it redirects the parent folder to the
                // user's Projects folder and skips the duplicate search.
                isProject = _Obj.CategoriesManager.IsOrInheritedFrom(categoryID, Projectable.CategoryID);
                if (isProject)
                {
                // Задаём документу, что он действительно проект
                doc.PropertiesForCreation[ApplicationServer.VersionsManagement.Schema.Object.Attributes.TrackVersions.Tag] = ObjectPropertyBuilder.Create(true, ApplicationServer.VersionsManagement.Schema.Object.Attributes.TrackVersions.Tag);

                // Задаём статус, чтобы не уходил в папку Входящие
                doc.PropertiesForCreation[BusinessLogic.DocumentProject.Schema.ObjectWithStatus.Attributes.Status.Tag] = ObjectPropertyBuilder.Create(6, BusinessLogic.DocumentProject.Schema.ObjectWithStatus.Attributes.Status.Tag);

                // Задаём начальное состояние проекта, чтобы были доступны доп. кнопки "Отправить на ..."
                doc.PropertiesForCreation[BusinessLogic.DocumentProject.Schema.Document.Attributes.StateProject.Tag] = ObjectPropertyBuilder.Create(DictionaryProjectsStates.States.New, BusinessLogic.DocumentProject.Schema.Document.Attributes.StateProject.Tag);

                // Если есть поле ResponsibleExecutor, то назначаем ответственного
                if (!doc.PropertiesForCreation.ContainsKey(PropertyTags.CA_OutgoingLetter.EDMS_FIELD_RESPONSIBLE_EXECUTOR))
                {
                    // An executor already supplied in the XML is kept. Otherwise the importing
                    // user becomes the responsible executor.
                    doc.PropertiesForCreation[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_RESPONSIBLE_EXECUTOR] 
                        = ObjectPropertyBuilder.Create(_CurrentUserFactory.UserID, PropertyTags.CA_OutgoingLetter.EDMS_FIELD_RESPONSIBLE_EXECUTOR);
                }
            }
        }

            // Display name is "{from_organization} {kind} № {regNumber}: {annotation}", cut to 430
            // characters. For example, org "X", kind "Letter" and no RegNumber give "X Letter № :
            // text". Annotations longer than the same 430 limit are also saved whole as a content
            // file after creation.
            string regNumber = doc.RegNumber != null ? doc.RegNumber.Value : string.Empty;
            string displayName = string.Format("{0} {1} № {2}: {3}", document.from_organization, doc.kind, regNumber, doc.annotation);
            if (displayName.Length > 430)
            {
                displayName = displayName.Substring(0, 430);
            }
            doc.PropertiesForCreation[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName] = ObjectPropertyBuilder.Create(displayName, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);

            // Message metadata is stored under the configurable tags. msg_id and the sender
            // address are stored only when not blank; time and from_system are stored
            // unconditionally.
            if (!String.IsNullOrWhiteSpace(document.msg_id))
            {
                doc.PropertiesForCreation[DocumentTagMsgID] = ObjectPropertyBuilder.Create(document.msg_id, DocumentTagMsgID);
            }
            if (!String.IsNullOrWhiteSpace(senderAddress))
            {
                doc.PropertiesForCreation[DocumentTagAckAddress] = ObjectPropertyBuilder.Create(senderAddress, DocumentTagAckAddress);
            }
            doc.PropertiesForCreation[DocumentTagOriginalXMLTime] = ObjectPropertyBuilder.Create(document.time, DocumentTagOriginalXMLTime);
            doc.PropertiesForCreation[DocumentTagFromSystem] = ObjectPropertyBuilder.Create(document.from_system, DocumentTagFromSystem);

            // msg_acknow is stored as the decimal text of its enum value, so an underlying value
            // of 2 becomes "2". In this case the sender's org id and name are stored under the
            // ToOrg tags.
            if (document.msg_acknow != 0)
            {
                var vals = (int)document.msg_acknow;
                var idouble = vals.ToString();
                doc.PropertiesForCreation[DocumentTagMsgAcknow] = ObjectPropertyBuilder.Create(idouble, DocumentTagMsgAcknow);
                if (!String.IsNullOrWhiteSpace(document.from_org_id))
                {
                    doc.PropertiesForCreation[DocumentTagToOrgID] = ObjectPropertyBuilder.Create(document.from_org_id, DocumentTagToOrgID);
                }
                if (!String.IsNullOrWhiteSpace(document.from_organization))
                {
                    doc.PropertiesForCreation[DocumentTagToOrgName] = ObjectPropertyBuilder.Create(document.from_organization, DocumentTagToOrgName);
                }
            }




            // The purpose record is derived from the numeric purpose_type. It is attached only
            // when that record exists; its category is not checked.
            OID purposeRecID = DocumentPurpose.GetPurposeRecordIDByCode(doc.purpose_type);
            if (_Obj.GetExistance(purposeRecID)) //Категория нам не важна, только наличие записи
            {
                doc.PropertiesForCreation[IncomingLetterExt.Attributes.DocumentPurpose.Tag] = ObjectPropertyBuilder.Create(purposeRecID, IncomingLetterExt.Attributes.DocumentPurpose.Tag);
            }
            // Legal-act data from the expansion is copied as-is. Stage is stored only when it
            // parses as an int, so "2" is stored as 2 and "II" is dropped.
            LegalActApproval legalActApproval = null;
            if (Exps != null)
            {
                legalActApproval = Exps.LegalAct;

                if (legalActApproval != null)
                {
                    //HACK: Понятие НПА привязано к более абстрактному.
                    doc.PropertiesForCreation[IncomingLetterExt.Attributes.NPADescription.Tag] = ObjectPropertyBuilder.Create(legalActApproval.Description, IncomingLetterExt.Attributes.NPADescription.Tag);
                    doc.PropertiesForCreation[IncomingLetterExt.Attributes.NPAGuid.Tag] = ObjectPropertyBuilder.Create(legalActApproval.GUID, IncomingLetterExt.Attributes.NPAGuid.Tag);
                    doc.PropertiesForCreation[IncomingLetterExt.Attributes.NPAName.Tag] = ObjectPropertyBuilder.Create(legalActApproval.Name, IncomingLetterExt.Attributes.NPAName.Tag);
                    doc.PropertiesForCreation[IncomingLetterExt.Attributes.NPAProjectTypeCode.Tag] = ObjectPropertyBuilder.Create(legalActApproval.Type, IncomingLetterExt.Attributes.NPAProjectTypeCode.Tag);
                    int stage;
                    if (int.TryParse(legalActApproval.Stage, out stage))
                    {
                        doc.PropertiesForCreation[IncomingLetterExt.Attributes.NPAStage.Tag] = ObjectPropertyBuilder.Create(stage, IncomingLetterExt.Attributes.NPAStage.Tag);
                    }
                    doc.PropertiesForCreation[IncomingLetterExt.Attributes.NPAURN.Tag] = ObjectPropertyBuilder.Create(legalActApproval.URN, IncomingLetterExt.Attributes.NPAURN.Tag);
                }
            }

            // needCreateNPA requires the information purpose, the incoming-processing hook,
            // legal-act data and IsTransferToParentOrg equal to exactly "1". NPACreator must also
            // be set later. The flag is computed before the approval downgrade below, so a
            // document downgraded to information there does not trigger NPA creation.
            bool needCreateNPA = false; //Нужно ли будет создавать отдельный НПА документ
            if (purposeRecID.IsEquals(DocumentPurpose.PurposeInformation_0_ID) && NPAIncomingApprovalProcessing != null && legalActApproval != null && legalActApproval.IsTransferToParentOrg == "1")
            {
                needCreateNPA = true;
            }

            // An approval-purpose message without an Approval item is downgraded to the
            // information purpose. The already stored purpose property is overwritten to match.
            if (purposeRecID.IsEquals(DocumentPurpose.PurposeForApproval_1_ID))
            {
                ApprovalItem approvalItem = doc.Approval;
                if (approvalItem != null)
                {
                    approvalItem.LoadApproval(document.to_org_id, doc.PropertiesForCreation);
                }
                else
                {
                    purposeRecID = DocumentPurpose.PurposeInformation_0_ID;
                    doc.PropertiesForCreation[IncomingLetterExt.Attributes.DocumentPurpose.Tag] = ObjectPropertyBuilder.Create(purposeRecID, IncomingLetterExt.Attributes.DocumentPurpose.Tag);
                }
            }

            // A reporting message carrying an ApprovalResponse stores the non-empty attestation
            // and comment. It looks up the legal act by GUID, and that act's report is processed
            // after the object exists.
            if (purposeRecID.IsEquals(DocumentPurpose.PurposeReporting_4_ID) && doc.Approval != null)
            {
                var approvalResp = doc.Approval.Item as ApprovalResponse;
                if (approvalResp != null)
                {
                    string approvalResult = approvalResp.attestation;
                    if (!String.IsNullOrEmpty(approvalResult))
                    {
                        doc.PropertiesForCreation[IncomingLetterExt.Attributes.ApprovalResult.Tag] = ObjectPropertyBuilder.Create(approvalResult, IncomingLetterExt.Attributes.ApprovalResult.Tag);
                    }

                    string approvalComment = approvalResp.comment;
                    if (!String.IsNullOrEmpty(approvalComment))
                    {
                        doc.PropertiesForCreation[IncomingLetterExt.Attributes.ApprovalComment.Tag] = ObjectPropertyBuilder.Create(approvalComment, IncomingLetterExt.Attributes.ApprovalComment.Tag);
                    }

                    if (NPAIncomingApprovalProcessing != null && legalActApproval != null && !string.IsNullOrEmpty(legalActApproval.GUID))
                    {
                        responseOnReportingDocumentID = NPAIncomingApprovalProcessing.FindNPA(legalActApproval.GUID);
                    }
                }          
            }
        ///  Если категория документа - "Проект" и выбираем источник документа "Проектная папка", то папку выбрали пользователю с правами создавать проекты
        /// Если оставить ту папку, откуда приходит документ (например, получили схему App) то проект сразу уйдет на согласование, достать его
        /// из там не сможет пользователь, кот. может создавать проекты и объект окажется заблокированным
        
        if (isProject)
        {
            // Projects go to the user's Projects folder. If the user has none
            // (KeyNotFoundException), the caller's parentID is kept.
            using (IUser user = _CurrentUserFactory.GetUser())
            {
                try
                {
                    parentID = user.Projects;
                }
                catch (KeyNotFoundException) {}
            }
        }
            else if (doc.RegNumber != null)
            {
                // Non-project documents with a registration number are checked against the
                // department inbox by idnumber, number and date. Matches set the duplicate flag
                // and store at most LIMIT ids, so seven matches keep the first five. A department
                // without an inbox (KeyNotFoundException) skips the check.
                string irn = doc.RegNumber.Value;
                DateTime dtime = doc.RegNumber.regdate;                
                DuplicateDocumentFind dupSearch = new DuplicateDocumentFind();
                using (IDepartment department = _CurrentUserFactory.GetUserDepartment())
                {
                    try
                    {
                        OID[] documents = dupSearch.Find(_Obj, department.InboxFolder, doc.idnumber, irn, dtime);
                        if (documents != null && documents.Length > 0)
                        {
                            const int LIMIT = 5;
                            var documentIDs = ApplicationServer.Converters.OID.ToStrings(documents).Take(LIMIT).ToArray();
                            doc.PropertiesForCreation[IncomingLetterExt.Attributes.PossibleDuplicateDocument.Tag] = ObjectPropertyBuilder.Create(true, IncomingLetterExt.Attributes.PossibleDuplicateDocument.Tag);
                            doc.PropertiesForCreation[IncomingLetterExt.Attributes.PossibleDuplicateDocumentsIDs.Tag] = ObjectPropertyBuilder.Create(documentIDs, IncomingLetterExt.Attributes.PossibleDuplicateDocumentsIDs.Tag);
                        }
                    }
                    catch (KeyNotFoundException)
                    {
                    }
                }
            }

            // When DocumentTagDocumentID was redirected, a document_id value supplied in the XML
            // is moved to the configured tag. It is not stored under both tags.
            if (!DocumentTagDocumentID.IsEquals(IncomingLetterExt.Attributes.document_id.Tag)
                && doc.PropertiesForCreation.TryGetValue(IncomingLetterExt.Attributes.document_id.Tag, out prop))
            {
                string id = prop.Value.GetstrVal();
                doc.PropertiesForCreation.Remove(IncomingLetterExt.Attributes.document_id.Tag);
                doc.PropertiesForCreation[DocumentTagDocumentID] = ObjectPropertyBuilder.Create(id, DocumentTagDocumentID);
            }

            if (DocumentTagToDepartment.Id != 0)
            {
                string to_department = document.from_department;
                if (!string.IsNullOrWhiteSpace(to_department))
                {
                    doc.PropertiesForCreation[DocumentTagToDepartment] = ObjectPropertyBuilder.Create(to_department, DocumentTagToDepartment);
                }
            }

            // Route and due date are built from the header's TaskList. termDate becomes the
            // earliest term that is not MinValue across all points, so points due in 10 days and
            // in 5 days give the 5-day term.
            Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.Route route = null;
            DateTime termDate = DateTime.MinValue;

            if (document.TaskList != null && document.TaskList.Length > 0)
            {
                route = new Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils.Route(_Obj, _Trans, _CurrentUserFactory.UserID, ApplicationServer.Converters.OID.Unspecified,  RouteTypes.RegistrationRoute, newDocumentID);
                List<RoutePoint> allPoints = new List<RoutePoint>();

                for (int taskIndex = 0; taskIndex < document.TaskList.Length; taskIndex++)
                {
                    Task task = document.TaskList[taskIndex];
                    if (task == null)
                    {
                        continue;
                    }
                    RoutePoint[] points = task.CreatePoints(_Obj, _CurrentUserFactory.UserID, newDocumentID, document.to_org_id, _CurrentUserFactory.UserID);
                    if (points != null)
                    {
                        foreach (RoutePoint point in points)
                        {
                            if (point.TermDate != DateTime.MinValue)
                            {
                                if (termDate == DateTime.MinValue)
                                {
                                    termDate = point.TermDate;
                                }
                                else if (termDate > point.TermDate)
                                {
                                    termDate = point.TermDate;
                                }
                            }
                        }

                        allPoints.AddRange(points);
                    }
                }

                // All points from all tasks form a single route step. If no task produced points,
                // the route is dropped and no route is created.
                if (allPoints.Count > 0)
                {
                    route.AddStep(allPoints.ToArray());
                }
                else
                {
                    route = null;
                }
            }
            // The earliest point term becomes the document's DueDate.
            if (termDate != DateTime.MinValue)
            {
                doc.PropertiesForCreation[IncomingLetterExt.Attributes.DueDate.Tag] = ObjectPropertyBuilder.Create(termDate, IncomingLetterExt.Attributes.DueDate.Tag);
            }

            // Takes a snapshot of the creation properties. Dictionary changes after this line no
            // longer reach the created object.
            ObjectProperty[] properties = Sets.GetValueArray(doc.PropertiesForCreation);
            _RouteStorageManager.GetRouteStorage();

            // tr is checked for null before Commit, so when no new transaction is returned the
            // surrounding one decides the outcome. The object is created first because the route,
            // files, links and log below all refer to its id.
            using (var tr = _Trans.BeginTransactionIfNotExist())
            {
                if (newDocumentID.IsEmptyOrUnspecified())
                {
                    newDocumentID = _Obj.CreateObject(parentID, containerTag, properties.ToArray());
                }
                else
                {
                    _Obj.CreateObjectWithOID(parentID, containerTag, newDocumentID, properties.ToArray());
                }

                if (route != null)
                {
                    route.CreateRoute(_RouteStorageManager);
                }

                // Annotations longer than the display-name limit are saved in full as a content
                // file named from Resources.ContentFileName.
                if (!string.IsNullOrWhiteSpace(doc.annotation) && doc.annotation.Length > 430)
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            writer.Write(doc.annotation);
                            writer.Flush();
                        }
                        DocTransfer docCont = new DocTransfer();
                        docCont.description = Resources.ContentFileName;
                        docCont.type = Path.GetExtension(Resources.ContentFileName);
                        docCont.Value = stream.ToArray();
                        docCont.Create(_Obj, newDocumentID);
                    }
                }

                // Main files and additional documents from the header are attached, each with its
                // signature record.
                _CreateFilesInDocument(newDocumentID, document);

                // Links the reply and the replied-to document in both directions.
                if (!linkedIncomingDocumentID.IsEmptyOrUnspecified())
                {
                    _MakeCrossReferece(newDocumentID, linkedIncomingDocumentID);
                }

                // Runs after property preparation and file creation, so messages logged while
                // building the citizen-request author appear in the log.
                _CreateLogFileInDocument(newDocumentID);

                // Reporting responses hand the found legal-act object and the new document to the
                // processing hook.
                if (!responseOnReportingDocumentID.IsEmptyOrUnspecified() && NPAIncomingApprovalProcessing != null)
                {
                    NPAIncomingApprovalProcessing.ProcessIncomingReport(responseOnReportingDocumentID, newDocumentID);
                }

                // The new legal-act object receives its own copies of the same header files,
                // created through a second pass of _CreateFilesInDocument.
                if (needCreateNPA && NPACreator != null)
                {
                    OID nPAOID = NPACreator.CreateNPA(legalActApproval);
                    _CreateFilesInDocument(nPAOID, document);
                }

                if (tr != null)
                {
                    tr.Commit();
                }
            }

            return newDocumentID;
        }

        /// <summary>
        /// Creates a file under destDocumentID for each non-null DocTransfer, first the main
        /// document's and then those of each AddDocuments folder, and asks the header to create a
        /// signature record for every file. Folders with a Note also get a note file numbered by a
        /// counter that advances only on notes. For example, folders with note, without note and
        /// with note produce names with 1 and 2. ImportFromXML calls it for the imported document
        /// and, when needed, for the new legal-act object.
        /// </summary>
        private void _CreateFilesInDocument(OID destDocumentID, Header document)
        {
            //логическая проверка, что мы не затрем еще не сохраненные документы.
            Document doc = document.Document;

            if (doc == null)
            {
                return;
            }

            if (doc.DocTransfer != null && doc.DocTransfer.Length > 0)
            {
                foreach (DocTransfer docs in doc.DocTransfer)
                {
                    if (docs != null)
                    {
                        OID fileID = docs.Create(_Obj, destDocumentID);
                        document.CreateDigitalSignatureRecordForFile(_Obj, fileID, docs);
                    }
                }
            }

            if (document.AddDocuments != null)
            {
                int index = 0;
                foreach (var folder in document.AddDocuments)
                {
                    if (folder == null)
                    {
                        continue;
                    }
                    if (folder.DocTransfer != null)
                    {
                        foreach (DocTransfer docs in folder.DocTransfer)
                        {
                            if (docs != null)
                            {
                                OID fileID = docs.Create(_Obj, destDocumentID);
                                document.CreateDigitalSignatureRecordForFile(_Obj, fileID, docs);
                            }
                        }
                    }
                    if (folder.Note != null)
                    {
                        index++;
                        string noteName = string.Format(Resources.AdditionalInformationFileNamePattern, index);
                        folder.CreateNoteFile(_Obj, noteName, destDocumentID);
                    }
                }
            }
        }
	
		/// <summary>
		/// Sets ToOrgName and ToOrgId from the first correspondent record that has both a display
		/// name and an organization id, then stops. With no correspondents, or none complete, both
		/// properties keep their values. It must run before ExportToXML to affect the header.
		/// </summary>
		public void FillToOrgFieldsFromKorrespondents(OID documentID)
		{
			
			OID[] recordIDs = _Obj.GetChildren(documentID, PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS);
            if (recordIDs == null || recordIDs.Length == 0)
            {
                return;
            }
			ObjectProperty[][] props = _Obj.GetProperties(recordIDs, new[] { 
				ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
				Schema.SEV.Correspondent.OrganizationId.Tag
					});
			// props is parallel to recordIDs. Slot 0 holds the display name and slot 1 the
			// organization id, each checked by tag because missing values come back under another
			// tag.
			for(int i=0; i<recordIDs.Length;i++)
			{
				var p = props[i];
				if (p!=null &&
					p[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName) &&
					p[1].PropertyTag.IsEquals(Schema.SEV.Correspondent.OrganizationId.Tag))
				{
					string name = p[0].Value.GetstrVal();
					string code = p[1].Value.GetwstrVal();
					
					ToOrgName = name;
					ToOrgId = code;

					break;
				}
			}
		}

        /// <summary>
        /// Scans every Referred of every addressee. A 40-character idnumber that parses and exists
        /// returns at once, and parse errors are ignored. A 36-character idnumber goes to the
        /// acknowledgement finder, and each such lookup replaces the previous result, so the last
        /// one decides unless an OID match returns first. Other lengths are skipped. With no
        /// addressees the result is Unspecified.
        /// </summary>
        private OID _GetLinkedDocument(Document doc)
        {
            OID linkedDocumentID = ApplicationServer.Converters.OID.Unspecified;
            if (doc.Addressee == null || doc.Addressee.Length == 0)
            {
                return linkedDocumentID;
            }
            foreach (Addressee addressee in doc.Addressee)
            {
                var referreds = addressee.Referred;
                if (referreds == null || referreds.Length == 0)
                {
                    continue;
                }
                foreach (Referred referred in referreds)
                {
                    if (referred == null)
                    {
                        continue;
                    }
                    string idnumber = referred.idnumber;
                    if (string.IsNullOrWhiteSpace(idnumber))
                    {
                        continue;
                    }
                    if (idnumber.Length == OID_LENGTH)
                    {
                        try
                        {
                            OID declaredOID = ApplicationServer.Converters.OID.FromString(idnumber);
                            if (_Obj.GetExistance(declaredOID))
                            {
                                return declaredOID;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else if (idnumber.Length == GUID_LENGTH) //Guid документа
                    {
                        AcknowledgementDocumentFinder finder = new AcknowledgementDocumentFinder(_Obj, _Trace);
                        OID foundType;
                        linkedDocumentID = finder.FindDocument(idnumber, out foundType);
                    }
                }
            }
            return linkedDocumentID;
        }

        /// <summary>
        /// Adds each direction of the link in its own try block, so a failure in one direction does
        /// not stop the other. Both failures are swallowed.
        /// </summary>
        private void _MakeCrossReferece(OID document1, OID document2)
        {
            try
            {
                _Obj.AddChild(document1, PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS, document2); //Дубликаты игнорируются
            }
            catch (Exception)
            {

            }
            try
            {
                _Obj.AddChild(document2, PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS, document1); //Дубликаты игнорируются
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Builds or updates a physical-person record from the private person and links it as the
        /// request author. Null arguments throw, and a missing or invalid name returns without
        /// changes. An inn that matches an existing record selects that record for update; an inn
        /// without a match is written into the new record. Name and address parts are resolved to
        /// dictionary records, while building, flat, house and postcode are stored as text. The
        /// full address text goes onto the request itself, not the person.
        /// </summary>
        private void _AddCitizenRequestAuthor(PrivatePerson person, Dictionary<TPropertyTag, ObjectProperty> dictionaryWithProperties)
        {
            if (person == null || dictionaryWithProperties ==null)
            {
                throw new ArgumentNullException();
            }
            if (person.Name == null || !person.Name.IsValid())
            {
                return;
            }

            
            OID recordId = ApplicationServer.Converters.OID.Unspecified;
            Dictionary<TPropertyTag, ObjectProperty> propsForCreation = new Dictionary<TPropertyTag, ObjectProperty>(PropertyTag.EqualityComparer.Instance);
            if (!string.IsNullOrWhiteSpace(person.inn))
            {
                recordId = _Dictionary.GetRecordByName(PhysicalPerson.Schema.Objects.PhysicalPersonDictionaryOID, person.inn, PhysicalPerson.Schema.PropertyTags.IndentifierNumber);
                if (recordId.IsEmptyOrUnspecified())
                {
                    propsForCreation[PhysicalPerson.Schema.PropertyTags.IndentifierNumber] = 
                        ObjectPropertyBuilder.Create(person.inn, PhysicalPerson.Schema.PropertyTags.IndentifierNumber);
                }
            }

            if (!string.IsNullOrWhiteSpace(person.Name.Value))
            {
                propsForCreation[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName] =
                    ObjectPropertyBuilder.Create(person.Name.Value, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
            }
            _AddPhysicalPersonProps(person.Name.firstname, PhysicalPerson.Schema.PropertyTags.FirstName, propsForCreation);
            _AddPhysicalPersonProps(person.Name.secname, PhysicalPerson.Schema.PropertyTags.LastName, propsForCreation);
            _AddPhysicalPersonProps(person.Name.fathersname, PhysicalPerson.Schema.PropertyTags.MiddleName, propsForCreation);

            var address = person.Address;
            if (address != null)
            {
                _AddPhysicalPersonProps(address.street, PhysicalPerson.Schema.PropertyTags.Street, propsForCreation);
                _AddPhysicalPersonProps(address.settlement, PhysicalPerson.Schema.PropertyTags.Settlement, propsForCreation);
                _AddPhysicalPersonProps(address.district, PhysicalPerson.Schema.PropertyTags.District, propsForCreation);
                _AddPhysicalPersonProps(address.region, PhysicalPerson.Schema.PropertyTags.Region, propsForCreation); 
                if (!string.IsNullOrWhiteSpace(address.building))
                {
                    propsForCreation[PhysicalPerson.Schema.PropertyTags.Building] = 
                        ObjectPropertyBuilder.Create(address.building, PhysicalPerson.Schema.PropertyTags.Building);
                }
                if (!string.IsNullOrWhiteSpace(address.flat))
                {
                    propsForCreation[PhysicalPerson.Schema.PropertyTags.Flat] =
                        ObjectPropertyBuilder.Create(address.flat, PhysicalPerson.Schema.PropertyTags.Flat);
                }
                if (!string.IsNullOrWhiteSpace(address.house))
                {
                    propsForCreation[PhysicalPerson.Schema.PropertyTags.House] =
                        ObjectPropertyBuilder.Create(address.house, PhysicalPerson.Schema.PropertyTags.House);
                }               
                if (!string.IsNullOrWhiteSpace(address.postcode))
                {
                    propsForCreation[PhysicalPerson.Schema.PropertyTags.PostIndex] =
                        ObjectPropertyBuilder.Create(address.postcode, PhysicalPerson.Schema.PropertyTags.PostIndex);
                }
                if (!string.IsNullOrWhiteSpace(address.Value))
                {
                    dictionaryWithProperties[PropertyTags.CitizensRequests_Request.PhysicalPersonAddress] =
                        ObjectPropertyBuilder.Create(address.Value, PropertyTags.CitizensRequests_Request.PhysicalPersonAddress);
                }
            }

            // Contacts of type "п" become the email and "м" the phone. A later contact of the same
            // type overwrites an earlier one, and other types are ignored.
            if (person.Econtact != null)
            {
                for (int i=0; i<person.Econtact.Length; i++)
                {
                    var contact = person.Econtact[i];
                    if (contact != null && !string.IsNullOrWhiteSpace(contact.Value))
                    {
                        if (contact.type == "п")
                        {
                            propsForCreation[PhysicalPerson.Schema.PropertyTags.Email] = 
                                ObjectPropertyBuilder.Create(contact.Value, PhysicalPerson.Schema.PropertyTags.Email);
                        }
                        if (contact.type == "м")
                        {
                            propsForCreation[PhysicalPerson.Schema.PropertyTags.Phone] =
                                ObjectPropertyBuilder.Create(contact.Value, PhysicalPerson.Schema.PropertyTags.Phone);
                        }
                    }
                }
            }

            // With nothing collected, the method returns before linking an author, even when a
            // record was found by inn.
            if (propsForCreation.Count > 0)
            {
                propsForCreation[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID] = 
                    ObjectPropertyBuilder.Create(PhysicalPerson.Schema.PhysicalPerson.Category.OID, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID);
            }
            else //Пропускаем остальную обработку, если информации об авторе обращения не задано
            {
                return; 
            }

            var properties = Sets.GetValueArray(propsForCreation);
            // An unmatched person is created in the physical-person dictionary. For a matched
            // record, a failed update is logged through _Log instead of thrown, and the record is
            // still linked.
            if (recordId.IsEmptyOrUnspecified())
            {
                recordId = _Obj.CreateObject(PhysicalPerson.Schema.Objects.PhysicalPersonDictionaryOID, BusinessLogic.Schema.Dictionary.Attributes.Documents.Tag, properties);
            }
            else
            {
                try
                {
                    _Obj.SetProperties(recordId, properties);
                }
                catch (Exception ex)
                {
                    _Log("SetProperties failed for personID={0} {1}",
                                        recordId.ToStringRepresentation(),
                                        ex.ToString());
                }
            }

            //author
            dictionaryWithProperties[PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR] =
                ObjectPropertyBuilder.Create(recordId, PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR); 
            
        }

        /// <summary>
        /// Blank values are skipped. A value is resolved by name into a record of the
        /// physical-person category for the given attribute, and the record's OID, not the text, is
        /// stored under that tag.
        /// </summary>
        private void _AddPhysicalPersonProps(string recordName, TPropertyTag propTagInPhysicalPersionRecord, Dictionary<TPropertyTag, ObjectProperty> propsForCreation)
        {
            if (string.IsNullOrWhiteSpace(recordName))
            {
                return;
            }
            OID recordID = _Dictionary.FindOrCreateRecord(ApplicationServer.Converters.OID.Unspecified, null, recordName,
                        PhysicalPerson.Schema.PhysicalPerson.Category.OID, propTagInPhysicalPersionRecord);
            if (!recordID.IsEmptyOrUnspecified())
            {
                propsForCreation[propTagInPhysicalPersionRecord] =
                    ObjectPropertyBuilder.Create(recordID, propTagInPhysicalPersionRecord);
            }
        }

        /// <summary>
        /// Maps citizen-request Fields onto request properties by unique name. Null or empty
        /// fields, or a null dictionary, throw ArgumentException. For a single-valued property the
        /// last matching field wins. Question fields instead accumulate distinct record OIDs, so
        /// three questions resolving to A, B and A store A and B. Dictionary-backed fields are
        /// stored only when a record id comes back.
        /// </summary>
        private void _AddPropertiesFromFields(Field[] fields, Dictionary<TPropertyTag, ObjectProperty> dictionaryWithProperties)
        {
            if (fields == null || fields.Length == 0 || dictionaryWithProperties == null)
            {
                throw new ArgumentException();
            }

            Dictionary<OID, object> codifierRecords = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

            for (int index = 0; index < fields.Length; index++)
            {
                Field field = fields[index];
                if (field.uniqueName == FIELD_TYPE_OF_APPEAL)
                {
                    OID recordID =
                        _Dictionary.FindOrCreateRecord(ApplicationServer.Converters.OID.Unspecified, field.valueID, field.Value,
                            Schema.CitizensRequests_Request.CategoryId, PropertyTags.CitizensRequests_Request.CitizenRequestType);
                    if (!recordID.IsEmptyOrUnspecified())
                    {
                        ObjectProperty prop = ObjectPropertyBuilder.Create(recordID, PropertyTags.CitizensRequests_Request.CitizenRequestType);
                        dictionaryWithProperties[PropertyTags.CitizensRequests_Request.CitizenRequestType] = prop;
                    }
                }
                if (field.uniqueName == FIELD_SUBJECT)
                {
                    ObjectProperty prop = ObjectPropertyBuilder.Create(field.Value, PropertyTags.CitizensRequests_Request.PR_SUBJECT);
                    dictionaryWithProperties[PropertyTags.CitizensRequests_Request.PR_SUBJECT] = prop;
                }
                if (field.uniqueName == FIELD_HOW_TO_RESPOND)
                {
                    OID recordID =
                        _Dictionary.FindOrCreateRecord(ApplicationServer.Converters.OID.Unspecified, field.valueID, field.Value,
                            Schema.CitizensRequests_Request.CategoryId, PropertyTags.CitizensRequests_Request.HowToRespond);
                    if (!recordID.IsEmptyOrUnspecified())
                    {
                        ObjectProperty prop = ObjectPropertyBuilder.Create(recordID, PropertyTags.CitizensRequests_Request.HowToRespond);
                        dictionaryWithProperties[PropertyTags.CitizensRequests_Request.HowToRespond] = prop;
                    }
                }
                if (field.uniqueName == FIELD_QUESTION)
                {
                    OID recordID =
                        _Dictionary.FindOrCreateRecord(ApplicationServer.Converters.OID.Unspecified, field.valueID, field.Value,
                            Schema.CitizensRequests_Request.CategoryId, PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers);
                    if (!recordID.IsEmptyOrUnspecified())
                    {
                        codifierRecords[recordID] = null;
                    }
                }
                if (field.uniqueName == FIELD_APPEAL_CHARACTERISTICS)
                {
                    OID recordID =
                        _Dictionary.FindOrCreateRecord(ApplicationServer.Converters.OID.Unspecified, field.valueID, field.Value,
                            Schema.CitizensRequests_Request.CategoryId, PropertyTags.CitizensRequests_Request.CitizenRequestCharacteristic);
                    if (!recordID.IsEmptyOrUnspecified())
                    {
                        ObjectProperty prop = ObjectPropertyBuilder.Create(recordID, PropertyTags.CitizensRequests_Request.CitizenRequestCharacteristic);
                        dictionaryWithProperties[PropertyTags.CitizensRequests_Request.CitizenRequestCharacteristic] = prop;
                    }
                }
                // Only a positive integer count is stored, so "0", "-3" or "abc" leave
                // CitizensCount unset.
                int iValue;
                if (field.uniqueName == FIELD_PEOPLE_COUNT && !string.IsNullOrWhiteSpace(field.Value)
                    && int.TryParse(field.Value, out iValue) && iValue > 0)
                {
                    ObjectProperty prop = ObjectPropertyBuilder.Create(iValue, PropertyTags.CitizensRequests_Request.CitizensCount);
                    dictionaryWithProperties[PropertyTags.CitizensRequests_Request.CitizensCount] = prop;
                }
                if (field.uniqueName == FIELD_APPEAL_FORM)
                {
                    OID recordID = 
                        _Dictionary.FindOrCreateRecord(ApplicationServer.Converters.OID.Unspecified, field.valueID, field.Value,
                            Schema.CitizensRequests_Request.CategoryId, PropertyTags.CitizensRequests_Request.CitizenRequestForm);
                    if (!recordID.IsEmptyOrUnspecified())
                    {
                        ObjectProperty prop = ObjectPropertyBuilder.Create(recordID, PropertyTags.CitizensRequests_Request.CitizenRequestForm);
                        dictionaryWithProperties[PropertyTags.CitizensRequests_Request.CitizenRequestForm] = prop;
                    }
                }
            }

            if (codifierRecords.Count > 0)
            {
                ObjectProperty prop =
                    ObjectPropertyBuilder.Create(Sets.GetKeyArray(codifierRecords),
                        PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers);
                dictionaryWithProperties[PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers] = prop;
            }
        }

        /// <summary>
        /// Low-memory export. optimizeMemoryUsage must be true and tempFolder must name an existing
        /// directory, otherwise ArgumentException or ArgumentNullException is thrown. The inner
        /// export writes a "&lt;oid&gt;.small.xml" file without file bodies into tempFolder.
        /// HeaderEcoMemoryLoader then builds the final XML with files read from disk, and that file
        /// is copied into destinationStream. The returned header is the one built in the first
        /// step.
        /// </summary>
        public Header ExportToXML(OID documentOID, Stream destinationStream, string tempFolder, bool optimizeMemoryUsage)
        {
            
            if (!optimizeMemoryUsage)
            {
                throw new ArgumentException("This option supposed to be TRUE if you need generate XML with low memory usage");
            }
            if (string.IsNullOrEmpty(tempFolder))
            {
                throw new ArgumentNullException("tempFolder");
            }
            if (!Directory.Exists(tempFolder))
            {
                throw new ArgumentException(tempFolder + " not exists", "tempFolder");
            }
            _TempFolder = tempFolder;
            _OptimizeMemoryUsageForFiles = true;

            string tmpFileName =  documentOID.ToStringRepresentation() + ".small.xml";
            string tmpStepOneFileName =  Path.Combine(tempFolder, tmpFileName);
            Header header;
            using (var tmpStream = File.Create(tmpStepOneFileName))
            {
                try
                {
                    header = ExportToXML(documentOID, tmpStream);
                }
                finally
                {
                    // Reset even when the inner export throws, so a later plain export does not
                    // reuse the temp folder or bodiless mode.
                    _TempFolder = null;
                    _OptimizeMemoryUsageForFiles = false;
                }
            }
            // Runs only after the using block has closed the first-step file, so the loader reads
            // complete XML.
            HeaderEcoMemoryLoader hl = new HeaderEcoMemoryLoader(tmpStepOneFileName);
            hl.UploadFilesFromDiskMode = true;
            hl.Process();
            using (FileStream fsIn = File.OpenRead(hl.ResultXMLFileName))
            {
               StreamCopy.Copy(fsIn, destinationStream);
            }
            
            return header;
        }

		/// <summary>
		/// Builds a Header from the object's stored properties, configuration and linked or
		/// correspondent objects and serializes it to destinationStream with a byte-order-marked
		/// UTF-8 writer. Disposing that writer also closes destinationStream. A missing object, a
		/// non-numeric purpose code, a missing due date for approval or execution, an unimplemented
		/// purpose, more than one linked legal act, or a missing approval result on approval
		/// reporting each throw.
		/// </summary>
		public Header ExportToXML(OID documentOID, Stream destinationStream)
		{

		    // The result of GetProperties is read by position. Indices: 1 registrator, 2 executor,
		    // 3 category, 4 content, 5 reg number, 6 reg date, 7 security, 8 signatures, 9–13
		    // citizen-request fields, 14 composition, 15 outgoing type, 16 correspondents, 17
		    // linked documents, 18 purpose, 19 approval result, 20 comment, 21 due date. Inserting
		    // a tag shifts every later index used below.
		    TPropertyTag[] props = new [] {
                        ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID,
						BusinessLogic.Registration.Schema.Document.Attributes.Registrator.Tag,
                        PropertyTags.CA_OutgoingLetter.EDMS_FIELD_RESPONSIBLE_EXECUTOR,
                        ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                        PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DOCUMENT_CONTENT,
                        BusinessLogic.Registration.Schema.Document.Attributes.RegNumber.Tag,
                        BusinessLogic.Registration.Schema.Document.Attributes.RegDate.Tag,
                        Schema.Document.ConstituentDocument.Attributes.EDMS_FIELD_SECURITY_TYPE.Tag,
                        DocumentWithSignature.Attributes.DocumentSignatures.Tag,
                        PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR,
                        PropertyTags.CitizensRequests_Request.CitizenRequestType,
                        PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers,
                        PropertyTags.CitizensRequests_Request.PR_SUBJECT,
                        PropertyTags.CitizensRequests_Request.HowToRespond,
                        PropertyTags.CA_IncomingLetter.EDMS_FIELD_COMPOSITION,
                        PropertyTags.CA_OutgoingLetter.EDMS_FIELD_OUTGOING_TYPE,
                        PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS,
                        PropertyTags.CA_OutgoingLetter.EDMS_FIELD_LINKED_DOCUMENTS,
                        OutgoingLetterExt.Attributes.DocumentPurpose.Tag,
                        OutgoingLetterExt.Attributes.ApprovalResult.Tag,
			            OutgoingLetterExt.Attributes.ApprovalComment.Tag,
                        OutgoingLetterExt.Attributes.DueDate.Tag,
                        };



            var properties = _Obj.GetProperties(documentOID, props);
            // A null result means the object does not exist. Otherwise each slot is checked by
            // tag, because an absent value comes back under another tag.
            if (properties == null)
            {
                throw new ApplicationException(String.Format("Document {0} not exists (GetProperties returns null)", documentOID.ToStringRepresentation()));
            }

            // Document type defaults to Outgoing. A category that is or inherits from the
            // incoming-letter category gives Incoming, and one that inherits from the
            // citizen-request category gives CitizenApplications. The category's display name is
            // the candidate kind.
            DocType doctype = DocType.Outgoing;
            OID definedKindID = ApplicationServer.Converters.OID.Unspecified;
            string kind = string.Empty;
            if (properties[3].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
            {
                definedKindID = properties[3].Value.GetoidVal();
                ObjectProperty[] p2 = _Obj.GetProperties(definedKindID, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
                if (p2[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
                {
                    kind = p2[0].Value.GetstrVal();
                }
                if (_Obj.CategoriesManager.IsOrInheritedFrom(definedKindID, IncomingLetterCategoryID))
                {
                    doctype = DocType.Incoming;
                }
                else if (_Obj.CategoriesManager.IsOrInheritedFrom(definedKindID, CitizensRequests_Request.CategoryId))
                {
                    doctype = DocType.CitizenApplications;
                }
            }

            string annotation = string.Empty;
            if (properties[4].PropertyTag.IsEquals(PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DOCUMENT_CONTENT))
            {
                annotation = properties[4].Value.GetstrVal();
            }

            string regNumber = string.Empty;
            DateTime regDate = DateTime.MinValue;
            if (properties[5].PropertyTag.IsEquals(BusinessLogic.Registration.Schema.Document.Attributes.RegNumber.Tag))
            {
                regNumber = properties[5].Value.GetstrVal();
            }
            if (properties[6].PropertyTag.IsEquals(BusinessLogic.Registration.Schema.Document.Attributes.RegDate.Tag))
            {
                // Dates are stored as file times and converted to local time. A missing date stays
                // DateTime.MinValue.
                regDate = DateTime.FromFileTime(properties[6].Value.GettVal()).ToLocalTime();
            }
            ConfidentFlag secur = ConfidentFlag.NonRestrictedAccess;
            // Only the presence of the security tag is checked, and any value marks the document
            // as restricted.
            if (properties[7].PropertyTag.IsEquals(Schema.Document.ConstituentDocument.Attributes.EDMS_FIELD_SECURITY_TYPE.Tag))
            {
                secur = ConfidentFlag.RestrictedAccess;
            }
            // The responsible person is the executor if set, else the registrator, else the
            // current user.
            OID responsibleID = _CurrentUserFactory.UserID; //Если работаем от имени системы, то не на кого нет ссылки в документе
            if (properties[2].PropertyTag.IsEquals(PropertyTags.CA_OutgoingLetter.EDMS_FIELD_RESPONSIBLE_EXECUTOR))
            {
                responsibleID = properties[2].Value.GetoidVal();
            }
            else if(properties[1].PropertyTag.IsEquals(BusinessLogic.Registration.Schema.Document.Attributes.Registrator.Tag))
            {
                responsibleID = properties[1].Value.GetoidVal();
            }

            Header result = new Header(FromOrgId, FromOrgName, FromSystemID);
            result.msg_type = MsgType.Document;
            if (!string.IsNullOrWhiteSpace(ToOrgId))
            {
                result.to_org_id = ToOrgId;
            }
            if (!string.IsNullOrWhiteSpace(ToOrgName))
            {
                result.to_organization = ToOrgName;
            }
            if (!string.IsNullOrWhiteSpace(ToDepartmentID))
            {
                result.to_department = ToDepartmentID;
            }
            if (!string.IsNullOrWhiteSpace(FromDepartmentID))
            {
                result.from_department = FromDepartmentID;
            }
            // A blank from_sys_id is filled from a property of the categories storage object. If
            // that object lacks the property, a fresh GUID is generated, which differs on every
            // export.
            if (string.IsNullOrWhiteSpace(result.from_sys_id))
            {
                string uid=  String.Empty;
                TPropertyTag uidProp = PropertyTag.FromUInt32(2302214174);
                var props2 = _Obj.GetProperties(ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID, uidProp);
                if (props2[0].PropertyTag.IsEquals(uidProp))
                {
                    uid = props2[0].Value.GetstrVal();
                }
                else //значение по умолчанию
                {
                    uid = Guid.NewGuid().ToString();
                }
                result.from_sys_id = uid;
            }
            if (!string.IsNullOrWhiteSpace(XML_msg_id))
            {
                result.msg_id = XML_msg_id;
            }
            Document document = new Document();
            result.Document = document;
            document.idnumber = documentOID.ToStringRepresentation();
            document.type = doctype;
            // Kind precedence, lowest to highest: the resource default, the category display name
            // (except for the outgoing-letter category itself), the outgoing-type record name,
            // then this.kind. For example, an outgoing letter with outgoing type "Order" and a
            // blank this.kind exports "Order".
            document.kind = Resources.KindLetter;
            if (!definedKindID.IsEquals(CA_OutgoingLetter.CategoryId) && !string.IsNullOrWhiteSpace(kind))
            {
                document.kind = kind;
            }
            if (properties[15].PropertyTag.IsEquals(PropertyTags.CA_OutgoingLetter.EDMS_FIELD_OUTGOING_TYPE))
            {
                OID outgoingTypeID = properties[15].Value.GetoidVal();
                document.kind = _Obj.GetObjectDisplayName(outgoingTypeID);
            }
            if (!string.IsNullOrWhiteSpace(this.kind))
            {
                document.kind = this.kind;
            }
            document.annotation = annotation;
            document.RegNumber = new RegNumber();
            document.RegNumber.regdate = regDate;
            document.RegNumber.Value = regNumber;
            document.Confident = new Confident();
            document.Confident.flag = secur;

            DateTime termDate = DateTime.MinValue;
            if (properties[21].PropertyTag.IsEquals(OutgoingLetterExt.Attributes.DueDate.Tag))
            {
                termDate = DateTime.FromFileTime(properties[21].Value.GettVal()).ToLocalTime();
            }

            // purpose_type is written only when the object has a purpose. The code comes from
            // int.Parse of the purpose record's unique name, so a non-numeric name throws
            // FormatException.
            OID purposeID = DocumentPurpose.PurposeInformation_0_ID;
            if (properties[18].PropertyTag.IsEquals(OutgoingLetterExt.Attributes.DocumentPurpose.Tag))
            {
                purposeID = properties[18].Value.GetoidVal();
                ObjectProperty[] p = _Obj.GetProperties(purposeID, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
                if (p == null || p.Length == 0)
                {
                    throw new ObjectNotExists("purposeRecID " + purposeID.ToStringRepresentation() + " not exists");
                }
                if (!p[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
                {
                    throw new ApplicationException("purposeRecID " + purposeID.ToStringRepresentation() + " has no code (see unique name)");
                }
                int purposeCode = int.Parse(p[0].Value.GetwstrVal());
                document.purpose_type = purposeCode;

                // An approval request needs a due date and is built from ToOrgId, ToOrgName and
                // that date.
                if (purposeID.IsEquals(DocumentPurpose.PurposeForApproval_1_ID))
                {
                    if (termDate == DateTime.MinValue)
                    {
                        throw new ApplicationException(Resources.DueDateIsRequired);
                    }
                    document.Approval = new ApprovalItem();
                    document.Approval.CreateApproval(ToOrgId, ToOrgName, termDate);
                }
                if (purposeID.IsEquals(DocumentPurpose.PurposeForApprovalByTask_6_ID))
                {
                    throw new NotImplementedException("Режим 'На погодження за дорученням' не реализован");
                }
                // Execution purpose builds one task that refers to this document by its own
                // idnumber and number. Its executor is the target organization, with the
                // annotation as task text and the due date as deadline.
                if (purposeID.IsEquals(DocumentPurpose.PurposeFor_Execution_3_ID))
                {
                    if (termDate == DateTime.MinValue)
                    {
                        throw new ApplicationException(Resources.DueDateIsRequired);
                    }
                    RegNumber tregnum = new RegNumber();
                    tregnum.regdate = regDate;
                    tregnum.Value = regNumber;
                    Referred tref = new Referred();
                    tref.idnumber = document.idnumber;
                    tref.retype = DOCUMENT_REFFERED_CODE;
                    tref.RegNumber = tregnum;
                    TypeOrganization_OPerson owner = new TypeOrganization_OPerson();
                    owner.fullname = ToOrgName;
                    owner.shortname = ToOrgName;
                    owner.ogrn = ToOrgId;
                    TaskExecutor end = new TaskExecutor();
                    end.deadline = termDate;
                    end.task_specified = annotation;
                    end.responsible = TaskExecutorResponsible.NormalExecutor;
                    end.Organization = owner;
                    Confident conf = new Confident();
                    conf.flag = ConfidentFlag.NonRestrictedAccess;
                    TaskNumber taskNum = new TaskNumber();
                    taskNum.taskDate = regDate;
                    taskNum.Value = regNumber;
                    string newId = document.idnumber;
                    Task tsk = new Task();
                    tsk.Referred = new Referred[] { tref };
                    tsk.Executor = new TaskExecutor[] { end };
                    tsk.Confident = conf;
                    tsk.TaskNumber = taskNum;
                    tsk.idnumber = newId;
                    tsk.deadline = termDate;
                    tsk.task_copy = Task_copy.FromThisOrganization;
                    tsk.task_reg = Task_reg.Registered;
                    tsk.task_text = annotation;
                    tsk.RefferedControl = 1;
                    result.TaskList = new Task[] {
                        tsk
                    };
                }
            }

            // Linked documents are read through SEVInfoLoader using the configured tags. At most
            // one may carry legal-act properties, and that one is reported in the expansion below.
            SEVInfo[] sevs = null;
            SEVInfo npaDocInfo = null;
            Referred[] r1 = null;
            if (properties[17].PropertyTag.IsEquals(PropertyTags.CA_OutgoingLetter.EDMS_FIELD_LINKED_DOCUMENTS))
            {
                OID[] linkedDocuments = properties[17].Value.GetMVoidVal();
                sevs = new SEVInfoLoader(_Obj)
                {
                    TagDocumentID = DocumentTagDocumentID,
                    TagOrgID = DocumentTagToOrgID,
                    TagOrgName = DocumentTagToOrgName
                }.GetInformationFromDocuments(linkedDocuments);

                if (sevs != null && sevs.Length > 0)
                {
                    var npaDocs = sevs.Where(npaDocInfo1 => !string.IsNullOrEmpty(npaDocInfo1.NPAGuid)).ToArray();
                    if (npaDocs != null && npaDocs.Length > 0)
                    {
                        if (npaDocs.Length > 1)
                        {
                            throw new ApplicationException("У пов'язаних документах знайдено більш ніж один документ з НПА властивостями");
                        }
                        npaDocInfo = npaDocs[0];
                    }
                                  
                    List<Referred> refs = new List<Referred>();
                    bool needCreateTimeAloc = false;
                    // A linked document becomes a reference only if it has a source reg number and
                    // date and its OrgID equals the header's to_org_id. Each of its tasks adds a
                    // resolution reference before the document reference itself. A linked
                    // approval-request document makes needCreateTimeAloc true.
                    for (int sevIndex = 0; sevIndex < sevs.Length; sevIndex++)
                    {
                        SEVInfo sev = sevs[sevIndex];
                        if (String.IsNullOrWhiteSpace(sev.RegNumberSource) || sev.RegDateSource == DateTime.MinValue)
                        {
                            continue;
                        }
                        if (sev.OrgID != result.to_org_id) //Документы внутри организации не привязываем
                        {
                            continue;
                        }
                        if (sev.PurposeID.IsEquals(DocumentPurpose.PurposeForApproval_1_ID)
                            || sev.PurposeID.IsEquals(DocumentPurpose.PurposeForApprovalByTask_6_ID))
                        {
                            needCreateTimeAloc = true;
                        }
                        string id = sev.XMLMsgID;
                        RegNumber irnr = new RegNumber();
                        irnr.Value = sev.RegNumberSource;
                        irnr.regdate = sev.RegDateSource;
                        Referred ref1 = new Referred();
                        ref1.retype = DOCUMENT_REFFERED_CODE;
                        ref1.RegNumber = irnr;
                        ref1.idnumber = id;
                        if (sev.Tasks != null)
                        {
                            foreach (Task t in sev.Tasks)
                            {
                                Referred r2 = new Referred();
                                r2.idnumber = t.idnumber;
                                r2.retype = "з"; //'з' – резолюция
                                r2.TaskNumber = t.TaskNumber;
                                refs.Add(r2);
                            }
                        }
                        refs.Add(ref1);
                    }
                    // Any reference turns the message into a DocumentAnswer unless
                    // DontApplyMsgTypeAnswer is set. In that case, a linked approval request also
                    // requires the object's ApprovalResult, otherwise ApplicationException is
                    // thrown.
                    if (refs.Count > 0)
                    {
                        r1 = refs.ToArray();
                        if (!DontApplyMsgTypeAnswer)
                        {
                            result.msg_type = MsgType.DocumentAnswer;
                            document.purpose_type = 4; //инф ответ на запрос
                            if (needCreateTimeAloc)
                            {
                                document.Approval = new ApprovalItem();
                                if (!properties[19].PropertyTag.IsEquals(OutgoingLetterExt.Attributes.ApprovalResult.Tag))
                                {
                                    throw new ApplicationException(Resources.ApprovalResultRequiredOnApprovalReporting);
                                }
                                string approvalResult = properties[19].Value.GetstrVal();
                                string approvalComment = null;
                                if (properties[20].PropertyTag.IsEquals(OutgoingLetterExt.Attributes.ApprovalComment.Tag))
                                {
                                    approvalComment = properties[20].Value.GetstrVal();
                                }
                                document.Approval.CreateApprovalResponse(approvalResult, approvalComment);
                            }
                        }
                    }
                }
            }
            // Each correspondent needs a display name and a code, taken from the organization id
            // or else the personal id code, or it is skipped. All addressees share the same
            // reference array r1. If no correspondent qualifies, Addressee stays unset.
            if (properties[16].PropertyTag.IsEquals(PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS))
            {
                OID[] recipients = properties[16].Value.GetMVoidVal();
                ObjectProperty[][] p = _Obj.GetProperties(recipients, new[] { 
					ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,  //Organization/fullname
					Schema.SEV.Correspondent.OrganizationId.Tag,						//Organization/ogrn
                    PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE, //ogrn
					});
                List<Addressee> adrList = new List<Addressee>();
                for (int i = 0; i < recipients.Length; i++)
                {
                    var p1 = p[i];
                    if (p1 == null || !p1[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
                    {
                        continue;
                    }
                    string name = p1[0].Value.GetstrVal();
                    if (string.IsNullOrWhiteSpace(name))
                    {
                        continue;
                    }
                    string code = string.Empty;
                    if (p1[1].PropertyTag.IsEquals(Schema.SEV.Correspondent.OrganizationId.Tag))
                    {
                        code = p1[1].Value.GetwstrVal();
                    }
                    else
                        if (p1[2].PropertyTag.IsEquals(PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE))
                        {
                            code = p1[2].Value.GetstrVal();
                        }
                    if (string.IsNullOrWhiteSpace(code))
                    {
                        continue; //Нам нужен как минимум ОГРН
                    }
                    Addressee ad = new Addressee();
                    ad.Organization = new TypeOrganization_OPerson();
                    ad.Organization.fullname = name;
                    ad.Organization.shortname = name;
                    ad.Organization.ogrn = code;
                    if (r1 != null)
                    {
                        ad.Referred = r1;
                    }
                    adrList.Add(ad);
                }
                if (adrList.Count > 0)
                {
                    result.Document.Addressee = adrList.ToArray();
                }
            }
            // The composition text is exported as pages only when it parses as an int. The
            // original string is written, not the parsed number.
            if (properties[14].PropertyTag.IsEquals(PropertyTags.CA_IncomingLetter.EDMS_FIELD_COMPOSITION))
            {
                string pages = properties[14].Value.GetstrVal();
                int num;
                if (int.TryParse(pages, out num))
                {
                    result.Document.pages = pages;
                }
            }
            // The expansion always starts with an empty ExtendedDocument. It is removed near the
            // end if no Fields were added.
            Expansion Exps = new Expansion();
            Exps.exp_ver = "1.0";
            Exps.organization = "DRAVODOR-ON-LINE";
            Exps.ExtendedDocument = new ExtendedDocument();
            result.Expansion = Exps;

            Econtact supportContactInfo = new Econtact();
            supportContactInfo.type = "п";
            supportContactInfo.Value = "support@dravodor.example";
            result.Expansion.Econtact = new Econtact[] { supportContactInfo };
            if (PublishDate != DateTime.MinValue)
            {
                result.Expansion._PublishDate = PublishDate;
            }

            // The legal-act filler runs first, and then the linked legal-act report, if any, is
            // written into the same expansion.
            if (NPAFiller != null)
            {
                NPAFiller.FillLegalActApproval(Exps);
            }

            if (npaDocInfo != null)
            {
                ReportingNPAFiller.FillLegalActReporting(Exps, npaDocInfo.NPADescription, npaDocInfo.NPAGuid, npaDocInfo.NPAName, npaDocInfo.NPAProjectTypeCode, npaDocInfo.NPAStage, npaDocInfo.NPAURN);
            }

            // For citizen requests, the author record becomes a private-person Writer. Unless
            // SEVMode is set, type, questions, subject and how-to-respond are written as Fields
            // whose captions come from the category's attribute descriptions. Each question record
            // gets its own Field with the shared caption.
            if (doctype == DocType.CitizenApplications)
            {
                if (properties[9].PropertyTag.IsEquals(PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR))
                {
                    OID authorOID = properties[9].Value.GetoidVal();
                    Writer writer = new Writer();
                    PrivatePerson person = new PrivatePerson(_Obj, authorOID);
                    writer.PrivatePerson = person;
                    result.Document.Writer = writer;
                }

                if (!SEVMode)
                {
                    List<Field> oldFields = new List<Field>();
                    if (properties[10].PropertyTag.IsEquals(PropertyTags.CitizensRequests_Request.CitizenRequestType))
                    {
                        OID oid;
                        string uniqName;
                        string typeOfAppeal =
                            GetRecordNameFromOID(_Obj, properties[10], out uniqName, out oid);
                        Field field1 = new Field(
                                GetAttributeDisplayName(_Obj, Schema.CitizensRequests_Request.CategoryId,
                                    PropertyTags.CitizensRequests_Request.CitizenRequestType),
                                FIELD_TYPE_OF_APPEAL)
                        {
                            Value = typeOfAppeal,
                            valueID = uniqName
                        };
                        oldFields.Add(field1);
                    }
                    if (properties[11].PropertyTag.IsEquals(PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers))
                    {
                        OID[] codifierIDs = properties[11].Value.GetMVoidVal();
                        string captionCodifiers =
                            GetAttributeDisplayName(_Obj, Schema.CitizensRequests_Request.CategoryId,
                                    PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers);
                        for (int codIndex = 0; codIndex < codifierIDs.Length; codIndex++)
                        {
                            OID oid = codifierIDs[codIndex];
                            string codName;
                            string recordName =
                                GetRecordNameFromOID(_Obj, oid, out codName);

                            Field field = new Field(captionCodifiers, FIELD_QUESTION)
                            {
                                Value = recordName,
                            };
                            if (!string.IsNullOrWhiteSpace(codName))
                            {
                                field.valueID = codName;
                            }
                            oldFields.Add(field);
                        }
                    }
                    if (properties[12].PropertyTag.IsEquals(PropertyTags.CitizensRequests_Request.PR_SUBJECT))
                    {
                        string prSubject = properties[12].Value.GetstrVal();
                        Field field1 = new Field(
                                GetAttributeDisplayName(_Obj, Schema.CitizensRequests_Request.CategoryId,
                                   PropertyTags.CitizensRequests_Request.PR_SUBJECT),
                                FIELD_SUBJECT)
                        {
                            Value = prSubject
                        };
                        oldFields.Add(field1);
                    }
                    if (properties[13].PropertyTag.IsEquals(PropertyTags.CitizensRequests_Request.HowToRespond))
                    {
                        OID oid;
                        string uniqName;
                        string howRespond =
                            GetRecordNameFromOID(_Obj, properties[13], out uniqName, out oid);
                        Field field1 = new Field(
                                GetAttributeDisplayName(_Obj, Schema.CitizensRequests_Request.CategoryId,
                                    PropertyTags.CitizensRequests_Request.HowToRespond),
                                FIELD_HOW_TO_RESPOND)
                        {
                            Value = howRespond,
                            valueID = uniqName
                        };
                        oldFields.Add(field1);
                    }
                    if (oldFields.Count > 0)
                    {
                        Exps.ExtendedDocument.Fields = oldFields.ToArray();
                    }
                }
            }


			
			// Without a citizen author, the writer is the sending organization, with the
			// responsible person's name, department and position as its official person.
			if(result.Document.Writer==null)
			{
				Writer writer = new Writer();
				TypeOrganization_OPerson org = new TypeOrganization_OPerson();
				org.fullname = result.from_organization;
                org.shortname = result.from_organization;
				org.ogrn = result.from_org_id;
				OfficialPerson off = new OfficialPerson();
				off.Name = new Name(_Obj, responsibleID);
				Official of = new Official();
				of.department = off.Name.UserDepartmentName;
				of.post = off.Name.UserPosition;
				off.Official = new Official[] { of };
				org.OfficialPerson = new OfficialPerson[] { off };
				writer.Organization = org;
				result.Document.Writer = writer;
			}

            // The author repeats the sending organization and the outgoing registration number and
            // date. Signature records that lack an author or a date are skipped, and the rest
            // become signers with department and position.
            Author author = new Author();
            document.Author = new Author[] { author };
            author.Organization = new TypeOrganization_OPerson_Sign();//на самом деле не подписанты, просто данные по той же форме
            author.Organization.fullname = result.from_organization;
            author.Organization.shortname = result.from_organization;
            author.Organization.ogrn = result.from_org_id;
            author.OutNumber = new AuthorOutNumber();
            author.OutNumber.RegNumber = new RegNumber();
            author.OutNumber.RegNumber.regdate = regDate;
            author.OutNumber.RegNumber.Value = regNumber;

            OID[] sign = null;
            if (properties[8].PropertyTag.IsEquals(DocumentWithSignature.Attributes.DocumentSignatures.Tag))
            {
                sign = properties[8].Value.GetMVoidVal();
                ObjectProperty[][] p = _Obj.GetProperties(sign, new[] { 
					DocumentSignature.Schema.Signature.Attributes.SignatureAuthor.Tag,
					DocumentSignature.Schema.Signature.Attributes.SignatureDate.Tag,
					});
                List<OfficialPerson_Sign> signs = new List<OfficialPerson_Sign>();
                for (int i = 0; i < sign.Length; i++)
                {
                    DateTime signTime = DateTime.MinValue;
                    OID userID = ApplicationServer.Converters.OID.Unspecified;
                    if (p[i] != null && p[i][0].PropertyTag.IsEquals(DocumentSignature.Schema.Signature.Attributes.SignatureAuthor.Tag))
                    {
                        userID = p[i][0].Value.GetoidVal();
                    }
                    else
                    {
                        continue;
                    }
                    if (p[i][1].PropertyTag.IsEquals(DocumentSignature.Schema.Signature.Attributes.SignatureDate.Tag))
                    {
                        signTime = DateTime.FromFileTime(p[i][1].Value.GettVal()).ToLocalTime();
                    }
                    else
                    {
                        continue;
                    }
                    OfficialPerson_Sign person = new OfficialPerson_Sign();
                    person.Name = new Name(_Obj, userID);
                    Official of = new Official();
                    of.department = person.Name.UserDepartmentName;
                    of.post = person.Name.UserPosition;
                    person.Official = new Official[] { of };
                    signs.Add(person);
                }
                if (signs.Count > 0)
                {
                    author.Organization.OfficialPerson = signs.ToArray();
                }
            }

            // These values are null and false except inside the low-memory export, where files are
            // added without bodies.
            document.TempFolder = _TempFolder;
            document.AddFilesWithoutBody = _OptimizeMemoryUsageForFiles;

            // Explicit signature records take priority. Otherwise files are chosen by the signing
            // users, and DigitalSignForFilesNotRequired allows unsigned files in both cases.
            if (DigitalSignatureRecords != null && DigitalSignatureRecords.Length > 0)
            {
                document.AddFilesBySignatureRecords(_Obj, documentOID, DigitalSignatureRecords, result.Expansion, DigitalSignForFilesNotRequired);
            }
            else
            {
                document.AddFilesByUserSignature(_Obj, documentOID, DigitalSignatureAuthorUsers, result.Expansion, DigitalSignForFilesNotRequired);
            }
            
            // An ExtendedDocument without Fields is dropped, and a StaticExpansion is added when
            // none was set.
            if (result.Expansion != null && result.Expansion.ExtendedDocument != null)
            {
                if (result.Expansion.ExtendedDocument.Fields == null || result.Expansion.ExtendedDocument.Fields.Length == 0)
                {
                    result.Expansion.ExtendedDocument = null;
                }
                if (result.Expansion.StaticExpansion == null)
                {
                    result.Expansion.StaticExpansion = new StaticExpansionSign();
                }
            }

            // Replaces any TaskList built earlier, including the execution task, with tasks
            // derived from the document's route points.
            if (EnableTaskTransfer)
            {
                TasksFromPoints ftask = new TasksFromPoints(_Obj);
                result.TaskList = ftask.AddTasksFromPoints(documentOID, result, author.Organization);
            }

            if (OBTELIXStandartApplier != null)
            {
                OBTELIXStandartApplier.ApplyStandart(result);
            }

            // UTF8Encoding(true) writes a byte-order mark. Disposing the writer closes
            // destinationStream, so the caller cannot write to it afterwards.
            using (StreamWriter sw = new StreamWriter(destinationStream, new UTF8Encoding(true)))
            {
                result.Serialize(sw);
            }
			return result;
		}

        /// <summary>
        /// Returns the attribute's display name for the category. If the categories manager returns
        /// no description, it falls back to the tag's string form.
        /// </summary>
        public static string GetAttributeDisplayName(IObjectDataManager obj, OID categoryID,
            TPropertyTag propertyTag)
        {
            string defaultDisplayName = propertyTag.ToStringRepresentation();
            AttributeDescription[][] descriptions = obj.CategoriesManager
                                                .GetAttributeDescriptionFromPropertyIds(
                                                new[] { categoryID }, new[] { new [] { propertyTag.Id } }, 
                                                (AttributeDescription.Fields)1535);

            if (descriptions == null || descriptions.Length == 0 || descriptions[0] == null || descriptions[0].Length == 0)
            {
                return defaultDisplayName;
            }
            var description = descriptions[0][0];
            if (description != null)
            {
                return description.DisplayName;
            }
            return defaultDisplayName;            
        }

        /// <summary>
        /// Accepts only a single-valued container tag, otherwise it throws ApplicationException. It
        /// returns the display name of the referenced record.
        /// </summary>
        public static string GetRecordNameFromOID(IObjectDataManager obj, ObjectProperty prop)
        {
            if (!prop.PropertyTag.IsContainerTag() || prop.PropertyTag.IsMultiValue())
            {
                throw new ApplicationException(string.Format("{0} incorrect property type", prop.PropertyTag.ToStringRepresentation()));
            }
            OID recordID = prop.Value.GetoidVal();
            return obj.GetObjectDisplayName(recordID);
        }

        /// <summary>
        /// Reads the record's display name and unique name in one call. A null result throws
        /// ObjectNotExist. Either value comes back null when that property is absent.
        /// </summary>
        public static string GetRecordNameFromOID(IObjectDataManager obj, OID recordID, out string uniqName)
        {
            uniqName = null;
            string displayName = null;

            ObjectProperty[] properties = obj.GetProperties(recordID, new[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName });
            if (properties == null)
            {
                throw new ObjectNotExist();
            }
            if (properties[0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
            {
                displayName = properties[0].Value.GetstrVal();
            }
            if (properties[1].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
            {
                uniqName = properties[1].Value.GetwstrVal();
            }
            return displayName;
        }

        /// <summary>
        /// Validates the tag like the single-argument overload, returns the referenced record id
        /// through recordID, and delegates to the OID overload for the names.
        /// </summary>
        public static string GetRecordNameFromOID(IObjectDataManager obj, ObjectProperty prop, out string uniqName, out OID recordID)
        {
            if (!prop.PropertyTag.IsContainerTag() || prop.PropertyTag.IsMultiValue())
            {
                throw new ApplicationException(string.Format("{0} incorrect property type", prop.PropertyTag.ToStringRepresentation()));
            }
            recordID = prop.Value.GetoidVal();
            return GetRecordNameFromOID(obj, recordID, out uniqName);
        }
    }
}
