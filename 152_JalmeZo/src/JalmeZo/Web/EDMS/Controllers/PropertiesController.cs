using JalmeZo.Web.EDMS.Models.Properties;
using JalmeZo.Web.Extenders;
using System.Web.Mvc;

namespace JalmeZo.Web.EDMS.Controllers
{
    [Authorize]
    public class PropertiesController : JalmeZo.Web.Controllers.ApplicationController
    {
        /// <summary>
        /// Создает диалог для просмотра свойств документа
        /// </summary>
        /// <param name="documentOID">OID документа</param>
        /// <returns>Диалог для просмотра свойств документа</returns>
        public ActionResult CreateDialogDocumentProperties(string documentOID)
        {
            //Записываем сессию в общую сессию шаблона.
            ViewBag.JalmeZoSession = SessionJalmeZo;
            ViewBag.WebClientSettings = WebClientSettings;

            DocumentPropertiesModel model = new DocumentPropertiesModel(SessionJalmeZo, documentOID.ToOID());

            return PartialView(viewName: "~/Views/Properties/_DocumentProperties.cshtml", model: model);
        }
    }
}
