/*
 * Reads, writes and deletes the HTTPS certificate file used by XSP. Loading opens the file at the
 * path locator's certificate path with the password kept in the settings object, so the file and
 * that password must match for the certificate to load.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using global::System.IO;
using XSPIO = Dravodor.JalmeZo.ExternalModules.WebXsp.IO;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp
{
	internal class CertificateManager
	{
		XSPIO.PathLocator _PathLocator;
		WebConfiguration _WebConfiguration;

		public CertificateManager(XSPIO.PathLocator pathLocator, WebConfiguration webConfiguration)
		{
			this._PathLocator = pathLocator;
			this._WebConfiguration = webConfiguration;
		}
		public HTTPSCertificateState CertificateState
		{
			get
			{
				// NotExist means there is no file, and Exists means at least one certificate was
				// imported. DontLoad covers an import that throws, such as one given a wrong
				// password, and an import that yields an empty collection.
				if (!File.Exists(this._PathLocator.CertFilePath))
					return HTTPSCertificateState.NotExist;
				try
				{
					X509Certificate2Collection certs = new X509Certificate2Collection();
					certs.Import(this._PathLocator.CertFilePath, this._WebConfiguration.HTTPSCertPassword, X509KeyStorageFlags.PersistKeySet);
					if (certs.Count > 0)
						return HTTPSCertificateState.Exists;
				}
				catch(Exception)
				{
				}
				return HTTPSCertificateState.DontLoad;
			}
		}
		public X509Certificate2 XspCertificate
		{
			get
			{
				if (!File.Exists(this._PathLocator.CertFilePath))
					return null;
				try
				{
					X509Certificate2Collection certs = new X509Certificate2Collection();
					// The file and the password are read afresh on each access, and only the first
					// certificate in the file is returned.
					certs.Import(this._PathLocator.CertFilePath, this._WebConfiguration.HTTPSCertPassword, X509KeyStorageFlags.PersistKeySet);
					if (certs.Count > 0)
						return certs[0];
				}
				catch (Exception)
				{
				}
				return null;
			}
		}
		public byte[] XspCertificateFile
		{
			get
			{
				if (File.Exists(this._PathLocator.CertFilePath))
					return File.ReadAllBytes(this._PathLocator.CertFilePath);
				return null;
			}
			set
			{
				// A null or empty array is ignored, so the setter never empties the file. The
				// stored password is left as it is.
				if (value != null && value.Length > 0)
				{
					File.WriteAllBytes(this._PathLocator.CertFilePath, value);
				}
			}

		}
		public void DeleteCertificate()
		{
			try
			{
				// File.Delete does not throw for a missing file. If the delete does fail, the
				// password is not cleared, and the error is traced and rethrown.
				System.IO.File.Delete(this._PathLocator.CertFilePath);
				this._WebConfiguration.ClearCertificatePassword();
			}
			catch (Exception e)
			{
				TraceSources.Main.Instance.TraceError(e.ToString());
				throw;
			}
		}
	}
}
