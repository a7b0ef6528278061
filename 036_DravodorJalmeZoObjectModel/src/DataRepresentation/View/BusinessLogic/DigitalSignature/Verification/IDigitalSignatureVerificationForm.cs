/*
 * Contract for the verification window, which wraps a verification control and offers an
 * auto-verify check box. It loads an object container, holds a replaceable IVerifier and supports
 * Shutdown and disposal.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Verification
{
    public interface IDigitalSignatureVerificationForm : IDisposable
    {
        Form Form { get; }
        IDigitalSignatureVerificationControl DigitalSignatureVerificationControl { get; }
        CheckBox AutoVerifyCheckBox { get; }
        void LoadObjectContainer(Data.IObjectContainer objectContainer);
        void Shutdown();

        IVerifier Verifier { get; set; }
    }
}
