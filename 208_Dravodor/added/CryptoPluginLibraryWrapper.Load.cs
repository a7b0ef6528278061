using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.Messaging.CryptoPluginWrap
{
	/// <summary>
	/// The members of ICryptoPluginLibraryWrapper that the wrapper's file lacks; each hands the call to the native library.
	/// </summary>
	public partial class CryptoPluginLibraryWrapper
	{
		public virtual unsafe int LoadPlugins(string libraryDLLName, string profileName, uint outlookVersion)
		{
			return CryptoPluginsManagerFunctions.LoadPlugins(this._CryptoPluginLibrary, libraryDLLName, profileName, outlookVersion);
		}

		public virtual unsafe void ShowSettings(IntPtr hWnd, uint flags, string profileName)
		{
			CryptoPluginsManagerFunctions.ShowSettings(this._CryptoPluginLibrary, hWnd, flags, profileName, null);
		}

		public virtual unsafe void ShowSettingsEx(IntPtr hWnd, uint flags, string profileName, Dictionary<CryptoPlugin.ShowSettingsParamNames, string> exParams)
		{
			// The native side keys the extra values by the number of their name.
			Dictionary<int, string> nativeParams = new Dictionary<int, string>();
			if (exParams != null)
			{
				foreach (KeyValuePair<CryptoPlugin.ShowSettingsParamNames, string> exParam in exParams)
				{
					nativeParams[(int)exParam.Key] = exParam.Value;
				}
			}
			CryptoPluginsManagerFunctions.ShowSettings(this._CryptoPluginLibrary, hWnd, flags, profileName, nativeParams);
		}
	}
}
