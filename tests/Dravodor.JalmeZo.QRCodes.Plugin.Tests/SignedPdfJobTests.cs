using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.QRCodes.Plugin.Data;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileNameCompose;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.WordTemplate;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using MessagingSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Signatures = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using SEVSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using SX = System.Security.Cryptography.X509Certificates;
using DSType = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType;
using Registration = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Tests
{
    /// <summary>The QR codes plug-in with the business logic (134) and the "EDMS" module (034) in the server's embedded loader.</summary>
    public sealed class SignedPdfClient : Dravodor.JalmeZo.EDMS.Plugins.Tests.RoutingClient
    {
        public SignedPdfClient() : base("Dravodor.JalmeZo.QRCodes.Plugin")
        {
        }
    }

    // A document's PDF signed through 125's SignWithPDFGenerate, as the plug-in's "Sign and add signed PDF" command runs it once its
    // dialogs are answered: the PDF with the document's codes, made from its source PDF, is attached to the document through the EDMS
    // module's file manager, signed with the user's certificate (the default Microsoft provider), and the source is left out of SEV sends.
    public class SignedPdfJobTests : IClassFixture<SignedPdfClient>
    {
        readonly SignedPdfClient _Client;

        public SignedPdfJobTests(SignedPdfClient client)
        {
            _Client = client;
        }

        [Fact]
        public void TheSignedPdfsRegistrationDateIsTheDocumentsStoredOne()
        {
            // A registered document, as the signing commands hand it to the registration supply (the current time only for a missing date).
            var data = _Client.Session.Session.ObjectDataManager;
            var registered = new DateTime(2024, 3, 5, 10, 30, 0);
            DS.OID document = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(Registration.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Order " + Guid.NewGuid().ToString("N").Substring(0, 8), ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create("15/7", Registration.Document.Attributes.RegNumber.Tag),
                ObjectPropertyBuilder.Create(registered, Registration.Document.Attributes.RegDate.Tag));
            var registration = new DocumentRegistrationSupply(data) { ForceDateTimeNowAsRegistrationDate = true }.LoadFromDocument(document);
            Assert.Equal("15/7", registration.RegNumber);
            Assert.Equal(registered, registration.RegDate);
        }

        [Fact]
        public void ADocumentsSignedPdfIsAttachedToItAndSigned()
        {
            var session = _Client.Session;
            var data = session.Session.ObjectDataManager;
            DS.OID document = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Order " + Guid.NewGuid().ToString("N").Substring(0, 8), ObjectsSchema.PropertyTags.DisplayName));
            DS.OID source = data.CreateObject(document, MessagingSchema.Message.PR_MESSAGE_ATTACHMENTS,
                ObjectPropertyBuilder.Create(MessagingSchema.Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("order.pdf", ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create("order.pdf", MessagingSchema.Attachment.PR_ATTACH_LONG_FILENAME));
            using (var pdf = new PdfSharp.Pdf.PdfDocument())
            using (Stream body = data.UpdateBinaryStream(source, MessagingSchema.Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
            {
                pdf.AddPage();
                pdf.Save(body, false);
            }

            string keyPairs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "keypairs");
            string[] kept = Directory.Exists(keyPairs) ? Directory.GetFiles(keyPairs) : new string[0];
            // Mono's certificate store (BTLS) gives a certificate back without a private key one of whose CRT parameters begins with a
            // zero byte (a random 2048-bit key about once in forty): such a key is drawn again.
            RSACryptoServiceProvider key;
            RSAParameters parameters;
            do
            {
                key = new RSACryptoServiceProvider(2048);
                parameters = key.ExportParameters(true);
            }
            while (new[] { parameters.D, parameters.P, parameters.Q, parameters.DP, parameters.DQ, parameters.InverseQ }.Any(p => p[0] == 0));
            var stored = new Mono.Security.X509.X509Certificate(new Mono.Security.X509.X509CertificateBuilder(3)
            {
                SerialNumber = Guid.NewGuid().ToByteArray(), IssuerName = "CN=Signed PDF job test", SubjectName = "CN=Signed PDF job test",
                NotBefore = DateTime.Now.AddDays(-1), NotAfter = DateTime.Now.AddDays(30), SubjectPublicKey = key, Hash = "SHA256",
            }.Sign(key)) { RSA = key };
            Mono.Security.X509.X509StoreManager.CurrentUser.Open("MY", true).Import(stored);
            try
            {
                // What the attached-file signature type signs (the administrator's choice): the file's name; the signer's certificate,
                // chosen in the default (Microsoft) provider's configuration, which finds it with its key in the user's store.
                data.SetProperties(DSType.Objects.AttachedFileID, ObjectPropertyBuilder.Create(new[] { ObjectsSchema.AttributeUniqueNames.DisplayName }, DSType.Attributes.FieldsToBeSigned.Tag));
                using (var provider = new Dravodor.JalmeZo.Cryptography.Manager(session.Session).CreateDefaultProviderInstance())
                {
                    object options = provider.GetType().GetProperty("Options", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(provider);
                    options.GetType().GetProperty("Certificate").SetValue(options, new SX.X509Certificate2(stored.RawData));
                }
                // The plug-in's command on the document's window (its phantom form), once its dialogs are answered: the source PDF chosen,
                // the codes' settings the server's.
                IWindowForm window = _Client.OnUi(() => session.ViewSite.CreateFormManager().OpenForm(session, null, document, null, true));
                try
                {
                    _Client.WaitForWindow(window);
                    _Client.OnUi(() =>
                    {
                        var phantom = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>()
                            .Single(v => v.FormUniqueName == "Dravodor.JalmeZo.QRCodes.Plugin.PhantomInplaceForm").InplaceForm;
                        var files = new FilesSelectorReady(new DocumentFileInfo { FileID = source, FileName = "order.pdf" }, new Dictionary<string, object>(), new FileDigitSignPreload(session.Session));
                        var creator = new PDFWithQRCodeCreator(session, files, new TemplateFill(session, session.ViewSite, phantom), new UniqFileNameComposer(),
                            new SourceFileDownloader(data), new QRSettings(data), new DocumentRegistrationSupply(data));
                        using (var holder = session.OpenObject(document))
                            Assert.True(new SignWithPDFGenerate(session).GeneratePDF(creator, holder, null, false));
                    });
                }
                finally
                {
                    _Client.OnUi(() => window.Form.Close());
                }

                DS.OID[] attached = data.GetChildren(document, MessagingSchema.Message.PR_MESSAGE_ATTACHMENTS);
                Assert.Equal(2, attached.Length);
                DS.OID signedPdf = OIDs.Equals(attached[0], source) ? attached[1] : attached[0];
                Assert.EndsWith(".pdf", data.GetObjectDisplayName(signedPdf));
                var copy = new MemoryStream();
                using (Stream body = data.UpdateBinaryStream(signedPdf, MessagingSchema.Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read))
                    body.CopyTo(copy);
                Assert.True(copy.Length > 0);
                using (var pdf = PdfSharp.Pdf.IO.PdfReader.Open(new MemoryStream(copy.ToArray()), PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                    Assert.Equal(1, pdf.PageCount);
                Assert.Single(data.GetChildren(signedPdf, Signatures.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag));
                var leftOut = data.GetProperties(source, SEVSchema.AttachmentExt.Attributes.DontSendToSEV.Tag)[0];
                Assert.True(Tags.Equals(leftOut.PropertyTag, SEVSchema.AttachmentExt.Attributes.DontSendToSEV.Tag) && leftOut.Value.GetbVal());
            }
            finally
            {
                using (var provider = new Dravodor.JalmeZo.Cryptography.Manager(session.Session).CreateDefaultProviderInstance())
                {
                    object options = provider.GetType().GetProperty("Options", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(provider);
                    options.GetType().GetMethod("Reset").Invoke(options, null);
                }
                Mono.Security.X509.X509StoreManager.CurrentUser.Open("MY", true).Remove(stored);
                foreach (string keyPair in (Directory.Exists(keyPairs) ? Directory.GetFiles(keyPairs) : new string[0]).Except(kept))
                    File.Delete(keyPair);
            }
        }
    }
}
