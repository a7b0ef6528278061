/*
 * Serves the dialogs and JSON endpoints for documents exchanged through the "Vchasno" external
 * module: outgoing-document lists, rejection, approval with signature and stamp, and single-party
 * or multiside sending. Most actions turn string IDs into OIDs with ToOID. They then fetch
 * IDocumentManager or IDocumentSendManager from the session's ExternalModuleManager under the
 * module name "Vchasno" and the interface's full type name, and call one method inside a using
 * block. They return JsonResult on success or JsonError with the exception message on failure.
 * Dialog actions put the session and web client settings into ViewBag and build their models from
 * ObjectDataManager lookups. The JSON fields returned by GetDocumentSendPrerequisites
 * (attachmentsIDs, attachmentsNames, documentCategoryID) carry the same names as the parameters of
 * CreateDialogSendDocument and CreateDialogMultisideSendDocument, whose dialogs feed SendDocument
 * and SendMultilateralDocument.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside;

using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using JalmeZo.Web.Vchasno.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using BusinessLogicDictionary = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary;
using ObjectWithAttachedFile = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAttachedFile;
using ObjectWithDigitalSignatures = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace JalmeZo.Web.Vchasno.Controllers
{
	/// <summary>
	/// No state is kept between actions; every action that needs the external module resolves the
	/// interface again for its own request and disposes it when its using block ends.
	/// </summary>
	public class VchasnoController : ApplicationController
	{
		/// <summary>
		/// Builds the container settings from the posted partial model first and only then loads
		/// the session's saved column settings onto them, so the loaded columns apply to the
		/// container described by the model.
		/// </summary>
		public ActionResult DocumentOutgoingControl(JalmeZo.Web.Models.PartialContainerModel partialContainerModel)
		{
			this._InitializeViewBag();
            var partialContainerSettings = ObjectContainerSettings.FromPartialContainerModel(this.SessionJalmeZo, partialContainerModel);
            partialContainerSettings.LoadColumnSettings(this.SessionJalmeZo);

            return PartialView("~/Views/_VchasnoDocumentOutgoingControl.cshtml", partialContainerSettings);
		}

        /// <summary>
        /// Asks the module to refresh the document's status and reports "changed" when
        /// UpdateStatusDocuments returns true, otherwise "notChanged"; exceptions raised inside the
        /// try become JsonError with the exception message.
        /// </summary>
        public ActionResult RefreshDocumentStatus(string documentId)
        {
            var id = documentId.ToOID();

            try
            {
                // The full type name is the key the external module manager uses to pick the
                // interface, so it must match the interface the cast below expects.
                var ifaceID = typeof(IDocumentManager).FullName;

                var result = false;

                // получить интерфейс
                using (var manager = (IDocumentManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Vchasno", ifaceID))
                {
                    // The boolean result is kept outside the using block so the interface is
                    // disposed before the response is built.
                    result = manager.UpdateStatusDocuments(id);
                }

                if (result)
                    return JsonResult("changed");

                return JsonResult("notChanged");
            }
            catch (Exception e)
            {
                return JsonError(false, e.Message, e);
            }
        }

        /// <summary>
        /// Renders the dialog in which the user types the rejection reason; the rejection itself
        /// happens in RejectDocument or RejectFromRecord.
        /// </summary>
        public ActionResult CreateDialogReject(string documentOID)
        {
            ViewBag.JalmeZoSession = SessionJalmeZo;
            ViewBag.WebClientSettings = WebClientSettings;

            return PartialView("~/Views/Dialog/_VchasnoInputRejectText.cshtml");
        }

        /// <summary>
        /// Rejects the whole document through the module, with the comment flattened to a single
        /// line.
        /// </summary>
        public ActionResult RejectDocument(string documentID, string rejectionCommentText)
        {
            // An empty or null comment is refused before any module call, so nothing is sent
            // without a reason.
            if (string.IsNullOrEmpty(rejectionCommentText))
                return JsonError(false, Resource.CommentIsRequiredErrorText);

            // Replacing Environment.NewLine first turns a CRLF pair into one space rather than
            // two; any remaining lone CR or LF then becomes a space each. For example, on Windows
            // "line1\r\nline2\nline3" becomes "line1 line2 line3".
            rejectionCommentText = rejectionCommentText.Replace(Environment.NewLine, " ").Replace('\r', ' ').Replace('\n', ' ');

            var oid = documentID.ToOID();

            try
            {
                using (var manager = (IDocumentManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentManager).FullName))
                {
                    manager.Reject(oid, rejectionCommentText);
                }

                return JsonResult(true);
            }
            catch (Exception e)
            {
                return JsonError(false, e.Message, e);
            }
        }

        /// <summary>
        /// Lists the digital signatures attached to the file that the document's File attribute
        /// points to, labelled for the selection dialog; when the document has no such file, or the
        /// file has no signatures, the dialog gets an empty array.
        /// </summary>
        public ActionResult CreateDialogSelectionDigitalSignatureAndStamp(string documentID)
        {
            ViewBag.JalmeZoSession = SessionJalmeZo;
            ViewBag.WebClientSettings = WebClientSettings;

            var docID = documentID.ToOID();

            var list = new List<FileDigitalSignatureModel>();

            // GetProperties returns one entry per requested tag, and the tag check below tells a
            // real value apart from an entry carrying another tag, which the code treats as the
            // attribute being absent.
            var attributes = SessionJalmeZo.ObjectDataManager.GetProperties(docID, new TPropertyTag[] { BaseDocumentIncoming.Attributes.File.Tag });
            if (attributes != null && attributes.Length > 0 && attributes[0].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.File.Tag))
            {
                var fileID = attributes[0].Value.GetoidVal();

                // Signatures are the children of the file under its DigitalSignatures attribute;
                // no restriction is applied, so all of them are read.
                var signatures = SessionJalmeZo.ObjectDataManager.GetChildren(new[] { fileID }, new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, default(TableRestriction));
                if (signatures != null && signatures.Length > 0)
                {
                    // Each signature costs one extra property request; a signature whose request
                    // does not return exactly two entries is left out of the list entirely.
                    for (var i = 0; i < signatures.Length; i++)
                    {
                        var properties = SessionJalmeZo.ObjectDataManager.GetProperties(signatures[i], new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.ThirdPartySigner.Tag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.Tag });
                        if (properties != null && properties.Length == 2)
                        {
                            // The label is the third-party signer's name when that attribute is
                            // set, otherwise the author's display name, otherwise the signature's
                            // own OID string; the author is only checked when the third-party
                            // signer is absent.
                            if (properties[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.ThirdPartySigner.Tag))
                            {
                                var fileDigitalSignatureModel = new FileDigitalSignatureModel(signatures[i].ToStringRepresentation(), properties[0].Value.GetstrVal());
                                list.Add(fileDigitalSignatureModel);
                            }
                            else if (properties[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.Tag))
                            {
                                var authorID = properties[1].Value.GetoidVal();
                                var fileDigitalSignatureModel = new FileDigitalSignatureModel(signatures[i].ToStringRepresentation(), SessionJalmeZo.GetObjectDisplayName(authorID));
                                list.Add(fileDigitalSignatureModel);
                            }
                            else
                            {
                                var fileDigitalSignatureModel = new FileDigitalSignatureModel(signatures[i].ToStringRepresentation(), signatures[i].ToStringRepresentation());
                                list.Add(fileDigitalSignatureModel);
                            }
                        }
                    }
                }
            }

            // The same dialog view serves both this action and the send variant, so both pass an
            // array of FileDigitalSignatureModel.
            return PartialView("~/Views/Dialog/_SelectionDigitalSignatureAndStamp.cshtml", list.ToArray());
        }

        /// <summary>
        /// Same list as the document variant, but for a file given directly and leaving out
        /// signatures the caller has already used.
        /// </summary>
        public ActionResult CreateDialogSelectionDigitalSignatureAndStampForSend(string fileID, string usedSignatureIDs)
        {
            ViewBag.JalmeZoSession = SessionJalmeZo;
            ViewBag.WebClientSettings = WebClientSettings;

            var id = fileID.ToOID();

            var usedSignatures = new List<OID>();

            // usedSignatureIDs is a comma-separated list of OID strings; for example "id1,id2"
            // excludes those two signatures, and a null or empty string excludes nothing.
            if (!string.IsNullOrEmpty(usedSignatureIDs))
            {
                var arr = usedSignatureIDs.Split(new [] {','});

                for (var i = 0; i < arr.Length; i++)
                {
                    usedSignatures.Add(arr[i].ToOID());
                }
            }

            var list = new List<FileDigitalSignatureModel>();

            var signatures = SessionJalmeZo.ObjectDataManager.GetChildren(new[] { id }, new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, default(TableRestriction));
            if (signatures != null && signatures.Length > 0)
            {
                for (var i = 0; i < signatures.Length; i++)
                {
                    // Matching relies on OID equality through List.Contains, so an excluded ID
                    // must convert to the same OID the children query returns.
                    if (usedSignatures.Contains(signatures[i]))
                        continue;

                    // Labels are chosen by the same rule as in
                    // CreateDialogSelectionDigitalSignatureAndStamp: third-party signer, then
                    // author display name, then the OID string.
                    var properties = SessionJalmeZo.ObjectDataManager.GetProperties(signatures[i], new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.ThirdPartySigner.Tag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.Tag });
                    if (properties != null && properties.Length == 2)
                    {
                        if (properties[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.ThirdPartySigner.Tag))
                        {
                            var fileDigitalSignatureModel = new FileDigitalSignatureModel(signatures[i].ToStringRepresentation(), properties[0].Value.GetstrVal());
                            list.Add(fileDigitalSignatureModel);
                        }
                        else if (properties[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignatureAuthor.Tag))
                        {
                            var authorID = properties[1].Value.GetoidVal();
                            var fileDigitalSignatureModel = new FileDigitalSignatureModel(signatures[i].ToStringRepresentation(), SessionJalmeZo.GetObjectDisplayName(authorID));
                            list.Add(fileDigitalSignatureModel);
                        }
                        else
                        {
                            var fileDigitalSignatureModel = new FileDigitalSignatureModel(signatures[i].ToStringRepresentation(), signatures[i].ToStringRepresentation());
                            list.Add(fileDigitalSignatureModel);
                        }
                    }
                }
            }

            return PartialView("~/Views/Dialog/_SelectionDigitalSignatureAndStamp.cshtml", list.ToArray());
        }

        /// <summary>
        /// Adds the chosen employee signature, and optionally a stamp, to the document through the
        /// module.
        /// </summary>
        public ActionResult ApproveDocument(string documentId, string signID, string stampID)
        {
            // A signature is required and is checked before any conversion or module call; the
            // stamp is optional.
            if (string.IsNullOrEmpty(signID))
                return JsonError(false, Resource.NotSelectedEmployeeSignatureText);

            var id = documentId.ToOID();
            var signatureID = signID.ToOID();

            // OID.Unspecified stands for "no stamp" when stampID is empty, and is passed to
            // AddSignatures as is.
            var stampIDOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            if (!string.IsNullOrEmpty(stampID))
                stampIDOID = stampID.ToOID();

            try
            {
                using (var manager = (IDocumentManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentManager).FullName))
                {
                    manager.AddSignatures(id, signatureID, stampIDOID);
                }

                return JsonResult(true);
            }
            catch (Exception e)
            {
                return JsonError(false, e.Message, e);
            }
        }

        /// <summary>
        /// Checks everything a document needs before sending and, if all passes, returns the
        /// sendable attachments, the document category and whether the document is multiside; the
        /// first failed check throws a JalmeZoException whose message reaches the client through
        /// JsonError.
        /// </summary>
        public ActionResult GetDocumentSendPrerequisites(string documentId)
        {
            var documentID = documentId.ToOID();

            try
            {
                // - вложения
                // - реквизиты
                using (var manager = (IDocumentManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentManager).FullName))
                {
                    // Runs before any document data is read, so a failure reported by the module
                    // as an exception ends the request before attachments are examined.
                    manager.CheckCurrentUserForSettingsInDepartment();
                }

                var attachments = SessionJalmeZo.ObjectDataManager.GetChildren(documentID, ObjectWithAttachedFile.Attributes.AttachedFiles.Tag);
                // A document without attachments cannot be sent, so a null or empty child list
                // stops here.
                if(attachments == null || attachments.Length == 0)
                    throw new JalmeZoException(Resource.DocNotContainAttachmentsError);

                var attachmentsSizes = SessionJalmeZo.ObjectDataManager.GetProperties(attachments, new TPropertyTag[] { PropertyTags.ObjectSize });

                var res = new List<OID>();

                // ограничение на размер встложения
				var maxSizeSigned = 5 * 1024 * 1024;

                // Sizes are matched to attachments by index, so they are used only when there is
                // one size entry per attachment; otherwise nothing is kept, and the request fails
                // with the too-large error even for small files.
                if (attachmentsSizes != null && attachmentsSizes.Length == attachments.Length)
                {
                    for (var i = 0; i < attachments.Length; i++)
                    {
                        // An attachment whose size cannot be read is skipped rather than assumed
                        // small.
                        if (attachmentsSizes[i] == null || attachmentsSizes[i].Length == 0 || !attachmentsSizes[i][0].PropertyTag.IsEquals(PropertyTags.ObjectSize))
                            continue;

                        var size = attachmentsSizes[i][0].Value.GetliVal();
                        if (size > maxSizeSigned)
                            continue;

                        // res keeps only the attachments within the limit, in their original
                        // order; it drives the name lookup and the returned IDs.
                        res.Add(attachments[i]);
                    }
                }

                // This message covers every case where no attachment qualifies, including
                // attachments with missing sizes.
                if (res.Count == 0)
                    throw new JalmeZoException(Resource.AreTooLargeSizeError);

                var propsDoc = SessionJalmeZo.ObjectDataManager.GetProperties(documentID, new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT, DocumentOutgoing.Attributes.CategoryDocument.Tag });
                // Both the correspondent and the category entries must come back; whether each one
                // is actually set is decided later by its tag.
                if(propsDoc == null || propsDoc.Length != 2)
                    throw new JalmeZoException(Resource.FailedGetPropsDocError);

                var hasFakeSender = false;
                
                var categoryDocumentID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                // The category is optional; when absent, Unspecified is still serialized into
                // documentCategoryID through ToStringRepresentation.
                if (propsDoc[1].PropertyTag.IsEquals(DocumentOutgoing.Attributes.CategoryDocument.Tag))
                    categoryDocumentID = propsDoc[1].Value.GetoidVal();

                // The presence of Records children decides the branch: with records the document
                // is multiside and the single correspondent is not checked at all.
                var recordsIDs = SessionJalmeZo.ObjectDataManager.GetChildren(documentID, Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.Document.Attributes.Records.Tag);
                if (recordsIDs != null && recordsIDs.Length > 0)
                {
                    // A multiside document needs at least two records, so exactly one record is
                    // refused, while two or more set isMultiside.
                    if (recordsIDs.Length == 1)
                        throw new JalmeZoException(Resource.SpecifyMoreCorrespondentText);

                    hasFakeSender = true;
                }
                else
                {
                    // Without records the document goes to one correspondent, which must be set on
                    // the document.
                    if (!propsDoc[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT))
                        throw new JalmeZoException(Resource.CorrespondentNotSelectedError);

                    var korrespondentID = propsDoc[0].Value.GetoidVal();

                    var kontragentProps = SessionJalmeZo.ObjectDataManager.GetProperties(korrespondentID, new TPropertyTag[]
                                                                                                              {
                                                                                                                  Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE,
                                                                                                                  Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Kontragent.Attributes.MailboxForVchasno.Tag,
                                                                                                                  Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.PR_EMAIL_ADDRESS
                                                                                                              });

                    // The correspondent must return all three requested entries: personal ID code,
                    // Vchasno mailbox and email address.
                    if (kontragentProps == null || kontragentProps.Length != 3)
                        throw new JalmeZoException(string.Format(Resource.FailedGetPropsCorrError, SessionJalmeZo.GetObjectDisplayName(korrespondentID)));

                    // The personal ID code is mandatory for the correspondent.
                    if (!kontragentProps[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE))
                        throw new JalmeZoException(Resource.NotFilledCodeInCorrError);

                    // The error is raised only when both the mailbox and the email address are
                    // missing; either one alone is enough to pass.
                    if (!kontragentProps[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Kontragent.Attributes.MailboxForVchasno.Tag) && !kontragentProps[2].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.PR_EMAIL_ADDRESS))
                        throw new JalmeZoException(Resource.MailboxNotFilledError);
                }
                
                var filesIDs = new List<string>();
                var filesNames = new List<string>();

                // Names are fetched only for the attachments that passed the size filter, and
                // propsAttachments is read by the same index as res.
                var propsAttachments = SessionJalmeZo.ObjectDataManager.GetProperties(res.ToArray(), new TPropertyTag[] { Attachment.PR_ATTACH_FILENAME, Attachment.PR_ATTACH_LONG_FILENAME });
                for (var i = 0; i < res.Count; i++)
                {
                    filesIDs.Add(res[i].ToStringRepresentation());

                    // The OID string is the fallback name, used when neither file name attribute
                    // is set.
                    var fileName = res[i].ToStringRepresentation();
                    var props = propsAttachments[i];

                    if (props != null)
                    {
                        // The short file name wins; the long file name is used only when the short
                        // one is absent.
                        if (props[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_FILENAME))
                            fileName = props[0].Value.GetstrVal();
                        else if (props[1].PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME))
                            fileName = props[1].Value.GetstrVal();
                    }

                    filesNames.Add(fileName);
                }

                // attachmentsIDs and attachmentsNames have the same length and order, one pair per
                // attachment that passed the size filter.
                return JsonResult(new
                                      {
                                          isMultiside = hasFakeSender,
                                          documentCategoryID = categoryDocumentID.ToStringRepresentation(),
                                          attachmentsIDs = filesIDs.ToArray(),
                                          attachmentsNames = filesNames.ToArray()
                                      });
            }
            catch (Exception e)
            {
                return JsonError(false, e.Message, e);
            }
        }

        #region Multiside Document Record Outgoing

        /// <summary>
        /// Renders the multiside correspondent records through the task-panel container view,
        /// replacing any column settings from the model with the fixed set below and enabling row
        /// checkboxes.
        /// </summary>
        public ActionResult MultisideRecordsForm(PartialContainerModel partialContainerModel)
        {
            _InitializeViewBag();
		    var partialContainerSettings = ObjectContainerSettings.FromPartialContainerModel(this.SessionJalmeZo, partialContainerModel);
            partialContainerSettings.ColumnSettings = _LoadMultisideRecordsFormSettings();
            partialContainerSettings.ShowCheckbox = true;

            return PartialView("~/Views/TasksPanel/_TasksPanelContainerControl.cshtml", partialContainerSettings);
        }

        /// <summary>
        /// Builds one column group for the records table whose titles come from the
        /// CorrespondentRecord category's attribute display names: category icon (width 24),
        /// correspondent (300), parallel flag (180) and order (210).
        /// </summary>
        private ObjectContainerColumnSettings[] _LoadMultisideRecordsFormSettings()
        {
            // получим категорию записи
            var category = SessionJalmeZo.CategoriesManager.GetCategories(new []{ CorrespondentRecord.Category.ID })[0];
            // Only a null first entry of the GetCategories result reaches this exception, whose
            // message names the category by a fixed string.
            if(category == null)
                throw new InvalidOperationException(string.Format("Categories not found: '{0}'", "JalmeZo.Vchasno.Multiside.Record"));

            return new[]
                       {
                           new ObjectContainerColumnSettings {
                                                                 // The group itself has no caption; only its columns
                                                                 // carry titles.
                                                                 DisplayName = string.Empty,
                                                                 Columns = new[]
                                                                               {
                                                                                   new ColumnSettings {Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(), Width = "24"},
                                                                                   new ColumnSettings {Tag = CorrespondentRecord.Attributes.Correspondent.Tag.ToStringRepresentation(), Width = "300", Title = category[CorrespondentRecord.Attributes.Correspondent.Tag].DisplayName},
                                                                                   new ColumnSettings {Tag = CorrespondentRecord.Attributes.IsParallel.Tag.ToStringRepresentation(), Width = "180", Title = category[CorrespondentRecord.Attributes.IsParallel.Tag].DisplayName},
                                                                                   new ColumnSettings {Tag = CorrespondentRecord.Attributes.Order.Tag.ToStringRepresentation(), Width = "210", Title = category[CorrespondentRecord.Attributes.Order.Tag].DisplayName},
                                                                               },
                                                                 ShowCheckbox = true
                                                             }
                       };
        }

        /// <summary>
        /// Prepares the multiside send dialog: the attachment IDs and names come from the client as
        /// given, and the selectable categories are the Documents children of the Vchasno category
        /// dictionary.
        /// </summary>
        public ActionResult CreateDialogMultisideSendDocument(string[] attachmentsIDs, string[] attachmentsNames, string documentCategoryID)
        {
            ViewBag.JalmeZoSession = SessionJalmeZo;
            ViewBag.WebClientSettings = WebClientSettings;

            var resultCategoriesIDs = new List<string>();
            var resultCategoriesNames = new List<string>();

            var childs = SessionJalmeZo.ObjectDataManager.GetChildren(Dictionaries.CategoryVchasnoDictionaryOID, BusinessLogicDictionary.Attributes.Documents.Tag);
            if (childs != null && childs.Length > 0)
            {
                // Display names are fetched in one call and matched to the children by index, so
                // both lists stay aligned.
                var childsNames = SessionJalmeZo.ObjectDataManager.GetObjectDisplayNames(childs);

                for (var i = 0; i < childs.Length; i++)
                {
                    resultCategoriesIDs.Add(childs[i].ToStringRepresentation());
                    resultCategoriesNames.Add(childsNames[i]);
                }
            }

            // The document's current category is passed along unchanged next to the list of
            // choices, as a string that may be the serialized Unspecified value.
            var model = new SendDocumentModel(attachmentsIDs, attachmentsNames, resultCategoriesIDs.ToArray(), resultCategoriesNames.ToArray(), documentCategoryID);


            return PartialView("~/Views/Dialog/_SendMultisideDocument.cshtml", model);
        }

        /// <summary>
        /// Same model as the multiside dialog, built from the same category dictionary, but
        /// rendered with the single-party send view.
        /// </summary>
        public ActionResult CreateDialogSendDocument(string[] attachmentsIDs, string[] attachmentsNames, string documentCategoryID)
        {
            ViewBag.JalmeZoSession = SessionJalmeZo;
            ViewBag.WebClientSettings = WebClientSettings;

            var resultCategoriesIDs = new List<string>();
            var resultCategoriesNames = new List<string>();

            var childs = SessionJalmeZo.ObjectDataManager.GetChildren(Dictionaries.CategoryVchasnoDictionaryOID, BusinessLogicDictionary.Attributes.Documents.Tag);
            if (childs != null && childs.Length > 0)
            {
                var childsNames = SessionJalmeZo.ObjectDataManager.GetObjectDisplayNames(childs);

                for (var i = 0; i < childs.Length; i++)
                {
                    resultCategoriesIDs.Add(childs[i].ToStringRepresentation());
                    resultCategoriesNames.Add(childsNames[i]);
                }
            }

            var model = new SendDocumentModel(attachmentsIDs, attachmentsNames, resultCategoriesIDs.ToArray(), resultCategoriesNames.ToArray(), documentCategoryID);


            return PartialView("~/Views/Dialog/_SendVchasnoDocument.cshtml", model);
        }

        /// <summary>
        /// Sends the chosen file of a multiside document through IDocumentSendManager; an empty
        /// categoryID is sent as OID.Unspecified.
        /// </summary>
        public ActionResult SendMultilateralDocument(string documentId, string fileID, string categoryID)
        {
            var docID = documentId.ToOID();
            var fileIdOID = fileID.ToOID();

            var categoryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            if (!string.IsNullOrEmpty(categoryID))
                categoryOID = categoryID.ToOID();

            try
            {
                using (var manager = (IDocumentSendManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentSendManager).FullName))
                {
                    manager.SendMultilateralDocument(docID, fileIdOID, categoryOID);
                }

                return JsonResult(true);
            }
            catch (Exception e)
            {
                return JsonError(false, e.Message, e);
            }
        }

        /// <summary>
        /// Sends the chosen file to the correspondent through IDocumentSendManager, passing the
        /// signature and stamp pairs chosen by the user unless the document is to be signed first.
        /// </summary>
        public ActionResult SendDocument(string documentId, string fileID, string categoryID, bool firstSign, bool signatureOfOneParty, string[] signaturesAndStamps)
        {
            var docID = documentId.ToOID();
            var fileIdOID = fileID.ToOID();

            var categoryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            if (!string.IsNullOrEmpty(categoryID))
                categoryOID = categoryID.ToOID();

            // Stays null when firstSign is true or no pairs were given, and the send manager
            // receives null in that case.
            var signatures = (SignatureInfo[])null;

            if (!firstSign && signaturesAndStamps != null && signaturesAndStamps.Length > 0)
            {
                var list = new List<SignatureInfo>();

                for (var i = 0; i < signaturesAndStamps.Length; i++)
                {
                    // Each entry is "signID" or "signID,stampID"; for example "s1,st1" becomes
                    // SignatureInfo(s1, st1) and "s2" becomes SignatureInfo(s2, Unspecified).
                    var arr = signaturesAndStamps[i].Split(new[] {','});

                    var signID = arr[0].ToOID();
                    var stampID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                    // The stamp is taken only when the entry splits into exactly two parts; an
                    // entry such as "a,b,c" keeps only the signature and gets no stamp.
                    if(arr.Length == 2)
                        stampID = arr[1].ToOID();

                    var signature = new SignatureInfo(signID, stampID);
                    list.Add(signature);
                }

                signatures = list.ToArray();
            }

            try
            {
                using (var manager = (IDocumentSendManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentSendManager).FullName))
                {
                    manager.Send(docID, fileIdOID, signatures, signatureOfOneParty, categoryOID);
                }

                return JsonResult(true);
            }
            catch (Exception e)
            {
                return JsonError(false, e.Message, e);
            }
        }

        /// <summary>
        /// Adds a signature and optional stamp for a multiside record rather than the whole
        /// document; unlike ApproveDocument, an empty signID is not refused here and goes straight
        /// to ToOID.
        /// </summary>
        public ActionResult AddSignaturesFromRecord(string recordId, string signID, string stampID)
        {
            var recordID = recordId.ToOID();
            var signatureID = signID.ToOID();

            var stampIDOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            if (!string.IsNullOrEmpty(stampID))
                stampIDOID = stampID.ToOID();

            try
            {
                using (var manager = (IDocumentManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentManager).FullName))
                {
                    manager.AddSignaturesFromRecord(recordID, signatureID, stampIDOID);
                }

                return JsonResult(true);
            }
            catch (Exception e)
            {
                return JsonError(false, e.Message, e);
            }
        }

        /// <summary>
        /// Rejects a single multiside record, refusing an empty comment and flattening line breaks
        /// to spaces the same way as RejectDocument.
        /// </summary>
        public ActionResult RejectFromRecord(string recordID, string rejectionCommentText)
        {
            if (string.IsNullOrEmpty(rejectionCommentText))
                return JsonError(false, Resource.CommentIsRequiredErrorText);

            rejectionCommentText = rejectionCommentText.Replace(Environment.NewLine, " ").Replace('\r', ' ').Replace('\n', ' ');

            var oid = recordID.ToOID();

            try
            {
                using (var manager = (IDocumentManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentManager).FullName))
                {
                    manager.RejectFromRecord(oid, rejectionCommentText);
                }

                return JsonResult(true);
            }
            catch (Exception e)
            {
                return JsonError(false, e.Message, e);
            }
        }

        /// <summary>
        /// Adds a signature and optional stamp through the document-level AddSignaturesFromDocument
        /// call; the stamp becomes OID.Unspecified when stampID is empty.
        /// </summary>
        public ActionResult AddSignaturesFromDocument(string documentId, string signID, string stampID)
        {
            var docID = documentId.ToOID();
            var signatureID = signID.ToOID();

            var stampIDOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            if (!string.IsNullOrEmpty(stampID))
                stampIDOID = stampID.ToOID();

            try
            {
                using (var manager = (IDocumentManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Vchasno", typeof(IDocumentManager).FullName))
                {
                    manager.AddSignaturesFromDocument(docID, signatureID, stampIDOID);
                }

                return JsonResult(true);
            }
            catch (Exception e)
            {
                return JsonError(false, e.Message, e);
            }
        }

        #endregion
    }
}
