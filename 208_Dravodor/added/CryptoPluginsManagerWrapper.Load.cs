using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.Messaging.CryptoPluginWrap
{
	/// <summary>
	/// The members of ICryptoPluginsManagerWrapper that the wrapper's file lacks: loading the plug-ins of a profile and
	/// the libraries found, each wrapped by pointer as the library wrapper wraps its plug-ins.
	/// </summary>
	public partial class CryptoPluginsManagerWrapper
	{
		public virtual unsafe int Load(string pcszProfileName, uint outlookVersion)
		{
			return CryptoPluginsManagerFunctions.Load(this._CryptoPluginsManager, pcszProfileName, outlookVersion);
		}

		public virtual unsafe List<CryptoPlugin.ICryptoPluginLibraryWrapper> Libraries
		{
			get
			{
				std_vector* libraryCollectionStd = &this._CryptoPluginsManager->libraries;
				List<CryptoPlugin.ICryptoPluginLibraryWrapper> libraryCollectionList = new List<CryptoPlugin.ICryptoPluginLibraryWrapper>();

				for (CryptoPluginLibrary* libraryPtr = (CryptoPluginLibrary*)libraryCollectionStd->_Myfirst;
					libraryPtr < (CryptoPluginLibrary*)libraryCollectionStd->_Mylast;
					++libraryPtr)
				{
					libraryCollectionList.Add(new CryptoPluginLibraryWrapper(libraryPtr));
				}

				return libraryCollectionList;
			}
		}
	}
}
