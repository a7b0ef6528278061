/*
 * Builds the per-recipient certificate list for a message by asking the CryptoCertificatesCenter
 * external module for the binary certificates of the addresses in the "to" list. It also looks up
 * a single certificate for one address. Load must run before Certificates is read, and each call
 * refills the list from one FindCertificates call. ServerOneSertificateLoader does the same lookup
 * through a session it is given, but accepts only an answer of exactly one certificate.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Certificates {
	public class ServerCertificatesLoader : ICertificatesLoader {
		#region public methods
		/// <summary>
		/// The certificates array is assumed to run parallel to "to": the entry at position x
		/// belongs to addressess[x]. If FindCertificates returns null, no certificates are loaded.
		/// </summary>
		public void Load(IObjectHolder messageObject, AddressDescription from, AddressDescription[] to) {
			// Clearing first means a null answer leaves the list empty rather than holding the
			// previous message's certificates.
			this._Certificates.Clear();
			// The message object must also implement ISessionHolder; any other object fails this
			// cast with an InvalidCastException.
			var _certificatesManager =
			(ICryptoCertificatesManager)((ISessionHolder)messageObject).Session.ExternalModuleManager.GetExternalModuleInterface(
						"CryptoCertificatesCenter",
						typeof(ICryptoCertificatesManager).FullName);
			List<string> addresses = new List<string>();

			foreach (AddressDescription address in to) {
				addresses.Add(address.Address);
			}
			string[] addressess = addresses.ToArray();

			byte[][][] certificates;
			_certificatesManager.FindCertificates(addressess, out certificates);
			if (certificates == null) {
				return;
			}
			int x = 0;
			foreach (var certificatesForSomeUser in certificates) {
				UserCertificate cert = new UserCertificate();
				// The address is rebuilt from the string with the fixed type "SSEC" rather than
				// reusing the caller's AddressDescription.
				cert.Address = new AddressDescription(addressess[x], "SSEC");
				foreach (var subCertificate in certificatesForSomeUser) {
					// BinaryCertificates is a HashSet of byte arrays, which compares by reference,
					// so two distinct arrays with equal bytes are both kept.
					cert.BinaryCertificates.Add(subCertificate);
				}
				this._Certificates.Add(cert);
				x++;
			}
		}
		#endregion
		#region properties
		public LoaderTypes LoaderType {
			get {
				return LoaderTypes.ByBinarySertificate;
			}
		}

		public IEnumerable<UserCertificate> Certificates {
			get {
				return this._Certificates;
			}
		}

		public IList<UserCertificate> ProblemCertificates {
			get {
				return this._ProblemCertificates;
			}
		}

		public Dictionary<string, string> RecipientsAdressesErrorsDescriptions {
			get {
				return this._RecipientsAdressesErrorsDescriptions;
			}
		}

		public string[] RealUserAddresses {
			get {
				// Returns a fresh array on each read, so callers cannot change the internal list
				// through it.
				return _RealUserAddresses.ToArray();
			}
		}

		public IEnumerable<string> RecipientsAddresses {
			get {
				return this._RecipientsCollection;
			}
		}

		#endregion
		#region fields
		private List<UserCertificate> _Certificates = new List<UserCertificate>();
		private List<UserCertificate> _ProblemCertificates = new List<UserCertificate>();
		private Dictionary<string, string> _RecipientsAdressesErrorsDescriptions = new Dictionary<string, string>();
		private readonly List<string> _RealUserAddresses = new List<string>();
		#endregion

		HashSet<string> _RecipientsCollection = new HashSet<string>();
	}
	internal class ServerOneSertificateLoader : IOneSertificateLoader {
		public ServerOneSertificateLoader(IJalmeZoSession session) {
			_JalmeZoSession = session;
		}
		private IJalmeZoSession _JalmeZoSession;

		public bool TryFind(string address, out byte[] sert) {
			// Set first so that every false return leaves the out value null.
			sert = null;
			var _certificatesManager =
				(ICryptoCertificatesManager)_JalmeZoSession.ExternalModuleManager.GetExternalModuleInterface(
							"CryptoCertificatesCenter",
							typeof(ICryptoCertificatesManager).FullName);
			List<string> addresses = new List<string>();

			addresses.Add(address);
			string[] addressess = addresses.ToArray();

			byte[][][] certificates;
			_certificatesManager.FindCertificates(addressess, out certificates);
			if (certificates == null) {
				return false;
			}
			// Only the shape [[cert]] is accepted: one address entry holding one certificate. An
			// answer such as [[a, b]] returns false with sert null, and so does an empty outer
			// array.
			if (certificates.Length != 1) {
				return false;
			}
			if (certificates[0].Length != 1) {
				return false;
			}
			sert = certificates[0][0];
			return true;
		}
	}
}
