/*
 * Plain property bag holding the chosen source file, the requested PDF action, the footer, QR-text
 * and approval options, and the document's file map and global QR image settings. It has no logic,
 * so each value is whatever its creator assigned.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;

namespace Dravodor.JalmeZo.QRCodes.Plugin
{
    internal class PDFSettings
    {
        public DocumentFileInfo SourceFile { get; set; }

        public PDFActions Action { get; set; }

        public bool FooterOnEachPage { get; set; }

        public bool NotDisplayTextOnCode { get; set; }

        public bool AddListOfApproval { get; set; }

        public bool GenerateDigitalSignQRForAll { get; set; }

        public bool SingleQRDigitSign { get; set; }

        public string OrgName { get; set; }

        public Dictionary<string, object> AllFilesInDocument { get; set; }

        public IDataImageGenerationSettings QRGlobalSettings { get; set; }
    }
}
