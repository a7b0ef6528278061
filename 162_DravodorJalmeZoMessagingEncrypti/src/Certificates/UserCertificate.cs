/*
 * Holds one recipient's address with the certificates found for it, as binary blobs or strings,
 * plus error texts keyed by string; the collections are created with the object and exposed only
 * through getters, so callers fill them in place.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Certificates
{
	public class UserCertificate
	{
		public HashSet<byte[]> BinaryCertificates {
			get {
				return this._BinaryCertificates;
			}
		}

		public HashSet<string> Certificates {
			get {
				return this._Certificates;
			}
		}

		public AddressDescription Address {
			get;
			set;
		}

		public Dictionary<string, string> CertificatesErrorDescription {
			get {
				return this._CertificatesErrorDescription;
			}
		}

		public UserCertificate()
		{
		}

		private Dictionary<string, string> _CertificatesErrorDescription = new Dictionary<string, string>();
		private HashSet<string> _Certificates = new HashSet<string>();
		private HashSet<byte[]> _BinaryCertificates = new HashSet<byte[]>();
	}
}
