using System;
using System.Collections.Generic;


namespace Dravodor.JalmeZo.Messaging.CryptoPluginWrap
{
	/// <summary>
	/// Wraps one native plugin library by pointer; the native library must stay alive while this
	/// wrapper or its plugins are used.
	/// </summary>
	public class CryptoPluginLibraryWrapper : CryptoPlugin.ICryptoPluginLibraryWrapper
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

				// Walks the native vector from its first to its last element, shifting the byte
				// distance right by 4, which assumes each plugin entry is 16 bytes. For example, a
				// 48-byte span gives 3 plugins.
				for (pluginIndex = 0, pluginPtr = (global::CryptoPlugin*)pluginCollectionStd->_Myfirst;
					pluginIndex < ((Int32)pluginCollectionStd->_Mylast - (Int32)pluginCollectionStd->_Myfirst >> 4);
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
