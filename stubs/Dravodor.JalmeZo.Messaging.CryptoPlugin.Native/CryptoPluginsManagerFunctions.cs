// Stand-in for the native half of the mail crypto plug-in add-on (part 208, Dravodor.JalmeZo.Messaging.CryptoPlugin, a mixed
// native/managed library), written from the calls of 208's wrappers, with only what they use.
// The native functions of the manager and of fpkplugin.dll. The native code is not present on this machine: each call fails
// as a call into an absent native library does.
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.Messaging.CryptoPluginWrap
{
	public static unsafe class CryptoPluginsManagerFunctions
	{
		static DllNotFoundException _Absent(string library)
		{
			return new DllNotFoundException(string.Format("Unable to load DLL '{0}': The specified module could not be found.", library));
		}

		/// <summary>The process's one native manager.</summary>
		public static CryptoPluginsManager* Instance
		{
			get { throw _Absent("Dravodor.JalmeZo.Messaging.CryptoPlugin (native crypto plug-ins manager)"); }
		}

		public static int Load(CryptoPluginsManager* manager, string profileName, uint outlookVersion) { throw _Absent("Dravodor.JalmeZo.Messaging.CryptoPlugin (native crypto plug-ins manager)"); }
		public static void Clear(CryptoPluginsManager* manager) { throw _Absent("Dravodor.JalmeZo.Messaging.CryptoPlugin (native crypto plug-ins manager)"); }
		public static int LoadPlugins(CryptoPluginLibrary* library, string libraryDLLName, string profileName, uint outlookVersion) { throw _Absent(libraryDLLName); }
		public static void ReloadPlugins(CryptoPluginLibrary* library) { throw _Absent(new string(library->DLLName)); }
		public static void ShowSettings(CryptoPluginLibrary* library, IntPtr hWnd, uint flags, string profileName, IDictionary<int, string> exParams) { throw _Absent(new string(library->DLLName)); }

		public static int FpkSetParameter(int fpkHandle, int pluginHandle, string parameterName, IntPtr data, int dataSize) { throw _Absent("fpkplugin.dll"); }
		public static string FpkGetParameter(int fpkHandle, int pluginIndex, string parameterName, ref int resultValue) { throw _Absent("fpkplugin.dll"); }
		public static byte[] FpkGetParameterB(int fpkHandle, int pluginIndex, string parameterName, ref int resultValue) { throw _Absent("fpkplugin.dll"); }
		public static string FpkGetPluginName(int fpkHandle, int pluginIndex, out uint flag) { throw _Absent("fpkplugin.dll"); }
		public static int FpkUsePlugin(int fpkHandle, string pluginName, uint flag, string profileName, IntPtr hwnd, out int resultCode, out int extResultCode, out string description) { throw _Absent("fpkplugin.dll"); }
	}
}
