using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.EDMS.Models.Documents;

using Dravodor.JalmeZo.ObjectModel.Data;

using DS;
using Dravodor.JalmeZo.ApplicationServer;

namespace JalmeZo.Web.EDMS.Models.Documents
{
    /// <summary>
    /// Форма кнопки «Создать проект» для формы просмотра или редактирования документа.
    /// </summary>
    /// <remarks>Используется механизм форм в режиме приложения, работающем без рабочего стола</remarks>
	// EasyMode
    class CreateProjectButtonActionFormInfo : IPartialActionInfo, IGuestFormInfo, IEasyModeFormInfo
    {
        /// <summary>
        /// Name, Description and Icon are empty because the button is drawn by the partial view at
        /// URL.
        /// </summary>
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
            get { return typeof(CreateProjectButtonActionFormInfo).FullName; }
        }

        public string Icon
        {
            get { return string.Empty; }
        }

        public string[] CategoryNames
        {
            get
            {
                // The button appears only on cards of these four categories. A new projectable
                // type needs its category added here.
                return new string[]
                {
                    "JalmeZo.EDMS.Document.Base projectable document",
                    "Dravodor.Document.CA.IncomingLetter",
                    "JalmeZo.EDMS.Citizens requests.Request",
                    "JalmeZo.EDMS.WorkTask"
                };
            }
        }

        public JalmeZo.Web.Modules.Forms.IPartialViewObjectController CreateObjectController(JalmeZo.Web.Controllers.ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel objectModel)
        {
            // No object controller: the button's logic lives in the view.
            return null;
        }

        /// <summary>
        /// Частичное представление кнопки «Создать проект»
        /// </summary>
        public string URL
        {
            get { return "~/Views/Documents/_CreateProjectButton.cshtml"; }
        }
        /// <summary>
        /// Kнопка добавляется в "панели управления" объекта
        /// </summary>
        public PositionEnum Position
        {
            get { return PositionEnum.Top; }
        }

        /// <summary>
        /// Порядковый номер кнопки «Создать проект» на панели
        /// </summary>
        public int PositionIndex
        {
            // Index 25 places it well before the Properties button at 1055.
            get { return 25; }
        }
        /// <summary>
        /// hide for guest
        /// </summary>
        public bool HideForGuest
        {
            // Guests never see the button.
            get { return true; }
        }
        /// <summary>
        /// Stays visible in easy mode.
        /// </summary>
        public bool HideInEasyMode
        {
            get { return false; }
        }
    }
}
