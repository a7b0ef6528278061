using System.Diagnostics.CodeAnalysis;

namespace Dravodor.JalmeZo.Messaging.CryptoPluginWrap
{
	/// <summary>
	/// A lazily created singleton over the one native plugins manager.
	/// </summary>
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "WHITELISTED")]
	public partial class CryptoPluginsManagerWrapper : CryptoPlugin.ICryptoPluginsManagerWrapper
	{
		static CryptoPluginsManagerWrapper _CryptoPluginsManagerWrapper = null;

		unsafe private CryptoPluginsManager* _CryptoPluginsManager = null;

		/// <summary>
		/// Constructor
		/// </summary>
		unsafe private CryptoPluginsManagerWrapper(CryptoPluginsManager* cryptoPluginsManager)
		{
			this._CryptoPluginsManager = cryptoPluginsManager;
		}

		public static unsafe CryptoPluginsManagerWrapper Instance
		{
			get
			{
				// The null check is not locked, so two threads calling this together could each
				// create a wrapper; both would wrap the same native manager.
				if (CryptoPluginsManagerWrapper._CryptoPluginsManagerWrapper == null)
				{
					CryptoPluginsManagerWrapper._CryptoPluginsManagerWrapper = new CryptoPluginsManagerWrapper(CryptoPluginsManagerFunctions.Instance);
				}

				return CryptoPluginsManagerWrapper._CryptoPluginsManagerWrapper;
			}
		}

		/// <summary>
		/// Gets a value indicating that sign plugin was found
		/// </summary>
		public virtual unsafe bool IsSignPluginFound
		{
			get
			{
				return this._CryptoPluginsManager->isSignPluginFound;
			}
		}

		/// <summary>
		/// Gets a value indicating that encrypt plugin was found
		/// </summary>
		public virtual unsafe bool IsEncryptPluginFound
		{
			get
			{
				return this._CryptoPluginsManager->isEncryptPluginFound;
			}
		}

		/// <summary>
		/// Gets a value indicating that the plugins were loaded
		/// </summary>
		public virtual unsafe bool Loaded
		{
			get
			{
				return this._CryptoPluginsManager->loaded;
			}
		}

		/// <summary>
		/// Clears the native manager in place; the found and loaded flags then come from whatever
		/// state the native side keeps after clearing.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "WHITELISTED")]
		public virtual unsafe void Clear()
		{
			CryptoPluginsManagerFunctions.Clear(this._CryptoPluginsManager);
		}
	}
}
