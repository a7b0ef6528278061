/*
 * Serves the web endpoints for an object's attached files: the attachment grid, upload and
 * replace, listing, showing, zip download, removal, choosing a main file, inserting a template and
 * converting Word files to PDF. Every action works through the inherited SessionJalmeZo and opens
 * objects by OID inside using blocks, and the actions that change data answer with JSON through
 * JsonResult or JsonError. Upload and UploadHidden both go into _UploadAttachments, which resolves
 * the attachment category once and then creates one child object per file through
 * _CreateAttachment. Bulk download takes two requests: PrepareDownload or
 * PrepareDownloadFromDocument stores a string array of OIDs in the HTTP session under a fresh GUID
 * and returns it, and Download later reads that array back and builds a zip. Show and
 * GetAttachmentData either redirect to the ObjectForm Show action for linked objects or stream the
 * binary data.
 */
namespace JalmeZo.Web.Attachment.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;

    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.IO;
    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using AccessControlPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attachments;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.PDFConverter;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
    using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Attachments;
    using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Attachment;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.LimitedSizeAttachedFile;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.Attachment.Helpers;
    using JalmeZo.Web.Attachment.Models.Attachment;
    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Extenders;

    using DS;
    using Dravodor.TemplateLibrary;

    /// <summary>
    /// The class-level Authorize makes every action here require an authenticated request, so
    /// unauthenticated calls are turned away before any action body runs.
    /// </summary>
    [Authorize]
    public class AttachmentController : ApplicationController
    {
        /// <summary>
        /// Builds the grid settings from the posted container model and then swaps in the fixed
        /// attachment columns before rendering the partial view; _InitializeViewBag runs first so
        /// the view finds its ViewBag values already set.
        /// </summary>
        public ActionResult AttachmentContainerControl(PartialContainerModel partialContainerModel)
        {
            _InitializeViewBag();

            var model = ObjectContainerSettings.FromPartialContainerModel(SessionJalmeZo, partialContainerModel);
            // Overwrites whatever column settings FromPartialContainerModel produced, so the
            // attachment grid always shows the columns defined in _LoadAttachmentColumnSettings.
            model.ColumnSettings = _LoadAttachmentColumnSettings();

            return PartialView("~/Views/Attachment/_AttachmentContainerControl.cshtml", model);
        }


        /// <summary>
        /// Returns a single column group whose titles come from the display names of the attachment
        /// category's attributes, so the headers follow the category definition; only the
        /// main-attachment column takes its title from Resource.
        /// </summary>
        private ObjectContainerColumnSettings[] _LoadAttachmentColumnSettings()
        {
            var categories = SessionJalmeZo.CategoriesManager.GetCategories(new[] { Attachment.CategoryOID });
            // Only one OID is requested, so index 0 is the only expected entry; a null there means
            // the attachment category could not be resolved and the columns cannot be titled.
            var category = categories[0];
            if (category == null)
            {
                throw new InvalidOperationException("Categories not found: ");
            }

            return new ObjectContainerColumnSettings[]
            {
                // Первая колонка с описанием категории обязательна для функционирования грида node-webkit, но показывать её не нужно	
                new ObjectContainerColumnSettings()
                {
                    DisplayName = string.Empty,
                    Columns = new[]
                    {
                        new ColumnSettings()
                        {
                            // The category and main-attachment columns get a width of 24, while
                            // the file name column is the widest at 200.
                            Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(),
                            Width = "24",
                        },
                        new ColumnSettings()
                        {
                            Tag = AttachedFileExtender.Attributes.MainAttachment.Tag.ToStringRepresentation(),
                            Width = "24",
                            Title = Resource.MainAttachmentText,
                        },
                        new ColumnSettings()
                        {
                            Tag = Attachment.PR_ATTACH_LONG_FILENAME.ToStringRepresentation(),
                            Width = "200",
                            Title = category[Attachment.PR_ATTACH_LONG_FILENAME].DisplayName,
                        },
                        new ColumnSettings()
                        {
                            Tag = AccessControlPropertyTags.ObjectOwnerOID.ToStringRepresentation(),
                            Width = "150",
                            Title = category[AccessControlPropertyTags.ObjectOwnerOID].DisplayName,
                        },
                        new ColumnSettings()
                        {
                            Tag = PropertyTags.ObjectSize.ToStringRepresentation(),
                            Width = "150",
                            Title = category[PropertyTags.ObjectSize].DisplayName,
                        },
                        new ColumnSettings()
                        {
                            Tag = PropertyTags.ObjectCreationTime.ToStringRepresentation(),
                            Width = "150",
                            Title = category[PropertyTags.ObjectCreationTime].DisplayName,
                        },
                        new ColumnSettings()
                        {
                            Tag = PropertyTags.ObjectModificationTime.ToStringRepresentation(),
                            Width = "150",
                            Title = category[PropertyTags.ObjectModificationTime].DisplayName,
                        },
                    },

                    ShowCheckbox = true
                }
            };
        }

        [HttpPost]
        public ActionResult Upload(AttachmentUploadInfo attachmentUploadInfo)
        {
            // Visible upload: each file must pass the extension and size checks in
            // _UploadAttachments before it is stored.
            return _UploadAttachments(attachmentUploadInfo, false);
        }

        [HttpPost]
        public ActionResult UploadHidden(AttachmentUploadInfo attachmentUploadInfo)
        {
            // Hidden upload skips the extension and size checks and marks each stored attachment
            // with PR_ATTACH_HIDDEN, so List leaves it out.
            return _UploadAttachments(attachmentUploadInfo, true);
        }

        /// <summary>
        /// Overwrites the binary content and the file name of an existing attachment object
        /// identified by ObjectOID; a null Files collection is answered with success and changes
        /// nothing.
        /// </summary>
        public ActionResult Replace(AttachmentUploadInfoReplace attachmentUploadInfo)
        {
            if (attachmentUploadInfo.Files == null)
            {
                return JsonResult(true);
            }

            try
            {
                using (var objectHolder = SessionJalmeZo.OpenObject(attachmentUploadInfo.ObjectOID))
                {
                    foreach (var file in attachmentUploadInfo.Files)
                    {
                        // There are two write paths: a new document is written through the opened
                        // holder's own stream and also gets ObjectSize updated, while an existing
                        // one is written through ObjectDataManager.UpdateBinaryStream and its size
                        // property is left alone.
                        if (attachmentUploadInfo.IsNewDocument)
                        {
                            using (
                                var stream =
                                    StreamAccessOptimizer.WrapStream(objectHolder[Attachment.PR_ATTACH_DATA_BIN].OpenStream(
                                        BinaryStreamAccessMode.ReadAndWrite, true)))
                            {
                                Converters.StreamCopy.Perform(file.InputStream, stream, 524288);
                                var size = stream.Position;
                                // Truncating to the written length drops leftover bytes of longer
                                // previous content; replacing a 10 KB file with a 4 KB one would
                                // otherwise leave the last 6 KB of the old file after the new
                                // data.
                                stream.SetLength(size);

                                var objectSizeHolder = objectHolder[PropertyTags.ObjectSize];
                                if (objectSizeHolder != null)
                                {
                                    objectSizeHolder.LongValue = size + 530;
                                }
                            }
                        }
                        else
                        {
                            using (
                                var stream =
                                    StreamAccessOptimizer.WrapStream(
                                        SessionJalmeZo.ObjectDataManager.UpdateBinaryStream(attachmentUploadInfo.ObjectOID,
                                            Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.ReadAndWrite))
                                )
                            {
                                Converters.StreamCopy.Perform(file.InputStream, stream, 524288);
                                stream.SetLength(stream.Position);
                            }
                        }

                        // The name is saved through a BaseAttachment on the same holder that
                        // received the data, after the data stream has been closed by its using
                        // block.
                        using (IBaseAttachment attachment = new BaseAttachment(objectHolder, false))
                        {
                            attachment.SetFileName(file.FileName);
                            attachment.Save();
                        }

                        // Returning inside the loop means only the first file in Files is written;
                        // any further files are not read.
                        return JsonResult(true);
                    }
                }
            }
            catch (Exception exception)
            {
                return JsonError(exception);
            }
            // Reached only when Files is non-null but empty, so the loop body never ran.
            return JsonResult(true);
        }

        /// <summary>
        /// Validation failures skip the file and are collected as messages, while any exception
        /// stops the remaining files and becomes a JSON error.
        /// </summary>
        private ActionResult _UploadAttachments(AttachmentUploadInfo attachmentUploadInfo, bool isHiddenAttachments)
        {
            var validationMessages = new List<string>();

            try
            {
                // null может возникать при загрузке через html5drop
                // после загрузки контроллер еще раз вызвается с null
                // фактически он загружен. с этим поведением надо что то делать
                if (attachmentUploadInfo.Files == null)
                {
                    return JsonResult(true);
                }

                using (var attachmentHelper = new LimitedSizeAttachedFileHelper(SessionJalmeZo))
                {
                    // This holder supplies CategoryId for the extension check;
                    // _GetAttachmentCategory and _CreateAttachment each open the same object again
                    // on their own.
                    using (var objectHolder = SessionJalmeZo.OpenObject(attachmentUploadInfo.ObjectOID))
                    {
                        // Resolved once before the loop, so every file in one request is created
                        // with the same attachment category.
                        var attachmentCategory = _GetAttachmentCategory(attachmentUploadInfo);

                        foreach (var file in attachmentUploadInfo.Files)
                        {
                            if (!isHiddenAttachments)
                            {
                                // The extension check runs first; a file that fails it is reported
                                // only as an invalid type and never reaches the size check.
                                if (!attachmentHelper.IsValidAttachmnentExtensions(file.FileName, objectHolder.CategoryId))
                                {
                                    validationMessages.Add(attachmentHelper.InvalidFileTypeMessage(file.FileName));
                                    continue;
                                }

                                if (!attachmentHelper.IsValidFileSize(file.ContentLength))
                                {
                                    validationMessages.Add(attachmentHelper.InvalidFileSizeMessage(file.FileName, file.ContentLength));
                                    continue;
                                }
                            }

                            // A new child attachment is created for each file under the attribute
                            // named by Tag, with AttachMethod preset to ByValue.
                            using (var attachment = _CreateAttachment(attachmentUploadInfo, attachmentCategory))
                            {
                                attachment.SetFileName(file.FileName);
                                attachment.WriteStreamToAttachment(file.InputStream);

                                if (isHiddenAttachments)
                                {
                                    // Set before Save so the hidden flag is stored together with
                                    // the file data and name.
                                    attachment.ObjectHolder[Attachment.PR_ATTACH_HIDDEN].BoolValue = true;
                                }

                                attachment.Save();
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                return JsonError(exception);
            }

            // Rejected files do not make the request fail: the answer still carries isSuccess true
            // plus the messages, so two files with one bad extension yield one stored attachment
            // and one message.
            return validationMessages.Count == 0
                       ? JsonResult(true)
                       : Json(new {isSuccess = true, validationMessages = validationMessages.ToArray()}, JsonRequestBehavior.DenyGet);
        }

        /// <summary>
        /// Copies a Word report template into the object as an attachment; the OID parsing and
        /// category lookup happen before the try, so failures there are not turned into a JSON
        /// error.
        /// </summary>
        public ActionResult InsertTemplate(string objectOID, string templateOID)
        {
            var category =
                SessionJalmeZo.ObjectDataCategoriesManager.GetObjectCategory(templateOID.ToOID());

            // Only objects whose category equals the ReportWinWord category are accepted as
            // templates; anything else gets the InsertTemplateError message without touching the
            // object.
            if (!category.IsEquals(ReportWinWord.Category.OID))
            {
                return JsonError(false, Resource.InsertTemplateError);
            }

            var helper = new InsertTemplateHelper(SessionJalmeZo);
            try
            {
                helper.InsertAttachmentFromTemplate(objectOID.ToOID(), templateOID.ToOID());
                return JsonResult(true);
            }
            catch (Exception exception)
            {
                return JsonError(false, exception.Message, exception);
            }
        }

        /// <summary>
        /// Marks at most one attachment as the main one: an empty list is accepted and does
        /// nothing, one OID is passed to the attachments manager, and two or more raise
        /// PrimaryFilesError, which comes back as a JSON error.
        /// </summary>
        public ActionResult SetMainAttachment(string objectOID, string[] objectOIDs)
        {
            try
            {
                var objectOid = objectOID.ToOID();
                var oids = objectOIDs.ToOIDs();
                if (oids.Length > 1)
                {
                    throw new JalmeZoException(Resource.PrimaryFilesError);
                }

                if (oids.Length == 1)
                {
                    // The manager is obtained from the external module registered as "Business
                    // logic" by its interface's full name and is disposed once the call returns.
                    using (IAttachmentsManager attachmentManager =
                        (IAttachmentsManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface(
                            "Business logic", typeof(IAttachmentsManager).FullName))
                    {
                        attachmentManager.SetMainAttachment(objectOid, oids[0]);
                    }
                }
            }
            catch (Exception exception)
            {
                return JsonError(exception);
            }

            return JsonResult(true);
        }

        /// <summary>
        /// Converts each selected Word attachment into a new PDF attachment of the object; files
        /// that are not Word documents are skipped but remembered in errorMessage.
        /// </summary>
        public ActionResult ConvertToPDF(string objectOID, string[] objectOIDs)
        {
            string errorMessage = null;
            int convertedFiles = 0;

            try
            {
                OID objectOid = objectOID.ToOID();
                OID[] wordOIDs = objectOIDs.ToOIDs();

                if (wordOIDs.Length != 0)
                {
                    ObjectProperty[][] attachmentProperties = SessionJalmeZo.ObjectDataManager.GetProperties(wordOIDs,
                        new[] { Attachment.PR_ATTACH_LONG_FILENAME });
                    for (int i = 0; i < wordOIDs.Length; i++)
                    {
                        TPropertyTag nameAttach = attachmentProperties[i][0].PropertyTag;
                        OID oidA = wordOIDs[i];
                        // Only a returned property carrying the requested file name tag is read;
                        // otherwise the OID is skipped without counting as converted or as an
                        // error.
                        if (nameAttach.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME))
                        {
                            string valAttach = attachmentProperties[i][0].Value.GetstrVal(); // берем имя
                            var extension = Path.GetExtension(valAttach).ToLower();
                            // The comparison uses the lower-cased extension, so "Report.DOCX"
                            // qualifies while "notes.txt" sets OnlyWordFilesError and is skipped.
                            if (extension != ".docx" && extension != ".doc")
                            {
                                errorMessage = Resource.OnlyWordFilesError;
                            }
                            else
                            {
                                IPDFConverterManager pdfConverterManager =
                                    (IPDFConverterManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface
                                        ("Business logic", typeof(IPDFConverterManager).FullName);

                                using (var pdfContend = StreamAccessOptimizer.WrapStream(pdfConverterManager.ConvertWordFileToPDF(oidA, valAttach))) // перевод в поток pdf
                                {
                                    // The new attachment keeps the source name with the extension
                                    // swapped, so "Report.docx" becomes "Report.pdf"; it is
                                    // created under objectOid before its data stream is opened by
                                    // its ID.
                                    var pdfAttach = new Attach(Path.ChangeExtension(valAttach, ".pdf"));
                                    pdfAttach.CreateAttach(SessionJalmeZo.Session, objectOid, false);

                                    using (var pdfContendGod = StreamAccessOptimizer.WrapStream(SessionJalmeZo.ObjectDataManager.UpdateBinaryStream(pdfAttach.ID,
                                        Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.ReadAndWrite)))
                                    {
                                        // Rewinding makes the copy start at the first byte
                                        // whatever position the converter left its stream at.
                                        pdfContend.Position = 0;
                                        StreamCopy.Copy(pdfContend, pdfContendGod);
                                    }
                                }

                                ++convertedFiles;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                return JsonError(exception);
            }

            // An error is reported only when nothing was converted and a non-Word file was seen:
            // for [doc, txt] one file is converted and the answer is success, for [txt] alone it
            // is an error, and for an empty selection it is success.
            return (convertedFiles == 0) && (errorMessage != null)
                ? JsonError(new JalmeZoException(errorMessage))
                : JsonResult(true);
        }

        [HttpPost]
        public ActionResult Remove(string containerOID, string[] oids)
        {
            try
            {
                OID[] removeOids = oids.ToOIDs();
                if (removeOids.Length != 0)
                {
                    using (IObjectHolder objectHolder = SessionJalmeZo.OpenObject(containerOID.ToOID()))
                    {
                        objectHolder.RemoveObjects(Message.PR_MESSAGE_ATTACHMENTS, removeOids);
                        objectHolder.SaveChanges();
                    }
                }
            }
            catch (Exception exception)
            {
                return JsonError(exception);
            }

            return JsonResult(true);
        }

        [HttpPost]
        [ActionName("AttachmentList")]
        public ActionResult List(string objectOID)
        {
            var result = new List<AttachmentItemInfo>();

            using (IObjectHolder objectHolder = SessionJalmeZo.OpenObject(objectOID.ToOID()))
            using (IObjectContainer objectContainer = objectHolder[ObjectWithAttachedFile.Attributes.AttachedFiles.Tag].OpenChildrenObjectsContainer())
            {
                // Besides this restriction, each child's PR_ATTACH_HIDDEN flag is checked again
                // below, so a hidden attachment is left out either way.
                objectContainer.Restriction = AttachmentRestrictionHelper.HiddenAttachmentIgnorRestriction;
                foreach (IObjectHolder child in objectContainer.QueryObjects(0, false))
                {
                    var isHiddenProp = child[Attachment.PR_ATTACH_HIDDEN];
                    if (isHiddenProp.Exists && isHiddenProp.BoolValue)
                    {
                        continue;
                    }

                    var method = _GetAttachMethod(child);
                    // OLE objects and embedded messages are flagged as system items; every other
                    // method, None included, is not.
                    var isSystem = (method == AttachMethod.OLE || method == AttachMethod.EmbeddedMessage);

                    var size = child[PropertyTags.ObjectSize].ToString();

                    var attachmentItem = new AttachmentItemInfo
                    {
                        oid = child.Id.ToStringRepresentation(),
                        name = child.DisplayName,
                        size = size,
                    };

                    // system is filled only when true, so regular items keep the default value of
                    // AttachmentItemInfo.system.
                    if (isSystem)
                    {
                        attachmentItem.system = isSystem;
                    }

                    result.Add(attachmentItem);
                }
            }

            // The list's view reads the answer as a JSON string (its $.parseJSON takes no array).
            return Json(JalmeZo.Web.Extenders.JsonExtensions.ToJson(result.ToArray()));
        }

        /// <summary>
        /// Возвращает способ внедрения вложения. 
        /// Если свойство не заполнено или отстутствует, возвращается None
        /// </summary>
        private AttachMethod _GetAttachMethod(IObjectHolder attachmet)
        {
            IObjectPropertyHolder method = attachmet[Attachment.PR_ATTACH_METHOD];
            if (method == null || !method.Exists)
            {
                return AttachMethod.None;
            }
            // The stored integer is cast directly, so a value with no matching AttachMethod member
            // comes back as that raw number.
            return (AttachMethod)method.IntValue;
        }

        /// <summary>
        /// Открывает вложение. Элемент приложения открывается сразу, документу перенаправляются на ObjectForm
        /// </summary>
        public ActionResult Show(string id)
        {
            // Decides between redirecting to the linked object's form and streaming the file data.
            using (IObjectHolder attachmentHolder = SessionJalmeZo.OpenObject(id.ToOID()))
            {
                AttachMethod attachMethod = AttachMethod.None;
                IObjectPropertyHolder method = attachmentHolder[Attachment.PR_ATTACH_METHOD];
                if (method != null && method.Exists)
                {
                    attachMethod = (AttachMethod)method.IntValue;
                }
                // если свойства "способ внедрения" нет, то просто считаем его как afilre
                if (attachMethod == AttachMethod.None)
                {
                    attachMethod = AttachMethod.ByValue;
                }

                // Проверяем категорию элемента приложения
                if (attachmentHolder.Category.IsOrInheritedFrom(Attachment.CategoryOID)
                    && attachMethod != AttachMethod.ByValue && attachMethod != AttachMethod.OLE)
                {
                    // Это ссылка на документ
                    IObjectPropertyHolder object_data = attachmentHolder[Attachment.PR_ATTACH_DATA_OBJ];
                    // Only attachments whose method is neither ByValue nor OLE are treated as
                    // links; an EmbeddedMessage with PR_ATTACH_DATA_OBJ set redirects here, and
                    // without that property it falls through to the file data.
                    if (object_data.Exists)
                    {
                        return RedirectToAction("Show", "ObjectForm", new { id = object_data.OID.ToStringRepresentation() });
                    }
                }

                // GetAttachmentData opens the attachment again and redirects whenever
                // PR_ATTACH_DATA_OBJ holds a non-empty OID, so a ByValue attachment with that
                // property set is also redirected.
                return GetAttachmentData(id);
            }
        }

        /// <summary>
        /// Готовит к скачиванию вложения с сервера. Сохраняет в сессии список вложений для архива
        /// </summary>
        /// <param name="objectOID">OID документа.</param>
        [HttpPost]
        public ActionResult PrepareDownloadFromDocument(string objectOID)
        {
            // A fresh GUID is the session key; the client passes it to Download in a later
            // request.
            string id = Guid.NewGuid().ToString();
            if (!String.IsNullOrWhiteSpace(objectOID))
            {
                // With a blank objectOID nothing is stored, so the returned id later makes
                // Download answer HttpNotFound.
                HttpContext.Session[id] = _GetAttachmentOIDs(objectOID.ToOID());
            }
            return Json(id);
        }

        /// <summary>
        /// Возвращает OID всех вложений объекта
        /// </summary>
        /// <param name="objectOID">OID объекта</param>
        /// <returns>OID всех вложений объекта</returns>
        private string[] _GetAttachmentOIDs(OID objectOID)
        {
            using (var holder = SessionJalmeZo.OpenObject(objectOID))
            using (var container = holder[ObjectWithAttachedFile.Attributes.AttachedFiles.Tag].OpenChildrenObjectsContainer())
            {
                // Applies the same restriction as List before reading the OIDs of the children.
                container.Restriction = AttachmentRestrictionHelper.HiddenAttachmentIgnorRestriction;

                return Converters.OID.ToStrings(container.GetObjectOIDs(0, false));
            }
        }

        /// <summary>
        /// Подготавливает для скачивания вложения с сервера
        /// </summary>
        /// <param name="attachmentOIDs">Список OID вложений</param>
        [HttpPost]
        public ActionResult PrepareDownload(string[] attachmentOIDs)
        {
            string id = Guid.NewGuid().ToString();
            // The array is stored as posted; a null array makes the later Download answer
            // HttpNotFound because the session lookup yields no string array.
            HttpContext.Session[id] = attachmentOIDs;
            return Json(id);
        }

        /// <summary>
        /// Возвращает вложения в виде zip архива
        /// </summary>
        /// <param name="id">Имя файла в сессии с OID вложений</param>
        public ActionResult Download(string id)
        {
            if (String.IsNullOrWhiteSpace(id) || HttpContext == null || HttpContext.Session == null)
            {
                return HttpNotFound();
            }
            // The entry is read but not removed, so the same id can be downloaded again for as
            // long as the session holds it.
            string[] attachmentOIDs = HttpContext.Session[id] as string[];
            if (attachmentOIDs == null)
            {
                return HttpNotFound();
            }

            using (var zip = new Ionic.Zip.ZipFile())
            {
                // Entry names are always written with the UTF-8 alternate encoding, so non-ASCII
                // file names such as Cyrillic ones keep their characters in the archive.
                zip.AlternateEncodingUsage = Ionic.Zip.ZipOption.Always;
                zip.AlternateEncoding = System.Text.Encoding.UTF8;

                foreach (string attachOid in attachmentOIDs)
                {
                    _AddAttachmentToZip(zip, attachOid);
                }

                // The memory stream is not disposed here because the returned FileStreamResult
                // reads it and disposes it after the action returns; the zip itself is no longer
                // needed once saved.
                var memoryStream = new MemoryStream();

                zip.Save(memoryStream);
                memoryStream.Position = 0;

                return File(memoryStream, "application/zip", "attachments.zip");
            }
        }

        /// <summary>
        /// Добавление файла вложения в zip архив
        /// </summary>
        /// <param name="zip">Объект zip архива</param>
        /// <param name="attachmentOID">OID вложения</param>
        private void _AddAttachmentToZip(Ionic.Zip.ZipFile zip, string attachmentOID)
        {
            using (var attachmentHolder = SessionJalmeZo.OpenObject(Converters.OID.FromString(attachmentOID)))
            {
                // Attachments without binary data add no entry, so the archive can hold fewer
                // files than there are OIDs.
                if (attachmentHolder[Attachment.PR_ATTACH_DATA_BIN].Exists)
                {
                    Stream attachmentStream = attachmentHolder[Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.Read, true);
                    string fileName = attachmentHolder.DisplayName;
                    // Duplicate display names get a numbered suffix: if "report.pdf" is already in
                    // the archive, "report(1).pdf" is tried, then "report(2).pdf", until a free
                    // name is found or the counter reaches 9999.
                    if (zip.ContainsEntry(fileName))
                    {
                        string fileNameOnly = Path.GetFileNameWithoutExtension(fileName);
                        string fileExtension = Path.GetExtension(fileName);
                        for (int i = 1; i < 10000; i++)
                        {
                            fileName = String.Format("{0}({1}){2}", fileNameOnly, i, fileExtension);
                            if (!zip.ContainsEntry(fileName))
                            {
                                break;
                            }
                        }
                    }

                    // The bytes are copied into memory so the stream can be disposed before Save.
                    var attachmentData = new MemoryStream();
                    using (attachmentStream)
                    {
                        Converters.StreamCopy.Perform(attachmentStream, attachmentData, 65535);
                    }
                    zip.AddEntry(fileName, attachmentData.ToArray());
                }
            }
        }

        /// <summary>
        /// Возвращает данные вложения (при необходимости перенаправляет на ObjectForm)
        /// </summary>
        /// <param name="attachmentOID">OID вложения</param>
        public ActionResult GetAttachmentData(string attachmentOID)
        {
            using (IObjectHolder attachmentHolder = SessionJalmeZo.OpenObject(Converters.OID.FromString(attachmentOID)))
            {
                //-- признак внедрения
                if (attachmentHolder[Attachment.PR_ATTACH_DATA_OBJ].Exists)
                {
                    OID obj_id = attachmentHolder[Attachment.PR_ATTACH_DATA_OBJ].OID;
                    // An unset or empty OID in PR_ATTACH_DATA_OBJ does not redirect; the data is
                    // then served as a file.
                    if (!obj_id.IsEmptyOrUnspecified())
                    {
                        return RedirectToAction("Show", "ObjectForm", new { id = obj_id.ToStringRepresentation() });
                    }
                }
                // тип вложения
                string content_type = String.Empty;
                if (attachmentHolder[Attachment.PR_ATTACH_MIME_TAG].Exists)
                {
                    content_type = attachmentHolder[Attachment.PR_ATTACH_MIME_TAG].StringValue;
                }

                // A missing or blank MIME tag falls back to application/octet-stream, so the
                // browser downloads the data rather than guessing a type.
                if (String.IsNullOrWhiteSpace(content_type))
                {
                    content_type = "application/octet-stream";
                }

                if (attachmentHolder[Attachment.PR_ATTACH_DATA_BIN].Exists)
                {
                    Stream stream = attachmentHolder[Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.Read, true);
                    // The display name becomes the download file name, and the response streams
                    // the attachment data.
                    return File(stream, content_type, attachmentHolder.DisplayName);
                }

                // With neither a link nor binary data, null is returned, which MVC renders as an
                // empty response.
                return null;
            }
        }

        /// <summary>
        /// If the attribute named by Tag holds a category derived from the attachment category,
        /// that narrower category is used; for an unknown tag, or one holding another category, the
        /// base attachment category is fetched instead.
        /// </summary>
        private ICategoryDescriptionHolder _GetAttachmentCategory(AttachmentUploadInfo attachmentUploadInfo)
        {
            using (var objectHolder = SessionJalmeZo.OpenObject(attachmentUploadInfo.ObjectOID))
            {
                var attributeDescriptionHolder = objectHolder.Category[attachmentUploadInfo.Tag];

                if (attributeDescriptionHolder != null && attributeDescriptionHolder.ContainedCategory.IsOrInheritedFrom(Attachment.CategoryOID))
                {
                    return attributeDescriptionHolder.ContainedCategory;
                }

                return SessionJalmeZo.CategoriesManager.GetCategories(new[] { Attachment.CategoryOID })[0];
            }
        }

        /// <summary>
        /// Creates the child object in the attribute named by Tag with the resolved category and
        /// wraps it in a BaseAttachment ready for SetFileName and data writes; the caller disposes
        /// it after Save.
        /// </summary>
        private IBaseAttachment _CreateAttachment(AttachmentUploadInfo attachmentUploadInfo, ICategoryDescriptionHolder attachmentCategory)
        {
            using (var objectHolder = SessionJalmeZo.OpenObject(attachmentUploadInfo.ObjectOID))
            {
                var attributeDescriptionHolder = objectHolder.Category[attachmentUploadInfo.Tag];

                var attachmentHolder = objectHolder.CreateObject(attributeDescriptionHolder, attachmentCategory);
                // Only holders implementing IObjectHolderExtender get CommitCreatedObject, whose
                // second argument is true when the created holder is no longer marked new.
                if (objectHolder is IObjectHolderExtender)
                {
                    (objectHolder as IObjectHolderExtender).CommitCreatedObject(attachmentHolder, !attachmentHolder.IsNew);
                }

                var attachment = new BaseAttachment(attachmentHolder, true)
                {
                    AttachMethod = AttachMethod.ByValue,
                };

                return attachment;
            }
        }
    }
}
