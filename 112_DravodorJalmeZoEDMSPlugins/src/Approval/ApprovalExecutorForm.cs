// No part held this form; written from its FormInfo (ApprovalExecutorFormInfo: it replaces the execution executor's card
// for approval points) and from its siblings: ExecutionExecutorForm (the executor's card it specialises) and
// ApprovalAutorForm / ApprovalAutorExecutorForm (texts and signature types of an approval task).
using System.ComponentModel;
using Dravodor.JalmeZo.EDMS.Plugins.Routes;
using OID = DS.OID;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    /// <summary>
    /// Card of an approval point as its executor sees it: the executor answers with
    /// "Agree" / "Not agree" (of <see cref="ApprovalBaseForm"/>) instead of a report.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class ApprovalExecutorForm : ExecutionExecutorForm, IApprovalForm
    {
        protected override string FormUniqueName
        {
            get { return ApprovalExecutorFormInfo.UniqueName; }
        }

        protected override string MessageBoxCaption
        {
            get { return Resources.ApprovalExecutorForm_Text; }
        }

        protected override string FormText
        {
            get { return Resources.ApprovalExecutorForm_Text; }
        }

        protected override string CreationFormText
        {
            get { return Resources.ApprovalExecutorForm_Text; }
        }

        protected override bool IsAcceptTaskVisible
        {
            get { return false; }
        }

        protected override OID CurrentDigitalSignatureType
        {
            get
            {
                // As in ApprovalAutorForm: the executor who is not also the author signs the approval report.
                return IsCurrentUserExcutor && !IsCurrentUserAuthor
                    ? APPROVAL_SIGN_TYPE_AS_EXECUTOR
                    : APPROVAL_SIGN_TYPE_AS_AUTHOR;
            }
        }
    }
}
