/*
 * Holds the values of an incoming document that the reply and receipt requests need;
 * IncomingFromEDIDocumentLoader fills it.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.FromEDI
{
    /// <summary>
    /// Incoming from EDI document
    /// </summary>
    internal class IncomingFromEDIDocument
    {

        public DS.OID DocumentID { get; set; }

        public string RegNumber { get; set; }
        public string DocCharCode { get; set; }
        public string Edrpou { get; set; }
        public string UniqueFileName { get; set; }
        public string Name { get; set; }
        public DS.OID ImageOID { get; set; }
        public DS.OID[] FilesIDs { get; set; }

        /// <summary>
        /// Stays null when the document has no stored version.
        /// </summary>
        public Nullable<long> DocVer { get; set; }

    }
}
