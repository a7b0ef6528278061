using System;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Creation;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature
{
    /// <summary>
    /// The description of the signed fields that SignatureForm shows until its caller sets a real supplier.
    /// </summary>
    public class DefaultDescriptionSupplier : IDigitalSignatureDescriptionSupplier
    {
        public String Description { get; set; }
    }
}
