/*
 * Supplies the in-place task form for the "on approval" variant by reusing the author/executor
 * form base and overriding only what differs. The form is registered under the same unique name as
 * ApprovalAutorExecutorFormInfo. The task type is pinned to Approval both when values are loaded
 * and when the type is resolved. After the base set-up, new documents get some execution editors
 * disabled. The display name falls back to a fixed resource when the document has none. The
 * signature type depends on whether the current user is the executor, the author or both.
 */
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.EDMS.Plugins.Routes;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    /// <summary>
    /// Форма поручения в варианте «На согласовании»
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public partial class ApprovalAutorExecutorForm : Routes.BaseAuthorExecutorForm.BaseAuthorExecutorForm
    {
        #region Свойства форм и вариантов
        /// <summary>
        /// Уникальное имя FormInfo для формы
        /// </summary>
        protected override string FormUniqueName
        {
            get
            {
                // The info's UniqueName is the full type name of this form, so the form and its
                // FormInfo resolve to the same key, and changing only one of them breaks the
                // lookup.
                return ApprovalAutorExecutorFormInfo.UniqueName;
            }
        }

        public ApprovalAutorExecutorForm()
        {
            InitializeComponent();
            HideTaskType = true;
            // The executor label is retitled before ResizeLabel, so the resize measures the new
            // text. The task type selector is hidden because the type is fixed to Approval below.
            _LabelExecutor.Text = Resources.LabelCoordinateText;
            ResizeLabel(_LabelExecutor);
        }

        protected override string CreationFormText
        {
            get
            {
                // Creation and editing share one caption, so new and existing approval tasks show
                // the same title.
                return Resources.ApprovalAutorForm_Text;
            }
        }
        protected override string FormText
        {
            get
            {
                return Resources.ApprovalAutorForm_Text;
            }
        }
        /// <summary>
        /// Отображать ли действия по исполненияю поручения
        /// </summary>
        public override bool IsActionRevisionVisible
        {
            get
            {
                return false;//6844 В режиме согласования не отображать кнопку на отправку на доработку, так как доработку в данном режиме выполнить нельзя, можно только вернуть на согласование
            }
        }
        /// <summary>
        /// Загружаем и устанавливяем значения на TaskType
        /// </summary>
        protected override void LoadTaskTypeValue()
        {
            // A stored document type takes precedence, and a new document without one gets
            // Approval. An existing document with no stored type keeps whatever value _TaskType
            // already held.
            IObjectPropertyHolder taskTypeHolder = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE];
            if (taskTypeHolder != null && taskTypeHolder.Exists)
            {
                _TaskType.Value = taskTypeHolder.OID;
            }
            else if (IsNew)
            {
                _TaskType.Value = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Approval;
            }
        }
        /// <summary>
        /// Устанавливаем значения на TaskType
        /// </summary>
        protected override void ResolveTaskType()
        {
            // Any stored value is ignored, so resolving always yields Approval.
            _TaskType.Value = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.Approval;
        }
        #endregion

        #region Методы BaseFormPropertiesControl
        protected override void InitializeControls()
        {
            // The base set-up runs first, so the disabling below is applied last. Only new
            // documents lose the execution content, report date and examination date editors;
            // existing ones keep the state the base gave them.
            base.InitializeControls();

            if (IsNew)
            {
                _TextBoxContentsExecutionExecutor.TextBox.Enabled = false;
                _DateTimePickerReportDate.Enabled = false;
                _DateTimePickerExamination.Enabled = false;
            }
        }

        protected override string DefaultContentForNewDocument
        {
            get
            {
                return Resources.OnApproval;
            }
        }
        /// <summary>
        /// Текущее отображаемое имя документа
        /// </summary>
        protected override string CurrentDisplayName
        {
            get
            {
                // Falls back to the fixed form name when there is no holder or the document has no
                // DisplayName property.
                if (ObjectHolder != null && ObjectHolder[PropertyTags.DisplayName].Exists)
                {
                    return base.CurrentDisplayName;
                }
               
                return Resources.ApprovalFormName;//Название формы
            }
        }
        /// <summary>
        /// Тип ЭП
        /// </summary>
        protected override DS.OID CurrentDigitalSignatureType
        {
            get
            {
                DS.OID result = DigitalSignature.SignatureTypes.TaskExecution;
                // ApprovalReport is chosen only when the user is the executor and not the author.
                // Example: a user who is both author and executor signs with TaskExecution, and so
                // does a user who is only the author.
                if (IsCurrentUserExcutor && IsCurrentUserAuthor == false)
                {
                    result = DigitalSignature.SignatureTypes.ApprovalReport;
                }

                return result;
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
        #endregion
    }
}
