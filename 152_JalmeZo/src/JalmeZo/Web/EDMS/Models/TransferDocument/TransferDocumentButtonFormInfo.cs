/*
 * Describes the transfer-document action button for base projectable documents, outgoing letters
 * and internal letters, drawn from a fixed partial view at the bottom of the form. Unlike the
 * other two button infos here, its factory builds a controller, TransferDocumentButtonForm, which
 * stores the TransferDocumentButtonDisabled flag keyed by FormUniqueName before load. It is hidden
 * for guests but not in easy mode.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.EDMS.Models.TransferDocument
{
    /// <summary>
    /// Кнопка передачи документа
    /// </summary>
    public class TransferDocumentButtonFormInfo : IPartialActionInfo, IEasyModeFormInfo
    {
        #region Имя формы
        /// <summary>
        /// Уникальное имя формы TransferDocumentButton
        /// </summary>
        public static string FormUniqueName = typeof(TransferDocumentButtonFormInfo).FullName;
        /// <summary>
        /// Параметр вызова отключения кнопки передачи документа для коллег
        /// </summary>
        public static string TransferDocumentButtonDisabled = "TransferDocumentButtonDisabled";
        #endregion IBaseFormInfo

        #region IBaseFormInfo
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
            // Computed the same way as the static FormUniqueName, so both give the same string;
            // the controller keys its partial property by the static field.
            get { return typeof(TransferDocumentButtonFormInfo).FullName; }
        }

        public string Icon
        {
            get { return string.Empty; }
        }

        public string[] CategoryNames
        {
            // Three categories share this one button; a new array is returned on each read.
            get { return new string[] { "JalmeZo.EDMS.Document.Base projectable document", "Dravodor.Document.CA.OutgoingLetter", "JalmeZo.EDMS.Document.Internal letter" }; }
        }
        #endregion IBaseFormInfo

        #region IFormInfo
        /// <param name="applicationController">Контроллер приложения, в котором будет создана форма</param>
        /// <param name="partialFormModel">Объект, с которым связана форма</param>
        /// <returns>Созданный контроллер формы</returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // A new controller on each call, given this info along with the application controller
            // and partial form model.
            return new TransferDocumentButtonForm(this, applicationController, partialFormModel);
        }
        #endregion IFormInfo

        #region IPartialFormInfo

        public string URL
        {
            get { return "~/Views/TransferDocument/_TransferDocumentButton.cshtml"; }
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
            // The same index, 1055, as the other two buttons in this document.
            get { return 1055; }
        }

        #endregion IPartialFormInfo

        #region IGuestFormInfo

        public bool HideForGuest
        {
            get { return true; }
        }

        #endregion IGuestFormInfo

        #region IEasyModeFormInfo

        public bool HideInEasyMode
        {
            // False keeps the button in easy mode, whereas the task-folder button returns true.
            get { return false; }
        }

        #endregion
    }
}
