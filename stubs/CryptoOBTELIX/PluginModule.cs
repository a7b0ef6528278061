// Stand-in for the native OBTELIX signing module (CryptoOBTELIX.dll) that the OBTELIX wrapper of part 199 (RenviLix.Wrapper)
// loads and signs with; written from the wrapper's signing call, made by provider 198 (Dravodor.JalmeZo.Cryptography.OBTELIX).
// It signs as the module does: a detached PKCS#7/CMS signature (SHA-256, with the signing time) of the data it is given, made by
// Mono's System.Security.Cryptography.Pkcs.SignedCms. The signer's certificate and private key are named by the environment
// setting OBTELIX_CERTIFICATE: the path of a PFX file (its password in OBTELIX_PASSWORD), or else the thumbprint of a certificate
// with its private key in the user's personal store (CurrentUser\My).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

namespace CryptoOBTELIX
{
	public static class PluginModule
	{
		/// <summary>Loads the module and returns its handle: none, as no native library is loaded (the wrapper frees none).</summary>
		public static IntPtr Load()
		{
			return IntPtr.Zero;
		}

		/// <summary>The signer's certificate with its private key, or null when none is named or found.</summary>
		static X509Certificate2 _Certificate()
		{
			string name = Environment.GetEnvironmentVariable("OBTELIX_CERTIFICATE");
			if (string.IsNullOrEmpty(name))
				return null;
			if (File.Exists(name))
				return new X509Certificate2(name, Environment.GetEnvironmentVariable("OBTELIX_PASSWORD") ?? string.Empty);
			var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			store.Open(OpenFlags.ReadOnly);
			try
			{
				foreach (X509Certificate2 certificate in store.Certificates.Find(X509FindType.FindByThumbprint, name, false))
					if (certificate.HasPrivateKey)
						return certificate;
				return null;
			}
			finally
			{
				store.Close();
			}
		}

		/// <summary>Signs data with the module's key; true on success.</summary>
		public static bool Sign(IntPtr module, byte[] data, out byte[] signature)
		{
			signature = null;
			X509Certificate2 certificate = _Certificate();
			if (certificate == null || !certificate.HasPrivateKey)
				return false;
			var cms = new SignedCms(new ContentInfo(data), true);
			var signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, certificate)
			{
				DigestAlgorithm = new Oid("2.16.840.1.101.3.4.2.1") // SHA-256
			};
			signer.SignedAttributes.Add(new Pkcs9SigningTime());
			cms.ComputeSignature(signer, true);
			signature = cms.Encode();
			return true;
		}
	}
}
