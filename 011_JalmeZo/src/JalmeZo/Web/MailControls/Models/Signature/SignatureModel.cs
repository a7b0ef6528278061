/*
 * Carries a signature OID string and a single-selection flag.
 */
namespace JalmeZo.Web.MailControls.Models.Signature
{
    public class SignatureModel
    {
        public string OID { get; set; }

        public bool SingleSelect { get; set; }
    }
}
