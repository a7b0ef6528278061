/*
 * Verification states with fixed values; None is zero, so it is the default.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Verification
{
    public enum SignatureState
    {
        None = 0,
        Valid = 1,
        Invalid = 2,
        CheckProcessing = 3
    }
}
