// Stand-in for the native half of the mail crypto plug-in add-on (part 208, Dravodor.JalmeZo.Messaging.CryptoPlugin, a mixed
// native/managed library), written from the calls of 208's wrappers, with only what they use.
// The native functions of the manager and of fpkplugin.dll, as on a machine where no native crypto plug-in library is installed:
// the one manager finds no plug-in libraries for a profile. The other calls (Clear, which nothing calls; a library's and
// fpkplugin.dll's, which nothing makes without a library) fail as a call into an absent native library does.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.Messaging.CryptoPluginWrap
{
	public static unsafe class CryptoPluginsManagerFunctions
	{
		static DllNotFoundException _Absent(string library)
		{
			return new DllNotFoundException(string.Format("Unable to load DLL '{0}': The specified module could not be found.", library));
		}

		static readonly CryptoPluginsManager* _Instance = _NewManager();

		static CryptoPluginsManager* _NewManager()
		{
			var manager = (CryptoPluginsManager*)Marshal.AllocHGlobal(sizeof(CryptoPluginsManager));
			*manager = new CryptoPluginsManager();
			return manager;
		}

		/// <summary>The process's one native manager (native memory, as the wrappers keep its address).</summary>
		public static CryptoPluginsManager* Instance
		{
			get { return _Instance; }
		}

		/// <summary>Finds the plug-in libraries of the profile: none is installed here, so the manager is loaded with no libraries.</summary>
		public static int Load(CryptoPluginsManager* manager, string profileName, uint outlookVersion)
		{
			manager->libraries = new std_vector();
			manager->isSignPluginFound = false;
			manager->isEncryptPluginFound = false;
			manager->loaded = true;
			return 0;
		}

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
