using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.EDMS.Plugins.Approval;
using Dravodor.JalmeZo.EDMS.Plugins;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.Request.Plugin.Routes
{
    /// <summary>
    /// Форма редактора подписания документа.
    /// </summary>
    public class ApprovalExecutorForm : Dravodor.JalmeZo.EDMS.Plugins.Approval.ApprovalExecutorForm
    {
        /// <summary>
        /// Название формы.
        /// </summary>
        protected override string FormUniqueName
        {
            get { return ApprovalExecutorFormInfo.UniqueName; }
        }

        public static DS.OID SIGNATURE_TYPE_REQUEST_APPROVAL_REPORT = OID.FromString("00000000B4CC0955B54C4563BA82AA2559322037");

        /// <summary>
        /// A signature type is given only while the form is activated and the agree buttons are
        /// visible; otherwise it is Unspecified.
        /// </summary>
        protected override DS.OID CurrentDigitalSignatureType
        {
            get
            {
                DS.OID p_digitalSignatureType = OID.Unspecified;
                if (Activated && IsVisibleAgreeButtons)
                    p_digitalSignatureType = SIGNATURE_TYPE_REQUEST_APPROVAL_REPORT;
                return p_digitalSignatureType;
            }
        }

        /// <summary>
        /// На форме есть признак - проверять ли электронную цифровую подпись при согласовании/подписании. 
        /// </summary>
        public override bool IsDigitalSignatureCheckRequired
        {
            // Always true: the signature is checked before every approval or signing on this form.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// На форме есть признак - подписывать ли электронной цифровой подписью при согласовании/подписании. 
        /// </summary>
        public override bool IsSignWithDigitalSignatureAfterTaskReport
        {
            // Always true: every approval or signing on this form is signed with a digital
            // signature.
            get { return true; }
        }
    }
}
