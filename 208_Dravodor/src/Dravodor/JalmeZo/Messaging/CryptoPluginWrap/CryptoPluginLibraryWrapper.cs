using System;
using System.Collections.Generic;


namespace Dravodor.JalmeZo.Messaging.CryptoPluginWrap
{
	/// <summary>
	/// Wraps one native plugin library by pointer; the native library must stay alive while this
	/// wrapper or its plugins are used.
	/// </summary>
	public partial class CryptoPluginLibraryWrapper : CryptoPlugin.ICryptoPluginLibraryWrapper
	{
		unsafe protected CryptoPluginLibrary* _CryptoPluginLibrary = null;

		unsafe public CryptoPluginLibraryWrapper(CryptoPluginLibrary* cryptoPluginLibrary)
		{
			this._CryptoPluginLibrary = cryptoPluginLibrary;
		}

		unsafe public virtual void ReloadPlugins()
		{
			CryptoPluginsManagerFunctions.ReloadPlugins(this._CryptoPluginLibrary);
		}

		unsafe public virtual List<CryptoPlugin.ICryptoPluginWrapper> Plugins
		{
			get 
			{
				Int32 pluginIndex;
				global::CryptoPlugin* pluginPtr;

				std_vector* pluginCollectionStd = &this._CryptoPluginLibrary->plugins;
				List<CryptoPlugin.ICryptoPluginWrapper> pluginCollectionList = new List<CryptoPlugin.ICryptoPluginWrapper>();

				// Walks the native vector from its first to its last element, dividing the byte
				// distance by the size of a plugin entry (16 bytes in a 32-bit process, where the count
				// was a shift right by 4). For example, a 48-byte span there gives 3 plugins.
				for (pluginIndex = 0, pluginPtr = (global::CryptoPlugin*)pluginCollectionStd->_Myfirst;
					pluginIndex < ((Int32)pluginCollectionStd->_Mylast - (Int32)pluginCollectionStd->_Myfirst) / sizeof(global::CryptoPlugin);
					++pluginIndex, ++pluginPtr)
				{
					// Each wrapper points straight at the vector element, so reloading the plugins
					// can leave earlier wrappers pointing at stale memory.
					CryptoPluginWrapper pluginMSR = new CryptoPluginWrapper(pluginPtr);
					pluginCollectionList.Add(pluginMSR);
				}

				return pluginCollectionList;
			}
		}

		unsafe public virtual bool IsSignPluginFound
		{
			get
			{
				return this._CryptoPluginLibrary->isSignPluginFound;
			}
		}

		unsafe public virtual bool IsEncryptPluginFound
		{
			get 
			{
				return this._CryptoPluginLibrary->isEncryptPluginFound;
			}
		}

		unsafe public virtual string LibraryDLLName
		{
			get 
			{
				return new string(this._CryptoPluginLibrary->DLLName);
			}
		}
	}
}
