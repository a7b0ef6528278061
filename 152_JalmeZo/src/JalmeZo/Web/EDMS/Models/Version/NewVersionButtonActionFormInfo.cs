/*
 * Describes the new-version action button for documents in the "Document with version" category,
 * drawn from a fixed partial view at the bottom of the form. It has no name, description, icon or
 * controller object, is hidden for guests and stays in easy mode.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace JalmeZo.Web.EDMS.Models.Version
{
    /// <summary>
    /// Кнопка "Новая версия"
    /// </summary>
    class NewVersionButtonActionFormInfo : IPartialActionInfo, IEasyModeFormInfo
    {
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
            get { return typeof(NewVersionButtonActionFormInfo).FullName; }
        }

        public string Icon
        {
            get { return string.Empty; }
        }

        public string[] CategoryNames
        {
            // The same category name as the version journal container in this document.
            get { return new[]{"JalmeZo.Business logic.Document with version"}; }
        }
        /// <param name="applicationController">Контроллер приложения, в котором будет создана форма</param>
        /// <param name="objectModel">Объект, с которым связана форма</param>
        /// <returns>Созданный контроллер формы</returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
        {
            // Returns null, so no controller object runs for this button; only the view at URL is
            // supplied.
            return null;
        }

        public string URL
        {
            get { return "~/Views/Version/_NewVersionButton.cshtml"; }
        }
        public PositionEnum Position
        {
            get { return PositionEnum.Bottom; }
        }

        /// <summary>
        /// Позиция на форме
        /// </summary>
        public int PositionIndex
        {
            // The same index, 1055, as the transfer and task-folder buttons.
            get { return 1055; }
        }

        public bool HideForGuest
        {
            get { return true; }
        }

        public bool HideInEasyMode
        {
            get { return false; }
        }
    }
}
