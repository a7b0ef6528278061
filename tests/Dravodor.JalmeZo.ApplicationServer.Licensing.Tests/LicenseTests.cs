using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Xunit;

public class LicenseTests
{
    const string Body =
        "<JalmeZoApplicationServerLicense xmlns='http://www.vendor.example/JalmeZo/ApplicationServer/License'>" +
        "<ID>6f1c2b8e-3d0a-4f43-9a55-0e1f2a3b4c5d</ID><Type>Test</Type>{0}" +
        "<SchemaExtendingAllowed>false</SchemaExtendingAllowed></JalmeZoApplicationServerLicense>";

    // A throwaway key signs the document as a licence issuer would; it is valid for nothing else.
    static XmlDocument Signed(RSA key, string extra = "")
    {
        var doc = new XmlDocument();
        doc.LoadXml(string.Format(Body, extra));
        var signed = new SignedXml(doc) { SigningKey = key };
        var reference = new Reference("");
        reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
        signed.AddReference(reference);
        signed.ComputeSignature();
        doc.DocumentElement.AppendChild(doc.ImportNode(signed.GetXml(), true));
        return doc;
    }

    [Fact]
    public void LicenceSignedWithAnotherKeyIsRefused()
    {
        using (var issuer = new RSACryptoServiceProvider(1024))
        using (var other = new RSACryptoServiceProvider(1024))
        {
            var doc = Signed(issuer);
            Assert.Throws<LicenseException>(() => License.FromXml(doc, other.ToXmlString(false)));
        }
    }

    [Fact]
    public void UnsignedLicenceIsRefused()
    {
        using (var key = new RSACryptoServiceProvider(1024))
        {
            var doc = new XmlDocument();
            doc.LoadXml(string.Format(Body, ""));
            Assert.Throws<LicenseException>(() => License.FromXml(doc, key.ToXmlString(false)));
        }
    }

    [Fact]
    public void TrialDaysWithTrialSignaturesAreInadmissible()
    {
        using (var key = new RSACryptoServiceProvider(1024))
        {
            var doc = Signed(key, "<MaxTrialDays>30</MaxTrialDays><TrialSolutionSignatureAllowed>true</TrialSolutionSignatureAllowed>");
            var error = Assert.Throws<ApplicationException>(() => License.FromXml(doc, key.ToXmlString(false)));
            Assert.IsType<ApplicationException>(error.InnerException);
        }
    }

    [Fact]
    public void ModuleExpiryDateIsReadAsUtc()
    {
        using (var key = new RSACryptoServiceProvider(1024))
        {
            var doc = Signed(key, "<Info><Archive expireDate='2030-01-31'>on</Archive></Info>");
            var licence = License.FromXml(doc, key.ToXmlString(false));
            Assert.Equal(new DateTime(2030, 1, 31, 0, 0, 0, DateTimeKind.Utc), licence.Info["Archive"].ExpireDate.ToUniversalTime());
            Assert.Equal("on", licence.Info["Archive"].Value);
        }
    }
}
