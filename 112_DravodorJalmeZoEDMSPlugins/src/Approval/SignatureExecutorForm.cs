// No part held this form; written from its FormInfo (SignatureExecutorFormInfo in SignatureForms.cs: it replaces the
// execution executor's card for signature points) and from its siblings: ExecutionExecutorForm (the executor's card it
// specialises) and SignatureAuthorExecutorForm / SignatureAutorForm (texts, status and signature types of a signature task).
using System.ComponentModel;
using Dravodor.JalmeZo.EDMS.Plugins.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using OID = DS.OID;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
    /// <summary>
    /// Card of a signature point as its executor (the signer) sees it: the "Agree" action signs.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class SignatureExecutorForm : ExecutionExecutorForm, ISignatureForm
    {
        protected override string FormUniqueName
        {
            get { return SignatureExecutorFormInfo.UniqueName; }
        }

        protected override string MessageBoxCaption
        {
            get { return Resources.SignatureExecutorForm_Text; }
        }

        protected override string FormText
        {
            get { return Resources.SignatureExecutorForm_Text; }
        }

        protected override string CreationFormText
        {
            get { return Resources.SignatureExecutorForm_Text; }
        }

        protected override bool IsAcceptTaskVisible
        {
            get { return false; }
        }

        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();
            // As in SignatureAuthorExecutorForm: the agree action is the signing.
            IAction item = _ActionManager == null ? null : _ActionManager.FindAction(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionAgree);
            if (item != null)
                item.Text = item.Description = Resources.SignPerform;
        }

        protected override string ApprovalAgreementText_Agree
        {
            get { return Resources.SignedReportText; }
        }

        protected override string LabelStatusText
        {
            get
            {
                IObjectPropertyHolder pointResult = ObjectHolder[PropertyTags.EDMS_Routes_VisePoint.CoordinationResult];
                if ((pointResult == null) || !pointResult.Exists)
                    return string.Empty;

                if (DS.OIDExtensions.IsEquals(pointResult.OID, Result.AgreeOID))
                    return string.Format(Resources.StatusText, Resources.SignedStatus);

                if (DS.OIDExtensions.IsEquals(pointResult.OID, Result.NotAgreeOID))
                    return string.Format(Resources.StatusText, Resources.NotAgree);

                return string.Empty;
            }
        }

        protected override OID CurrentDigitalSignatureType
        {
            get
            {
                // As in SignatureAuthorExecutorForm: the signer who is not also the author signs the approval report.
                return IsCurrentUserExcutor && !IsCurrentUserAuthor
                    ? APPROVAL_SIGN_TYPE_AS_EXECUTOR
                    : APPROVAL_SIGN_TYPE_AS_AUTHOR;
            }
        }
    }
}
