/*
 * Extends the module description with site URL, version, auto-configuration hash and license keys,
 * each guarded like the base properties by locking the instance; base and derived properties lock
 * the same object, so they share one lock.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules
{
	/// <summary>
	/// Extends the external module information with site, version,
	/// auto configuration and license data.
	/// </summary>
	[Serializable]
	public class ExternalModuleInformation2 : ExternalModuleInformation
	{
		
		private string _SiteURL;
		private string _Version;
		private string _AutoConfigHash;
		private string[] _LicenseKeys;

		public string SiteURL
		{
			get
			{
				lock (this)
				{
					return _SiteURL;
				}
			}
			set
			{
				lock (this)
				{
					_SiteURL = value;
				}
			}
		}

		public string Version
		{
			get
			{
				lock (this)
				{
					return _Version;
				}
			}
			set
			{
				lock (this)
				{
					_Version = value;
				}
			}
		}

		public string AutoConfigHash
		{
			get
			{
				lock (this)
				{
					return _AutoConfigHash;
				}
			}
			set
			{
				lock (this)
				{
					_AutoConfigHash = value;
				}
			}
		}

		/// <summary>
		/// The lock covers only storing or reading the array reference; the getter returns the
		/// stored array itself, not a copy.
		/// </summary>
		public string[] LicenseKeys
		{
			get
			{
				lock (this)
				{
					return _LicenseKeys;
				}
			}
			set
			{
				lock (this)
				{
					_LicenseKeys = value;
				}
			}
		}

		public ExternalModuleInformation2()
		{ }
	}

}
