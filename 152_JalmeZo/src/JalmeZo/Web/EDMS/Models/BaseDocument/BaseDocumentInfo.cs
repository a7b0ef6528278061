/*
 * Declares a document card partial form that draws nothing: it points to an empty view, sits at
 * the top with index 1, and has no name, description or icon. Its effect comes from
 * CreateObjectController, which attaches a BaseDocumentController to documents in the registration
 * category, so the registration logic runs during load and save. It stays visible to guests.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;
using System.Web.Mvc;

namespace JalmeZo.Web.EDMS.Models.BaseDocument
{
    public class BaseDocumentInfo : IPartialDocumentCardInfo
    {
        /// <summary>
        /// унікальне ім'я форми
        /// </summary>
        public static string FormUniqueName = typeof(BaseDocumentInfo).FullName;

        public string URL
        {
            get { return "~/Views/_Empty.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Top; }
        }

        public int PositionIndex
        {
            get { return 1; }
        }

        public string Name
        {
            get { return string.Empty; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        /// <summary>
        /// шлях до іконки в розділі "Налаштування" -> "Форми" -> "Картка документа"
        /// </summary>
        public string Icon
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// шляь до місця картки, де буде відображатись на формі
        /// </summary>
        public string[] CategoryNames
        {
            // A new array is built on every read, so callers cannot change the stored category.
            get { return new string[] { "JalmeZo.Business logic.Document registration.Document" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Passes itself as the form info, so the controller's form info is this object.
            return new BaseDocumentController(this, applicationController, partialFormModel);
        }

        public bool HideForGuest
        {
            get { return false; }
        }
    }
}
