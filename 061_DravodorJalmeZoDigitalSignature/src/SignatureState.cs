/*
 * Lists signature check states, including one for a check in progress.
 */
namespace Dravodor.JalmeZo.DigitalSignature
{
    public enum SignatureState
    {
        None = 0,
        Valid = 1,
        Invalid = 2,
        CheckProcessing = 3
    }
}
