/*
 * Controls the transfer-document button. Before the form loads, it decides whether the button is
 * disabled and stores that flag as a partial property under TransferDocumentButtonFormInfo's
 * unique name. The decision reads the document's project state through a
 * DocumentProjectStateHelper that is created lazily over the form's object holder.
 */
using DS;
using Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentProject;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.EDMS.Models.TransferDocument
{
    class TransferDocumentButtonForm : DocumentCardPartialViewObjectController
    {
        #region Конструкторы
        public TransferDocumentButtonForm(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) : base(formInfo, ApplicationController, partialFormModel)
        {
        }
        #endregion Конструкторы

        #region BeforeLoad
        public override void BeforeLoad()
        {
            // The base load runs first, so the object holder and session are ready before they are
            // read below.
            base.BeforeLoad();
            // The button is enabled only when all three conditions hold: the object is not new,
            // the SendHasRoute flag is clear in the project state, and the object's Owner equals
            // the user the session acts as. The conditions short-circuit in that order, so
            // ProjectState and Owner are not read for a new object.
            if (!_PartialFormModel.IsNew && (ProjectState & DocumentProjectState.SendHasRoute) == 0 && _PartialFormModel.ObjectHolder[PropertyTags.Object.Owner].OID.IsEquals(_PartialFormModel.JalmeZoSession.ActAsUserOID))
            {
                // Кнопка разрешена
                _PartialFormModel.SetPartialPropertyValue(TransferDocumentButtonFormInfo.FormUniqueName, TransferDocumentButtonFormInfo.TransferDocumentButtonDisabled, false);
                return;
            }
            // Every other case, including a new object, stores true, so the button is disabled.
            _PartialFormModel.SetPartialPropertyValue(TransferDocumentButtonFormInfo.FormUniqueName, TransferDocumentButtonFormInfo.TransferDocumentButtonDisabled, true);
        }
        #endregion BeftoreLoad

        #region Helper

        /// <summary>
        /// Помощник по состояниям внутреннего проекта
        /// </summary>
        private DocumentProjectStateHelper _DocumentProjectStateHelper;

        /// <summary>
        /// Состояние проекта внутреннего документа
        /// </summary>
        public DocumentProjectState ProjectState
        {
            get
            {
                // The helper is created on the first get or set and then reused, so both accessors
                // work on the same instance over the same object holder.
                if (_DocumentProjectStateHelper == null)
                {
                    _DocumentProjectStateHelper = new DocumentProjectStateHelper(_PartialFormModel.ObjectHolder);
                }
                return _DocumentProjectStateHelper.ProjectState;
            }
            set
            {
                if (_DocumentProjectStateHelper == null)
                {
                    _DocumentProjectStateHelper = new DocumentProjectStateHelper(_PartialFormModel.ObjectHolder);
                }
                _DocumentProjectStateHelper.ProjectState = value;
            }
        }
        #endregion Helper
    }
}
