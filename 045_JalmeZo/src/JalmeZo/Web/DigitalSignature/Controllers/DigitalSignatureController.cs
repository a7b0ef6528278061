/*
 * Handles the web client's digital-signature requests: it hands out the data to sign, stores the
 * returned signatures, shows and re-runs signature checks, and exports signatures as a zip
 * download. For signing, GetSignData returns each object's bytes keyed by OID string, and
 * SaveSignData takes the signatures back and writes them through WebManager, using the same
 * category-based signature type. For checking, DigitalSignatureContainerControl and
 * ReCheckingDigitalSignature collect signature OIDs with _GetSignatureOIDs and queue them on the
 * per-session SignatureVerifier, and CheckingDigitalSignatureComplite polls that same verifier.
 * Export takes two calls in order within one session: PrepareExtractSignature stores the OIDs and
 * the packaging flag under fresh session keys, and ExtractSignature reads those keys back to build
 * the archive.
 */
namespace JalmeZo.Web.DigitalSignature.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.Mvc;

    using DS;
    using OID = DS.OID;

    using Dravodor.JalmeZo.DigitalSignature.Sign;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.IO;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;

    using SchemaPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
    using DigitalSignaturePropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags;

    using Dravodor.JalmeZo.ObjectModel.Data;

    using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
    using Dravodor.JalmeZo.ExternalModules.DigitalSignature;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;

    using Dravodor.JalmeZo.Cryptography;

    using Extenders;
    using ObjectContainer.Models.ObjectContainer;

    using Web;
    using Web.Controllers;
    using Web.Models;

    using DigitalSignature.Models.DigitalSignature;
    using DigitalSignature.Models.DigitalSignature.Verify;

    using Ionic.Zip;

    using DigitalSignature.Helpers;

    /// <summary>
    /// The Authorize attribute applies to every action below, so all of them need an authenticated
    /// request; SessionJalmeZo and the JSON helpers are used unqualified and are not defined in
    /// this class.
    /// </summary>
    [Authorize]
    public class DigitalSignatureController : ApplicationController
    {
        //--- GetSignData
        public ActionResult GetSignData(string objectOID)
        {
            //Извлечет объекты для подписания
            if (string.IsNullOrWhiteSpace(objectOID))
            {
                // A blank OID returns plain JSON false rather than an error object, so the client
                // can tell "nothing requested" apart from a failure.
                return JsonResult(false, JsonRequestBehavior.DenyGet);
            }

            // Declared outside the try so that a failed lookup can be reported with its own
            // message before the status check in the next block.
            ExternalModuleInformation dsModule = null;
            try
            {
                dsModule =
                    SessionJalmeZo.ExternalModuleManager.GetExternalModuleByName(
                        "Digital signature");
            }
            catch
            {
                // Any exception thrown by the module lookup is reported as the module being not
                // found, whatever its real cause.
                return JsonError(
                                false,
                                Web.DigitalSignature.Models.DigitalSignature.Verify.Resource.ModuleDSNotFound,
                                JsonRequestBehavior.DenyGet);
            }

            try
            {
                // The module must be in the Started state before any object is opened or any data
                // is read.
                if (dsModule.Status != ExternalModuleInformation.StatusEnum.Started)
                {
                    return JsonError(
                        false,
                        Web.DigitalSignature.Models.DigitalSignature.Verify.Resource.ModuleNotStarted,
                        JsonRequestBehavior.DenyGet);
                }

                // The holder is disposed when this block ends, so the result array below is built
                // with ToArray while the object is still open.
                using (var objHolder = SessionJalmeZo.OpenObject(objectOID.ToOID()))
                {
                    // The signature type depends on the object's category; SaveSignData resolves
                    // it the same way, so data given out and signatures written back match.
                    var sType =
                        new SignatureType(SessionJalmeZo).GetAssociatedSignatureType(objHolder.CategoryId);

                    var wm = new WebManager(SessionJalmeZo);

                    var signData = wm.GetSignData(objHolder, sType);


                    //Обработка ошибок
                    if (signData != null && signData.Length > 0)
                    {
                        // One oversized item stops the whole request. For example, with three
                        // items where only the second is over the limit, the client gets an error
                        // naming the second object and receives no data at all.
                        foreach (var item in signData)
                        {
                            //Исключикние, если размер вложения больше 5242880 байт
                            if (item.Data.Length > 5242880)
                            {
                                var nameObject = SessionJalmeZo.GetObjectDisplayName(item.ObjectID);
                                // This is thrown inside the try so the CryptographyException
                                // handler below turns it into a JalmeZoException, whose message
                                // reaches the client.
                                throw new CryptographyException(
                                    string.Format(Resource.FileTooBigErrorText, nameObject));
                            }
                        }
                    }


                    // Only the OID, converted to its string form, and the raw data are sent; the
                    // client must send the same OID strings back to SaveSignData.
                    return JsonResult(signData.Select(item =>
                                                      new Models.SignData()
                                                          {
                                                              OID = item.ObjectID.ToStringRepresentation(),
                                                              Data = item.Data
                                                          }).ToArray(),
                                                          JsonRequestBehavior.DenyGet);
                }
            }
            catch (CryptographyException e)
            {
                // Cryptography failures are rewrapped as JalmeZoException carrying only the
                // original message; every other exception is passed to JsonError as it is.
                return JsonError(new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(e.Message), JsonRequestBehavior.DenyGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.DenyGet);
            }
        }

        //--- SaveSignData
        public ActionResult SaveSignData(string objectOID, Models.SignData[] signData)
        {
            //Записать подписи входящих объектов key - oid объекта, value - подпись родителя объекта
            if (signData == null || signData.Length < 1)
            {
                // A missing or empty signature list is rejected with a fixed message before
                // licensing or the object is touched.
                return JsonError(false, "NULL REFERENCE", JsonRequestBehavior.DenyGet);
            }

            try
            {
                // The licence check runs before the object is opened; an unlicensed user causes a
                // JalmeZoException, which the general handler below turns into a JSON error.
                var sLicense = new SignatureLicense(SessionJalmeZo);
                if (!sLicense.IsLicensedEDSCurrentUser)
                {
                    throw new JalmeZoException(Web.DigitalSignature.Views.DigitalSignature.Resource.YouAreNotInLicensedEDSUsers);
                }

                // The object named by objectOID is the parent whose signature type governs all of
                // the incoming signatures.
                using (var objectHolder =
                    SessionJalmeZo.OpenObject(objectOID.ToOID()))
                {
                    var sType =
                        new SignatureType(SessionJalmeZo).GetAssociatedSignatureType(objectHolder.CategoryId);

                    var wM = new WebManager(SessionJalmeZo);

                    // Each incoming signature value is converted with Convert.ToByte, so each
                    // value must fit 0 to 255. For example, [12, 255] becomes bytes 0x0C 0xFF,
                    // while 256 makes Convert throw, and the general handler returns that error.
                    var signs =
                        signData.Select(item =>
                            new Dravodor.JalmeZo.DigitalSignature.Sign.SignData()
                                {
                                ObjectID = item.OID.ToOID(),
                                Sign =
                                    item != null
                                        ? item.Sign.Select(x => Convert.ToByte(x)).ToArray()
                                        : null
                                }).ToArray();

                    // All signatures are written in one call, together with the parent object and
                    // its signature type.
                    wM.WriteSign(objectHolder, sType, signs);
                }

                // True is returned only after WriteSign has returned without throwing.
                return JsonResult(true, JsonRequestBehavior.DenyGet);
            }
            catch (CryptographyException e)
            {
                return JsonError(new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(e.Message), JsonRequestBehavior.DenyGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.DenyGet);
            }
        }

        /// <summary>
        /// Renders the grid of signatures for one object. Building it also queues those signatures
        /// for verification, so the view can show their status while checking is still running.
        /// </summary>
        public ActionResult DigitalSignatureContainerControl(PartialContainerModel partialContainerModel)
        {
            ////******************************************************************////
            /// 1 Получить объект, с которым будем работать
            /// 2 Получить контейнер с подписями на объекте или подписями вложений объекта.
            /// 3 Для каждой подписи запустить процесс проверки (1/2 - для отображения статуса подписи) 
            /// 4 После получения ответа по всем подписям формируем список подписей и возвращаем контрол грида для вложений, 
            /// который отобразит информацию по подписям
            ////******************************************************************///
            _InitializeViewBag();

            // Unlike the JSON actions, this action has no try block, so a failure to open the
            // object or to read its signatures is not turned into a JSON error here.
            using (var объект = SessionJalmeZo.OpenObject(partialContainerModel.ObjectModel.ObjectOID.ToOID()))
            {
                //Получить объекты подписи
                var attachSign = _GetSignatureOIDs(объект);

                //Проверить подписи
                var cDS = SignatureVerifier.GetOrCreateSignatureVerifier(SessionJalmeZo, SessionObjectsManager);

                //Добавит OIDs подлежащих проверке
                cDS.AddSignaturesOIDsToCheking(объект.Id, attachSign);

                //формирование идентификатора уникального для контрола с множеством подписей в рамках объектной модели
                var prefixId = (partialContainerModel.ObjectModel.ObjectOID + partialContainerModel.ContainerTag).GetHashCode().ToString("X");

                // The grid is limited to the collected signature OIDs, passed as one string built
                // by ToSplitString, and each row is drawn by the custom row partial named at the
                // end.
                var objectContainerSettings = new ObjectContainerSettings
                {
                    ObjectOID = partialContainerModel.ObjectModel.ObjectOID,
                    Tag = ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag.ToStringRepresentation(),
                    PrefixID = prefixId,
                    DetachedOIDs = attachSign.ToSplitString(),
                    ShowCheckbox = true,
                    SingleSelect = false,
                    DontOpenObjects = true,
                    DontUseReaded = true,
                    ShowButtons = false,
                    DisableAutoUpdateGrid = true,
                    ColumnSettings = new[]
                                     {
                                         new ObjectContainerColumnSettings
                                         {
                                             // Six columns are set up in this order: category,
                                             // author, acting author, creation time, signed object
                                             // and signature type.
                                             Columns = new[]
                                                       {
                                                           new ColumnSettings
                                                           {
                                                               // The first column is 24 wide and has no title,
                                                               // unlike the other columns.
                                                               Tag = SchemaPropertyTags.ObjectCategoryOID.ToStringRepresentation(),
                                                               Width = "24"
                                                           },
                                                           new ColumnSettings
                                                           {
                                                               Tag = DigitalSignaturePropertyTags.ObjectSignatureAuthor.ToStringRepresentation(),
                                                               Width = "300",
                                                               Title = Resource.SignatureAuthor
                                                           },
                                                           new ColumnSettings
                                                           {
                                                               Tag = DigitalSignaturePropertyTags.SignatureActingAuthor.ToStringRepresentation(),
                                                               Width = "150",
                                                               Title = Resource.ActingAuthor
                                                           },
                                                           new ColumnSettings
                                                           {
                                                               Tag = SchemaPropertyTags.ObjectCreationTime.ToStringRepresentation(),
                                                               Width = "150",
                                                               Title = Resource.CreationTime
                                                           },
                                                           new ColumnSettings
                                                           {
                                                               Tag = DigitalSignaturePropertyTags.SignedObject.ToStringRepresentation(),
                                                               Width = "150",
                                                               Title = Resource.SignedObject
                                                           },
                                                           new ColumnSettings
                                                           {
                                                               Tag = ObjectDigitalSignature.Attributes.DSType.Tag.ToStringRepresentation(),
                                                               Width = "150",
                                                               Title = Resource.Type
                                                           }
                                                       },
                                             AutoSize = true,
                                             ShowCheckbox = true
                                         }
                                     },
                    CustomRowPartialUrl = "~/Views/DigitalSignature/_DigitalSignatureContainerRow.cshtml"
                };

                // The completion flag is read right after the signatures are queued, so the first
                // render shows whether checking has already finished for this set.
                var model = new DigitalSignatureContainerModel
                {
                    ObjectContainerSettings = objectContainerSettings,
                    CheckingDigitalSignatureComplite = cDS.CheckingDigitalSignatureComplite(attachSign)
                };

                return PartialView("~/Views/DigitalSignature/_DigitalSignatureContainer.cshtml", model);
            }
        }

        /// <summary>
        /// Finds the objects to verify for this holder's signature type through
        /// SignatureDialogsHelper, then reads the ObjectDigitalSignatures children of each one. The
        /// tag array is built with one identical tag per object, so both arrays passed to
        /// GetChildren have the same length. Both the grid and the recheck action use this, so they
        /// work on the same signature set.
        /// </summary>
        private OID[] _GetSignatureOIDs(IObjectHolder objectHolder)
        {
            var sType = new SignatureType(SessionJalmeZo).GetAssociatedSignatureType(objectHolder.CategoryId);
            var objs = SignatureDialogsHelper.GetObjectsForVerifySignature(objectHolder, sType);

            return SessionJalmeZo.ObjectDataManager.GetChildren(objs, objs.Select(item => DigitalSignaturePropertyTags.ObjectDigitalSignatures).ToArray(), default(TableRestriction), true, true);
        }

        //--- CheckingDigitalSignatureComplite
        public ActionResult CheckingDigitalSignatureComplite(string[] signatureOIDs)
        {
            // No OIDs means there is nothing to check, and the reply is false.
            if (signatureOIDs == null || signatureOIDs.Length == 0)
            {
                return JsonResult(false, JsonRequestBehavior.DenyGet);
            }

            try
            {
                // GetOrCreate returns the verifier for this session, so polling sees the checks
                // that earlier requests queued on it.
                var cDS = SignatureVerifier.GetOrCreateSignatureVerifier(SessionJalmeZo, SessionObjectsManager);

                return JsonResult(cDS.CheckingDigitalSignatureComplite(signatureOIDs.ToOIDs()), JsonRequestBehavior.DenyGet);
            }
            catch (CryptographyException e)
            {
                return JsonError(new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(e.Message), JsonRequestBehavior.DenyGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.DenyGet);
            }
        }

        //Перепроверка цифровых подписией
        public ActionResult ReCheckingDigitalSignature(string documentOID)
        {
            // A blank document OID returns plain false, as in GetSignData.
            if (string.IsNullOrWhiteSpace(documentOID))
            {
                return JsonResult(false, JsonRequestBehavior.DenyGet);
            }

            try
            {
                //Состояние модуля долей быть запущено
                var dsModule = SessionJalmeZo.ExternalModuleManager.GetExternalModuleByName("Digital signature");

                // Here the module lookup is not caught separately, so a failed lookup reaches the
                // general handler instead of producing the not-found message.
                if (dsModule.Status != ExternalModuleInformation.StatusEnum.Started)
                {
                    return JsonError(
                        false,
                        Web.DigitalSignature.Models.DigitalSignature.Verify.Resource.ModuleNotStarted,
                        JsonRequestBehavior.DenyGet);
                }

                using (var objectHolder =
                    SessionJalmeZo.OpenObject(documentOID.ToOID()))
                {
                    //Получить объекты подписи
                    var attachSign = _GetSignatureOIDs(objectHolder);

                    var cDS = SignatureVerifier.GetOrCreateSignatureVerifier(SessionJalmeZo, SessionObjectsManager);

                    //true-отменять задачи где, текущий обьект в состоянии Pending
                    cDS.ReCheckingDigitalSignature(objectHolder.Id, attachSign);

                    // The signature OIDs are returned as strings so the client can pass them to
                    // CheckingDigitalSignatureComplite while it polls.
                    return JsonResult(attachSign.Select(item => item.ToStringRepresentation()).ToArray(), JsonRequestBehavior.DenyGet);
                }
            }
            catch (CryptographyException e)
            {
                return JsonError(new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(e.Message), JsonRequestBehavior.DenyGet);
            }
            catch (Exception e)
            {
                return JsonError(e, JsonRequestBehavior.DenyGet);
            }
        }

        //------------------------------------------------------------------------------ 
        //CreateDialogExtractSignature
        public ActionResult CreateDialogExtractSignature()
        {
            // The dialog view reads the session and the web client settings from ViewBag, so both
            // must be set before the partial view is rendered.
            ViewBag.JalmeZoSession = SessionJalmeZo;
            ViewBag.WebClientSettings = WebClientSettings;

            return PartialView(
                "~/Views/DigitalSignature/Dialog/_ExtractSignature.cshtml",
                new ExtractSignatureModel());
        }

        /// <summary>
        /// Stores the OID array and the flag under two new GUID keys in the session and returns
        /// them as "key1,key2", which is the id that ExtractSignature expects. Neither action
        /// removes these entries, so the same id keeps working for as long as the session lasts.
        /// </summary>
        [HttpPost]
        public ActionResult PrepareExtractSignature(string[] objectOIDs, string singlePack)
        {
            var id = Guid.NewGuid().ToString();
            HttpContext.Session[id] = objectOIDs;

            var singlePackid = Guid.NewGuid().ToString();
            HttpContext.Session[singlePackid] = singlePack;

            var result = new StringBuilder();
            result.Append(id);
            result.AppendFormat(",{0}", singlePackid);

            return JsonResult(result.ToString(), JsonRequestBehavior.DenyGet);
        }


        /// <summary>
        /// The id must split into exactly two keys, and both session entries must still be present
        /// with a non-empty flag; otherwise the result is 404. An id without a comma gives one part
        /// and therefore 404.
        /// </summary>
        public ActionResult ExtractSignature(string id)
        {
            var ids = id.Split(',');

            if (ids == null || ids.Length != 2 || HttpContext == null || HttpContext.Session == null)
            {
                return HttpNotFound();
            }

            var signatureID = HttpContext.Session[ids[0]] as string[];
            if (signatureID == null)
            {
                return HttpNotFound();
            }

            var singlePack = HttpContext.Session[ids[1]] as string;
            if (string.IsNullOrEmpty(singlePack))
            {
                return HttpNotFound();
            }

            // The zip stores UTF-8 file names only when a name needs them, so plain ASCII names
            // are written in the default encoding.
            using (ZipFile zip = new ZipFile())
            {
                zip.AlternateEncodingUsage = ZipOption.AsNecessary;
                zip.AlternateEncoding = Encoding.UTF8;

                _AddSignatureToZip(zip, signatureID, singlePack);

                // The zip is saved to memory and the position is rewound to 0 so the file result
                // streams it from the start; the stream itself is not disposed in this method.
                var ms = new System.IO.MemoryStream();
                zip.Save(ms);
                ms.Position = 0;

                return File(ms, "application/zip", "signatures.zip");
            }
        }

        /// <summary>
        /// The string OIDs are converted first. The flag is compared without regard to case, so
        /// "True" or "TRUE" selects one package per signature, and any other value selects one
        /// combined export.
        /// </summary>
        private void _AddSignatureToZip(ZipFile zip, string[] signatureID, string singlePac)
        {
            List<OID> signatureMainList = new List<OID>();

            for (int i = 0; i < signatureID.Length; i++)
            {
                var signatureMainID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(signatureID[i]);
                signatureMainList.Add(signatureMainID);
            }

            if (singlePac.ToLower() == "true")
            {
                foreach (var item in signatureMainList)
                {
                    // Each signature gets its own export interface, which is disposed after that
                    // signature's file has been added.
                    using (var digitalSignatureExportManager =
                        (IDigitalSignatureSinglePackageExport)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Digital signature", typeof(IDigitalSignatureSinglePackageExport).FullName))
                    {
                        digitalSignatureExportManager.BeginExport(item);

                        var signFileName = digitalSignatureExportManager.GetSignatureFileName();
                        var signFileNameUnique = digitalSignatureExportManager.GetSignatureFileNameUnique();

                        // On a name clash the module's unique name is used instead. For example,
                        // if two signatures both produce the same file name, the second is added
                        // under its unique name.
                        if (zip.ContainsEntry(signFileName))
                        {
                            signFileName = signFileNameUnique;
                        }

                        // The export stream is copied into memory first, because the zip reads
                        // entry data only when it is saved, after the interface has been disposed.
                        System.IO.MemoryStream mem = new System.IO.MemoryStream();
                        using (var stream = StreamAccessOptimizer.WrapStream(digitalSignatureExportManager.GetSignatureStreamForDownload()))
                        {
                            StreamCopy.Perform(stream, mem, 65535);
                        }
                        zip.AddEntry(signFileName, mem.ToArray());
                    }
                }
            }
            else
            {
                // One export call handles every selected signature and returns the signed files
                // and the signature files together.
                using (var digitalSignatureExportManager =
                    (IDigitalSignatureExportManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("Digital signature", typeof(IDigitalSignatureExportManager).FullName))
                {
                    DigitalSignatureExportInfo exportFiles = digitalSignatureExportManager.ExportSignatures(signatureMainList.ToArray());

                    OID[] fileIDs = exportFiles.FileIDs;

                    // If FileIDs is null, the signed files are skipped, but the signature files
                    // below are still added. FileNames is read by the same index as FileIDs.
                    if (exportFiles.FileIDs != null)
                    {
                        string[] fileNames = exportFiles.FileNames;

                        for (int j = 0; j < fileIDs.Length; j++)
                        {
                            var fileID = fileIDs[j];

                            using (var objectHolder = SessionJalmeZo.OpenObject(fileID))
                            {
                                // Only objects that actually have attachment binary data get an
                                // entry.
                                if (objectHolder[Attachment.PR_ATTACH_DATA_BIN].Exists)
                                {
                                    string fileName = fileNames[j];

                                    // When a name is already in the zip, the first file with that
                                    // name is kept and later ones are skipped, whereas the
                                    // single-package branch renames them instead.
                                    if (zip.ContainsEntry(fileName))
                                    {
                                        continue;
                                    }

                                    // The file bytes are copied into memory before the stream is
                                    // disposed, because the zip reads entry data only when it is saved.
                                    System.IO.MemoryStream mem = new System.IO.MemoryStream();
                                    using (var stream = objectHolder[Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.Read, true))
                                    {
                                        StreamCopy.Perform(stream, mem, 65535);
                                    }

                                    zip.AddEntry(fileName, mem.ToArray());
                                }
                            }
                        }
                    }

                    // SignatureFileNames and Signatures are read as parallel arrays, so entry i
                    // takes its name from the first array and its bytes from the second.
                    string[] signFileNames = exportFiles.SignatureFileNames;

                    byte[][] signs = exportFiles.Signatures;

                    for (int i = 0; i < signFileNames.Length; i++)
                    {
                        byte[] sign = signs[i];

                        zip.AddEntry(signFileNames[i], sign);
                    }
                }
            }
        }
    }
}
