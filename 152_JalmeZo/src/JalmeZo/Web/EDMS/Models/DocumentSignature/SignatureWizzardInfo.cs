/*
 * Wizard data passed to ExpandSignature: the document, executor and signature OIDs as strings, and
 * whether to copy the first signature.
 */
using System.Web;

namespace JalmeZo.Web.EDMS.Models.DocumentSignature
{
    public class SignatureWizzardInfo
    {
        public string DocumentOID { get; set; }

        public string[] ExecutorsOIDs { set; get; }

        public string[] SignaturesOIDs { set; get; }

        public bool ApplyToAllExecutors { set; get; }
    }
}
