/*
 * A plain holder for a list of issuer common names and several address strings, with no checks on
 * assignment. Ports are kept as strings, so nothing here parses or validates them.
 */
namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
	public class CA
	{
		/// <summary>
		/// Null until set; the property returns this same array, so a caller's changes to it show
		/// here.
		/// </summary>
		private string[] _issuerCNs;
		private string _address;
		private string _ocspAccessPointAddress;
		private string _ocspAccessPointPort;
		private string _cmpAddress;
		private string _tspAddress;
		private string _tspAddressPort;

		public CA()
		{
		}

		public string[] issuerCNs
		{
			get
			{
				return _issuerCNs;
			}
			set
			{
				_issuerCNs = value;
			}
		}

		public string address
		{
			get
			{
				return _address;
			}
			set
			{
				_address = value;
			}
		}

		public string ocspAccessPointAddress
		{
			get
			{
				return _ocspAccessPointAddress;
			}
			set
			{
				_ocspAccessPointAddress = value;
			}
		}

		public string ocspAccessPointPort
		{
			get
			{
				return _ocspAccessPointPort;
			}
			set
			{
				_ocspAccessPointPort = value;
			}
		}

		public string cmpAddress
		{
			get
			{
				return _cmpAddress;
			}
			set
			{
				_cmpAddress = value;
			}
		}

		public string tspAddress
		{
			get
			{
				return _tspAddress;
			}
			set
			{
				_tspAddress = value;
			}
		}
		public string tspAddressPort
		{
			get
			{
				return _tspAddressPort;
			}
			set
			{
				_tspAddressPort = value;
			}
		}
	}
}
