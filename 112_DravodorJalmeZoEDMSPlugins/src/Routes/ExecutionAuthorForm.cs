// No part held this form; written from its callers: its FormInfo (ExecutionAuthorFormInfo), the forms built on it
// (Approval/ApprovalAutorForm, Approval/SignatureAutorForm), ExecutionExecutorForm (which hands revisions to it) and
// the wizard page of ViseBaseForm (IExecutionAuthorForm); the author/executor card it specialises is BaseAuthorExecutorForm.
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes
{
    /// <summary>
    /// Card of an execution point as its author sees it: the task (author, executor, type, terms,
    /// contents). The approval and signature author cards build on it and switch the agreement
    /// buttons on.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class ExecutionAuthorForm : BaseAuthorExecutorForm.BaseAuthorExecutorForm, IExecutionAuthorForm
    {
        /// <summary>
        /// Unique name of the form (its full type name).
        /// </summary>
        public static readonly string UniqueName = typeof(ExecutionAuthorForm).FullName;

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Whether the agree / not agree buttons are offered on this card: not for an execution task,
        /// whose executor reports in the executor's card.
        /// </summary>
        protected virtual bool IsAgreementEnabled
        {
            get { return false; }
        }

        protected override bool IsVisibleAgreeButtons
        {
            get { return IsAgreementEnabled && base.IsVisibleAgreeButtons; }
        }

        /// <summary>
        /// The "Agree" action of the card.
        /// </summary>
        protected IAction ActionAgree
        {
            get { return _ActionManager == null ? null : _ActionManager.FindAction(ActionNames.ActionAgree); }
        }

        protected override string FormText
        {
            get { return Resources.ExecutionAuthorForm_Text; }
        }

        protected override string CreationFormText
        {
            get { return Resources.ExecutionAuthorForm_Text; }
        }
    }
}
