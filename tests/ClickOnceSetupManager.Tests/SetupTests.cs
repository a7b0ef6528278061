using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Xunit;

namespace ClickOnceSetupManager.Tests
{
    /// <summary>
    /// The setup job on a ClickOnce folder made here: SetupForm points the deployment manifest at its network folder and
    /// has mage.exe (stubs/mage here) sign it with the publisher's certificate beside the program.
    /// </summary>
    public class SetupTests : IDisposable
    {
        private const string Password = "pass \"word\"";

        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "clickonce-setup-" + Guid.NewGuid().ToString("N"));
        private readonly string _Program;
        private readonly string _Manifest;

        public SetupTests()
        {
            // The program's folder, with the publisher's certificate beside it, and the published application's folder.
            _Program = Path.Combine(_Folder, "ClickOnceSetupManager");
            Directory.CreateDirectory(_Program);
            string build = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "ClickOnceSetupManager");
            foreach (string file in Directory.GetFiles(build))
                File.Copy(file, Path.Combine(_Program, Path.GetFileName(file)));
            File.Copy(typeof(SetupTests).Assembly.Location, Path.Combine(_Program, "ClickOnceSetupManager.Tests.dll"));
            Run("openssl", "req -x509 -newkey rsa:2048 -sha256 -nodes -days 30 -subj \"/CN=Test Publisher\" -keyout key.pem -out cert.pem", _Folder);
            Run("openssl", "pkcs12 -export -inkey key.pem -in cert.pem -out \"" + Path.Combine(_Program, "publisher.pfx")
                + "\" -passout \"pass:" + Password.Replace("\"", "\\\"") + "\" -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1", _Folder);

            string site = Path.Combine(_Folder, "Publish");
            Directory.CreateDirectory(site);
            _Manifest = Path.Combine(site, "JalmeZo.application");
            File.WriteAllText(_Manifest,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"
                + "<asmv1:assembly manifestVersion=\"1.0\" xmlns:asmv1=\"urn:schemas-microsoft-com:asm.v1\" xmlns=\"urn:schemas-microsoft-com:asm.v2\" xmlns:dsig=\"http://www.w3.org/2000/09/xmldsig#\">\n"
                + "  <assemblyIdentity name=\"JalmeZo.application\" version=\"1.0.0.1\" publicKeyToken=\"0000000000000000\" language=\"neutral\" processorArchitecture=\"msil\" xmlns=\"urn:schemas-microsoft-com:asm.v1\" />\n"
                + "  <description asmv2:publisher=\"Dravodor\" asmv2:product=\"JalmeZo\" xmlns=\"urn:schemas-microsoft-com:asm.v1\" xmlns:asmv2=\"urn:schemas-microsoft-com:asm.v2\" />\n"
                + "  <deployment install=\"true\">\n"
                + "    <deploymentProvider codebase=\"http://build-machine/JalmeZo.application\" />\n"
                + "  </deployment>\n"
                + "</asmv1:assembly>\n");
        }

        public void Dispose()
        {
            Directory.Delete(_Folder, true);
        }

        [Fact]
        public void SetupPointsTheManifestAtTheNetworkFolderAndSignsIt()
        {
            string[] output = Run("mono", "ClickOnceSetupManager.Tests.dll \"" + _Manifest + "\" \"" + Password.Replace("\"", "\\\"") + "\"", _Program);

            // The address SetupForm proposes for a .application; the result label turns green; mage's own words.
            Assert.Equal("file://MyServer/ClientClickOnce/JalmeZo.application", output[0]);
            Assert.Equal("DarkGreen", output[1]);
            Assert.Contains("JalmeZo.application successfully signed", output[2]);

            var manifest = new XmlDocument { PreserveWhitespace = true };
            manifest.Load(_Manifest);
            var ns = new XmlNamespaceManager(manifest.NameTable);
            ns.AddNamespace("asm", "urn:schemas-microsoft-com:asm.v1");
            ns.AddNamespace("asmv2", "urn:schemas-microsoft-com:asm.v2");
            ns.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);
            ns.AddNamespace("r", "urn:mpeg:mpeg21:2003:01-REL-R-NS");
            Assert.Equal("file://MyServer/ClientClickOnce/JalmeZo.application",
                manifest.SelectSingleNode("asm:assembly/asmv2:deployment/asmv2:deploymentProvider/@codebase", ns).Value);
            var certificate = new X509Certificate2(Path.Combine(_Program, "publisher.pfx"), Password);
            Assert.Equal("CN=Test Publisher", manifest.SelectSingleNode("asm:assembly/asmv2:publisherIdentity/@name", ns).Value);
            Assert.NotEqual("0000000000000000", manifest.SelectSingleNode("asm:assembly/asm:assemblyIdentity/@publicKeyToken", ns).Value);

            // Both signatures hold, with the publisher's key: the manifest's and the licence's inside it.
            RegisterClickOnceSignatureNames();
            var signature = (XmlElement)manifest.SelectSingleNode("asm:assembly/ds:Signature[@Id='StrongNameSignature']", ns);
            Assert.True(Verify(manifest, signature, certificate));
            var licence = new XmlDocument { PreserveWhitespace = true };
            licence.LoadXml(signature.SelectSingleNode(".//r:license", ns).OuterXml);
            Assert.True(Verify(licence, (XmlElement)licence.SelectSingleNode("//ds:Signature[@Id='AuthenticodeSignature']", ns), certificate));

            // A manifest changed after signing no longer passes.
            manifest.SelectSingleNode("asm:assembly/asmv2:deployment/asmv2:deploymentProvider/@codebase", ns).Value = "file://Other/JalmeZo.application";
            Assert.False(Verify(manifest, signature, certificate));
        }

        [Fact]
        public void WithAWrongPasswordTheNewAddressStaysUnsigned()
        {
            string[] output = Run("mono", "ClickOnceSetupManager.Tests.dll \"" + _Manifest + "\" wrong", _Program);

            Assert.Equal("Red", output[1]);
            Assert.StartsWith("Error", output[2]);
            string manifest = File.ReadAllText(_Manifest);
            Assert.Contains("codebase=\"file://MyServer/ClientClickOnce/JalmeZo.application\"", manifest);
            Assert.DoesNotContain("Signature", manifest);
        }

        [Fact]
        public void AnHttpsAddressIsTakenAndSigned()
        {
            string[] output = Run("mono", "ClickOnceSetupManager.Tests.dll \"" + _Manifest + "\" \"" + Password.Replace("\"", "\\\"") + "\" https://MyServer/ClientClickOnce/JalmeZo.application", _Program);

            Assert.Equal("DarkGreen", output[1]);
            Assert.Contains("codebase=\"https://MyServer/ClientClickOnce/JalmeZo.application\"", File.ReadAllText(_Manifest));
        }

        /// <summary>ClickOnce names RSA-SHA256 and SHA-256 in the xmldsig namespace: the framework's implementations under those names.</summary>
        private static void RegisterClickOnceSignatureNames()
        {
            CryptoConfig.AddAlgorithm(typeof(RsaSha256), "http://www.w3.org/2000/09/xmldsig#rsa-sha256");
            CryptoConfig.AddAlgorithm(typeof(SHA256Managed), "http://www.w3.org/2000/09/xmldsig#sha256");
        }

        public class RsaSha256 : SignatureDescription
        {
            public RsaSha256()
            {
                KeyAlgorithm = typeof(RSA).FullName;
                DigestAlgorithm = typeof(SHA256Managed).FullName;
                DeformatterAlgorithm = typeof(RSAPKCS1SignatureDeformatter).FullName;
            }

            public override AsymmetricSignatureDeformatter CreateDeformatter(AsymmetricAlgorithm key)
            {
                var deformatter = new RSAPKCS1SignatureDeformatter(key);
                deformatter.SetHashAlgorithm("SHA256");
                return deformatter;
            }
        }

        private static bool Verify(XmlDocument document, XmlElement signature, X509Certificate2 certificate)
        {
            var signedXml = new SignedXml(document);
            signedXml.LoadXml(signature);
            return signedXml.CheckSignature(certificate.GetRSAPublicKey());
        }

        private static string[] Run(string program, string arguments, string folder)
        {
            var start = new ProcessStartInfo(program, arguments)
            {
                WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            start.EnvironmentVariables["HOME"] = folder;
            using (Process process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEndAsync();
                var error = process.StandardError.ReadToEndAsync();
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                    throw new TimeoutException(program + " " + arguments);
                }
                Assert.True(process.ExitCode == 0, program + " " + arguments + ": " + output.Result + error.Result);
                return output.Result.Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
            }
        }
    }
}
