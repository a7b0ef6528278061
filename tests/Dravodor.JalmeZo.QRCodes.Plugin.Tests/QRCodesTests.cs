using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.QRCodes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage;
using Xunit;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Tests
{
    public class QRCodesTests
    {
        [Fact]
        public void SignatureCodeReadsBackAsSignerSerialAndValidity()
        {
            var image = new QRImageCreator().CreateImageWithDigitalSignatureInformation(DataImageSize.Size3, 0, 0,
                "Ivanov I.I.", "01AB", new DateTime(2024, 1, 2), new DateTime(2025, 1, 2));
            using (var bitmap = new Bitmap(new MemoryStream(image.Image)))
            {
                var result = new ZXing.BarcodeReader().Decode(bitmap);
                Assert.Equal("Ivanov I.I.; 01AB; 02.01.2024-02.01.2025", result.Text);
            }
        }

        [Fact]
        public void NoRegistrationCodeWithoutNumberAndDate()
        {
            Assert.Null(new QRImageCreator().CreateImageWithRegistrationInformation(DataImageSize.Size2, 0, 0,
                Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, null, DateTime.MinValue));
        }

        [Fact]
        public void AddToCardSetAfterAddToCardWithDeleteDoesNotDeleteTheSource()
        {
            using (var control = new Dravodor.JalmeZo.QRCodes.UI.PdfActionControl())
            {
                control.SelectedAction = PDFActions.AttachToDocumentCardAndDeleteBase;
                control.SelectedAction = PDFActions.AttachToDocumentCard;
                Assert.Equal(PDFActions.AttachToDocumentCard, control.SelectedAction);
            }
        }
    }
}
