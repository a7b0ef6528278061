using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.DigitalSignature.Sign;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using Xunit;

namespace Dravodor.JalmeZo.DigitalSignature.Tests
{
    public class SignatureTypeTests
    {
        // Attachments are signed with the attached-file signature type; no session is asked,
        // so none is given.
        [Fact]
        public void AttachmentCategoriesTakeTheAttachedFileType()
        {
            var signatureType = new SignatureType(null);

            Assert.True(DS.OIDExtensions.IsEquals(DSType.Objects.AttachedFileID,
                signatureType.GetAssociatedSignatureType(Attachment.CategoryOID)));
            Assert.True(DS.OIDExtensions.IsEquals(DSType.Objects.AttachedFileID,
                signatureType.GetAssociatedSignatureType(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.AttachedFile.Category.OID)));
        }
    }
}
