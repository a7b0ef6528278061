using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.Versioning.Plugin.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.EDMS.Models.Version;
using JalmeZo.Web.Extenders;
using System;
using System.Web;
using System.Web.Mvc;
using DS;

namespace JalmeZo.Web.EDMS.Controllers
{
    [Authorize]
    public class VersionController : ApplicationController
    {
        /// <summary>
        /// Создает диалог для создания новой версии.
        /// </summary>
        /// <param name="documentOID">OID документа.</param>
        /// <returns>Диалог для создания новой версии.</returns>
        public ActionResult CreateDialogNewVersion(string documentOID)
        {
            //Записываем сессию в общую сессию шаблона.
            ViewBag.JalmeZoSession = SessionJalmeZo;
            ViewBag.WebClientSettings = WebClientSettings;

            NewVersionModel model = new NewVersionModel(SessionJalmeZo, documentOID.ToOID());

            return PartialView(viewName: "~/Views/Version/_NewVersion.cshtml", model: model);
        }

        /// <summary>
        /// Создает версию документа.
        /// </summary>
        /// <param name="documentOID">OID документа.</param>
        /// <param name="projectSelectedAttacmentsOIDs">Проектные вложения выбранные для включения в версию документа.</param>
        /// <param name="userSelectedAttachmentsOIDs">Пользовательские вложения выбранные для включения в версию документа.</param>
        /// <param name="versionDescription">Описание версии.</param>
        /// <returns>Результат операции с полем Successful=true или с полем Successful=false и описанием ошибки.</returns>
        [HttpPost]
        public ActionResult CreateNewVersion(string documentOID, string[] projectSelectedAttacmentsOIDs, string[] userSelectedAttachmentsOIDs, string versionDescription)
        {
            try
            {
                using (IObjectHolder holder = SessionJalmeZo.OpenObject(documentOID.ToOID()))
                {
                    using (var versionHelper = new NewDataVersionHelper(holder))
                    {
                        versionHelper.Initialize();

                        versionHelper.CreateVersion(
                            projectSelectedAttacmentsOIDs.ToOIDs(),
                            userSelectedAttachmentsOIDs.ToOIDs(),
                            HttpUtility.HtmlDecode(versionDescription));
                    }
                }

                return JsonResult(value: true, behavior: JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return JsonError(ex, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Получает OID точки маршрута для вложения.
        /// </summary>
        /// <param name="attachmnetOID">OID вложения.</param>
        /// <returns>Ответ в формате JSON, с результатами выполнения операции. Если операция успешна - придёт ответ с полем Successful=true и OID точки маршрута. В случае ошибки Successful=false и описание ошибки.</returns>
        public ActionResult GetRoutePointByAttach(string attachmnetOID)
        {
            try
            {
                DS.OID attachmentOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

                DS.OID attOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(attachmnetOID);
                attachmentOID = SessionJalmeZo.ObjectDataManager.AccessControlManager.GetParent(attOID);

                return JsonResult(value: attachmentOID.ToStringRepresentation(), behavior: JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return JsonError(ex, JsonRequestBehavior.AllowGet);
            }
        }
    }
}
