// Replacement for mage.exe (the .NET Framework SDK's Manifest Generation and Editing Tool), written from its caller
// (part 226, SetupForm._SignWithMage): the command line "-Sign <manifest> -CertFile <pfx file> [-Password <password>]"
// (option names in any case, "-" or "/") signs the manifest with the certificate (ManifestSigner) and writes it back.
// Output as the SDK tool's: "<manifest> successfully signed", else the error, and exit code 1. The output is written in
// code page 866, the one SetupForm reads it in (the console page of the Russian Windows the tool ran on).
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;

namespace Mage
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var output = new StreamWriter(Console.OpenStandardOutput(), Encoding.GetEncoding(866)) { AutoFlush = true };
            try
            {
                string manifestFile = null, certificateFile = null, password = null;
                for (int i = 0; i < args.Length; i++)
                {
                    string option = args[i].TrimStart('-', '/').ToLowerInvariant();
                    if (args[i].Length == option.Length || i + 1 == args.Length)
                        throw new ArgumentException("Unrecognized or incomplete argument: " + args[i]);
                    string value = args[++i];
                    switch (option)
                    {
                        case "sign": manifestFile = value; break;
                        case "certfile": certificateFile = value; break;
                        case "password": password = value; break;
                        default: throw new ArgumentException("Unsupported option: " + args[i - 1]);
                    }
                }
                if (manifestFile == null || certificateFile == null)
                    throw new ArgumentException("Usage: mage -Sign <manifest> -CertFile <pfx file> [-Password <password>]");

                var certificate = new X509Certificate2(certificateFile, password ?? string.Empty, X509KeyStorageFlags.Exportable);
                if (!certificate.HasPrivateKey)
                    throw new InvalidOperationException("The certificate file \"" + certificateFile + "\" holds no private key.");

                var manifest = new XmlDocument { PreserveWhitespace = true };
                manifest.Load(manifestFile);
                ManifestSigner.Sign(manifest, certificate);
                manifest.Save(manifestFile);

                output.WriteLine(Path.GetFileName(manifestFile) + " successfully signed");
                return 0;
            }
            catch (Exception e)
            {
                output.WriteLine("Error: " + e.Message);
                return 1;
            }
        }
    }
}
