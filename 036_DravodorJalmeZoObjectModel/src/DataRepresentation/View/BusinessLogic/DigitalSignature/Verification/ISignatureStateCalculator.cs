/*
 * Stores and returns a signature state and description text per object ID, and maps each
 * SignatureState to an image.
 */
using System;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Verification
{
    public interface ISignatureStateCalculator
    {
        void SetState(DS.OID objId, SignatureState state, String descriptionText);
        SignatureState GetState(DS.OID objId, out string descriptionText);
        Image GetStateImage(SignatureState state);
    }
}
