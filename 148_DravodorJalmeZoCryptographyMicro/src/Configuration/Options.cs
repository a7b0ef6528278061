/*
 * Keeps the chosen signing certificate as a serial number in the shared persisted settings. On
 * demand it resolves that number back to a certificate from the current user's store and caches
 * the match.
 */
using System;
using Dravodor.JalmeZo.Cryptography.Storage;
using System.Security.Cryptography.X509Certificates;

namespace Dravodor.JalmeZo.Cryptography.Microsoft.Configuration
{
    class Options
    {
        public static readonly string CertSerialNumber = "CertSerialNumber";
		
        public Options()
		{
			// Reloads the shared settings each time an Options is created, so a new instance sees
			// the last saved serial number.
			StorableSettings.Instance.Load();
		}

		X509Certificate2 _Certificate;

		public X509Certificate2 Certificate
		{
			get
			{
				if (!this.IsConfigured)
				{
					return null;
				}
				// Searches only when nothing is cached. If no certificate has the saved serial
				// number, null is returned and the search repeats on the next read.
				if (this._Certificate == null)
				{
					X509Store _Store = new X509Store(StoreLocation.CurrentUser);
					_Store.Open(OpenFlags.OpenExistingOnly);
					try
					{
						foreach (X509Certificate2 certificate in _Store.Certificates)
						{
							if (certificate.SerialNumber == StorableSettings.Instance.Value.CertSerialNumber)
							{
								this._Certificate = certificate;
								break;
							}
						}
					}
					finally
					{
						_Store.Close();
					}
				}
				return this._Certificate;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				// Caches the certificate and saves its serial number immediately.
				this._Certificate = value;
				StorableSettings.Instance.Value.CertSerialNumber = value.SerialNumber;
                StorableSettings.Instance.Save();
			}
		}

		public bool IsConfigured
		{
			get { return !string.IsNullOrEmpty(StorableSettings.Instance.Value.CertSerialNumber); }
		}

		public void Reset()
		{
			// An empty serial number makes IsConfigured false. The cached certificate is not
			// cleared, but the getter hides it because it checks IsConfigured first.
			StorableSettings.Instance.Value.CertSerialNumber = string.Empty;
            StorableSettings.Instance.Save();
		}

		
	}

}
