/*
 * Serializable data carriers: an NPA document's Guid with its approval sheet PDF bytes, and a file
 * signature linking a file, its signature and the author.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    [Serializable]
    public class NPADocumentInfo
    {
        public String Guid { get; set; }
        public Byte[] ApprovalSheetPDF { get; set; }
    }

    [Serializable]
    public class FileSignature
    {
        public DS.OID FileID { get; set; }
        public String FileName { get; set; }

        public DS.OID SignatureID { get; set; }

        public DS.OID AuthorID { get; set; }
        public String AuthorName { get; set; }

        /// <summary>
        /// Null strings concatenate as empty, so a missing AuthorName gives " - act.pdf".
        /// </summary>
        public override string ToString()
        {
            return AuthorName + " - " + FileName;
        }
    }
}
