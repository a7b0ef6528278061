/*
 * Declares a settable text description for a digital signature.
 */
using System;

namespace Dravodor.JalmeZo.DigitalSignature.Sign
{
    public interface IDigitalSignatureDescriptionSupplier
    {
        String Description { get; set; }
    }
}
