/*
 * Describes the signature-creation window: its Form, an auto-sign check box and a replaceable
 * supplier of description text, plus Shutdown and disposal.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Creation
{
    public interface IDigitalSignatureCreationForm : IDisposable
    {
        Form Form { get; }
        CheckBox AutoSignCheckBox { get; }
        IDigitalSignatureDescriptionSupplier DescriptionSupplier { get; set; }
        void Shutdown();
    }

    public interface IDigitalSignatureDescriptionSupplier
    {
        String Description { get; set; }
    }
}
