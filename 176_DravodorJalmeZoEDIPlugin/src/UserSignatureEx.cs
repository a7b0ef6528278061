/*
 * Extends the EDI user signature with a settable selection flag.
 */
namespace Dravodor.JalmeZo.EDI.Plugin
{
    public class UserSignatureEx : ExternalModules.EDI.UserSignature
    {
        public bool Selected { get; set; }
    }
}
