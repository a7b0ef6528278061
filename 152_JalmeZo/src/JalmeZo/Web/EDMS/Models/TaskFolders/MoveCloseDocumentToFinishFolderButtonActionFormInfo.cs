/*
 * Describes an action button for the incoming and outgoing task folder categories, drawn from a
 * fixed partial view at the bottom of the form. It supplies no name, description, icon or
 * controller object, and returns true for both HideForGuest and HideInEasyMode.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.EDMS.Models.TaskFolders
{
    /// <summary>
    /// Кнопка "Переместить документ в папку Исполненные"
    /// </summary>
    class MoveCloseDocumentToFinishFolderButtonActionFormInfo : IPartialActionInfo, IEasyModeFormInfo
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
            // Built from the type's full name on each read, so moving or renaming the class
            // changes the identifier.
            get { return typeof(MoveCloseDocumentToFinishFolderButtonActionFormInfo).FullName; }
        }

        public string Icon
        {
            get { return string.Empty; }
        }

        public string[] CategoryNames
        {
            // One button info covers both folder categories; a new array is returned on each read.
            get { return new string[] { "JalmeZo.EDMS.Tasks incoming folder", "JalmeZo.EDMS.Tasks outgoing folder" }; }
        }
        /// <param name="applicationController">Контроллер приложения, в котором будет создана форма</param>
        /// <param name="objectModel">Объект, с которым связана форма</param>
        /// <returns>Созданный контроллер формы</returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
        {
            // Returns null, so the button has no controller of its own; all it supplies is the
            // view at URL.
            return null;
        }

        public string URL
        {
            get { return "~/Views/TaskFolders/_MoveCloseDocumentToFinishFolderButton.cshtml"; }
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
            // The same index, 1055, as the transfer and new-version buttons in this document.
            get { return 1055; }
        }

        public bool HideForGuest
        {
            get { return true; }
        }

        public bool HideInEasyMode
        {
            get { return true; }
        }
    }
}
