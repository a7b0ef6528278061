/*
 * Turns the author-side execution task form into an approval task form by overriding base-class
 * hooks. It hides the task type, relabels the executor field and one action, and gives new tasks
 * the approval type by default. It also picks the display name and the signature type. The
 * constructor changes controls only after InitializeComponent has created them.
 */
using System.Windows.Forms;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.EDMS.Plugins.Interfaces.Approval.Registration;
using Dravodor.JalmeZo.EDMS.Plugins.Routes;

using DD = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
	/// <summary>
	/// Представление "задание на согласование"
	/// </summary>
	public partial class ApprovalAutorForm : ExecutionAuthorForm, IApprovalForm
	{
        /// <summary>
		/// Конструктор
		/// </summary>
		public ApprovalAutorForm()
		{
			InitializeComponent();
			// The selector is hidden, but LoadTaskTypeValue below still sets its value.
			HideTaskType = true;
			_LabelExecutor.Text= Resources.LabelCoordinateText;
		}

		#region Протектед переопределяемое

        public override bool IsActionRevisionVisible
        {
            get { return false; }
        }

		protected override void InitializeActionsButtons()
		{
			base.InitializeActionsButtons();
			// The rename comes after the base call, which sets up the action buttons first. Both
			// display texts use the same resource string.
			RenameAction( Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed
				, Resources.ActionNotifyPointClosedTextForApprovalAuthorForm
				, Resources.ActionNotifyPointClosedTextForApprovalAuthorForm );
		}

		protected override string FormUniqueName
		{
			get
			{
				return ApprovalAutorFormInfo.UniqueName;
			}
		}

		protected override bool IsAgreementEnabled
		{
			get
			{
				return true;
			}
		}

		protected override void LoadTaskTypeValue()
		{
			IObjectPropertyHolder ptp = ObjectHolder[ Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE ];
			// A stored document-type link takes priority. Only a new task without one gets the
			// approval type; an existing task without one keeps whatever _TaskType already holds.
			if( ptp != null && ptp.Exists )
			{
				_TaskType.Value = ptp.OID;
			}
			else if( IsNew)
			{
				_TaskType.Value = DD.Task.TaskType.Approval;
			}			
		}

		protected override void InitializeControls()
		{
			base.InitializeControls();
			if( IsNew )
			{
				// For a new task, the first embedded view found under the approval executor form's
				// unique name is disabled. If none is found, nothing changes.
				IInplaceFormView[] formViews = InplaceFormCollectionContainer.FindFormView( ApprovalExecutorFormInfo.UniqueName );
				if( formViews != null && formViews.Length > 0 )
				{
					formViews[0].Enabled = false;
				}				
			}
		}

        /// <summary>
        /// Содержимое по умолчанию для нового документа
        /// </summary>
        protected override string DefaultContentForNewDocument
        {
            get { return Resources.OnApproval; }
        }

        /// <summary>
        /// Имя формы
        /// </summary>
        protected override string CurrentDisplayName
        {
            get
            {
                if (ObjectHolder != null)
                {
                    // The base display name is used only when the holder exists and its
                    // DisplayName property is set. Otherwise the approval form name from resources
                    // is returned.
                    IObjectPropertyHolder p = ObjectHolder[PropertyTags.DisplayName];
                    if (p.Exists)
                        return base.CurrentDisplayName;
                }

                return Resources.ApprovalFormName;
            }
        }

        /// <summary>
        /// Вид подписи (в зависимости от текущего пользователя)
        /// </summary>
        protected override DS.OID CurrentDigitalSignatureType
        {
            get
            {
                DS.OID result = ApprovalBaseForm.APPROVAL_SIGN_TYPE_AS_AUTHOR;
                // The author signature is the default, and the executor signature applies only to
                // an executor who is not the author. Example: a user who is both executor and
                // author gets the author type.
                if (IsCurrentUserExcutor && !IsCurrentUserAuthor)
                    result = ApprovalBaseForm.APPROVAL_SIGN_TYPE_AS_EXECUTOR;
                return result;
            }
        }
        #endregion
    }
}
