using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.IIS
{
	/// <summary>
	/// Takes a PFX certificate for the IIS site into the machine's personal store. Its password
	/// travels scrambled with this uploader's RSA public key (as PasswordHelper does for XSP).
	/// </summary>
	internal class SecureCertificateUploader : Dravodor.TemplateLibrary.DisposableMarshalByRefObject, ISecureCertificateUploader
	{
		private readonly RSACryptoServiceProvider _RSA;

		public SecureCertificateUploader()
		{
			_RSA = (RSACryptoServiceProvider)RSA.Create(ScramblingAlgorithmName);
			_RSA.PersistKeyInCsp = false;
		}

		public string ScramblingAlgorithmName
		{
			get { return "RSA"; }
		}

		public string ScramblingKeyXmlString
		{
			get { return _RSA.ToXmlString(false); }
		}

		public void UploadCertificate(byte[] certificate, byte[] password)
		{
			string descrambled = password == null || password.Length == 0 ? null : Encoding.UTF8.GetString(_RSA.Decrypt(password, false));
			var x509 = new X509Certificate2(certificate, descrambled, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);
			var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
			store.Open(OpenFlags.ReadWrite);
			try
			{
				store.Add(x509);
			}
			finally
			{
				store.Close();
			}
		}
	}
}
