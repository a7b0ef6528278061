/*
 * Adapts the execution-author form to signing tasks. The constructor hides the task-type selector
 * and relabels the executor field. The overrides rename actions, supply signing-specific texts and
 * the form's unique name, and choose the task type. For a new task the type defaults to signing,
 * and the inplace views for the signature executor and the result of approval are disabled. The
 * executor picker is limited by a restriction built from the document-signing authority group and
 * the holder's session.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.EDMS.Plugins.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    public partial class SignatureAutorForm : ExecutionAuthorForm, ISignatureForm
    {
        public SignatureAutorForm()
        {
            InitializeComponent();

            // The task type comes from LoadTaskTypeValue, so the user is not offered a choice.
            HideTaskType = true;

            _LabelExecutor.Text = Resources.Signing;
        }

        /// <summary>
        /// The revision action is not shown on this form.
        /// </summary>
        public override bool IsActionRevisionVisible { get { return false; } }

        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();

            ActionAgree.Text = ActionAgree.Description = Resources.Signed;

            // The same resource string is passed as both the action's new text and its
            // description.
            RenameAction(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed, Resources.ActionNotifyPointClosedTextForSignatureAuthorForm, Resources.ActionNotifyPointClosedTextForSignatureAuthorForm);
        }

        #region FormTypeDecomposition

        protected override string FormUniqueName 
        { 
            get
            {
                return SignatureAutorFormInfo.UniqueName;
            }
        }

        protected override bool IsAgreementEnabled { get { return true; } }

        protected override void LoadTaskTypeValue()
        {
            // A stored document type takes priority. An existing task keeps its saved type, a new
            // task with none gets Signing, and an existing task with none leaves _TaskType
            // unchanged.
            IObjectPropertyHolder holder = ObjectHolder[ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE];

            if (holder != null && holder.Exists)
            {
                _TaskType.Value = holder.OID;
            }
            else if (IsNew)
            {
                _TaskType.Value = ExternalModules.EDMS.Schema.Documents.Task.TaskType.Signing;
            }
        }

        protected override string ApprovalAgreementText_Agree
        {
            get { return Resources.Sign; }
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();

            if (IsNew)
            {
                // Only the first matching view is disabled, and only when the lookup returns a
                // non-empty array.
                IInplaceFormView[] v = InplaceFormCollectionContainer.FindFormView(SignatureExecutorFormInfo.UniqueName);

                if (v != null && v.Length > 0)
                {
                    v[0].Enabled = false;
                }

                _HideResultOfApproval();
            }

            // The executor choices are filtered to users and groups allowed by the restriction
            // built for the signing authority group.
            _Executor.ContentsRestriction = Dravodor.JalmeZo.ObjectModel.Data.Restriction.UsersAndGroups.GetUserGroupRestriction(ExternalModules.BusinessLogic.DocumentSignature.Schema.Groups.AuthorityDocumentsSign.OID, ObjectHolder.Session);
        }

        private void _HideResultOfApproval()
        {
            IInplaceFormView[] v = InplaceFormCollectionContainer.FindFormView(ResultOfApprovalFormInfo.UniqueName);

            if (v != null && v.Length > 0)
            {
                v[0].Enabled = false;
            }
        }

        protected override string DefaultContentForNewDocument { get { return Resources.OnSignature; } }

        protected override string CurrentDisplayName 
        {
            get
            {
                // The base display name is used only when a holder exists and its display-name
                // property exists. Otherwise the signature form name is returned.
                if (ObjectHolder != null)
                {
                    IObjectPropertyHolder p = ObjectHolder[PropertyTags.DisplayName];

                    if (p.Exists)
                    {
                        return base.CurrentDisplayName;
                    }
                }

                return Resources.SignatureFormName;
            }
        }

        #endregion
    }
}
