/*
 * Bundles the action, result file name and source file ID that CreatePDF returns.
 */
namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    using System;

    public class PDFResult
    {
        public PDFActions Action { get; set; }
        public string ResultFileName { get; set; }
        public DS.OID SourceFileID { get; set; }
    }
}
