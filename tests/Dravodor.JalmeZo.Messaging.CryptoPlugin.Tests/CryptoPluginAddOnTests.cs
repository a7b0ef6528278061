using System;
using System.Runtime.InteropServices;
using Dravodor.JalmeZo.Messaging.CryptoPluginWrap;
using Xunit;
using Loader = Dravodor.JalmeZo.Messaging.CryptoPlugin;

namespace Dravodor.JalmeZo.Messaging.CryptoPlugin.Tests
{
	public class CryptoPluginAddOnTests
	{
		[Fact]
		public void The042Loader_FindsTheAddOnBesideIt_WhoseFpkPluginIsAbsent()
		{
			// 042 loads the add-on from the folder of its own assembly and hands out the add-on's plug-ins manager and FPK plug-in wrappers.
			Assert.IsType<CryptoPluginWrap.CryptoPluginsManagerWrapper>(Loader.CryptoPluginsManagerWrapper.Instance);
			Assert.IsType<FpkPluginWrapper.FpkPlugin>(Loader.FpkPlugin.Instance);
			int result = -1;
			var exception = Assert.Throws<DllNotFoundException>(() => Loader.FpkPlugin.Instance.GetParameter(1, 0, "GET_RESTREAM_DATA_RESULTS_ANSI", ref result));
			Assert.Contains("fpkplugin.dll", exception.Message);
		}

		[Fact]
		public unsafe void LibraryWrapper_ListsThePluginsOfALoadedLibrary()
		{
			// A library as the native manager lays it out: its name and a vector of two plug-ins.
			var memory = Marshal.AllocHGlobal(sizeof(CryptoPluginLibrary) + 2 * sizeof(global::CryptoPlugin));
			var strings = new[] { Marshal.StringToHGlobalUni("generic_provider.dll"), Marshal.StringToHGlobalUni("Signature"), Marshal.StringToHGlobalUni("SIGN"),
				Marshal.StringToHGlobalUni("Encryption"), Marshal.StringToHGlobalUni("CRYPT") };
			try
			{
				var library = (CryptoPluginLibrary*)memory;
				var plugins = (global::CryptoPlugin*)(library + 1);
				plugins[0] = new global::CryptoPlugin { flags = CryptoPluginFlags.CAN_SIGN | CryptoPluginFlags.IS_DEFAULT, bmp_id = 7, display_name = (char*)strings[1], cmd_name = (char*)strings[2] };
				plugins[1] = new global::CryptoPlugin { flags = CryptoPluginFlags.CAN_ENCRYPT | CryptoPluginFlags.IS_HIDDEN, bmp_id = 8, display_name = (char*)strings[3], cmd_name = (char*)strings[4] };
				*library = new CryptoPluginLibrary { DLLName = (char*)strings[0], isSignPluginFound = true, isEncryptPluginFound = true };
				library->plugins._Myfirst = plugins;
				library->plugins._Mylast = plugins + 2;
				library->plugins._Myend = plugins + 2;

				var wrapper = new CryptoPluginLibraryWrapper(library);

				Assert.Equal("generic_provider.dll", wrapper.LibraryDLLName);
				var list = wrapper.Plugins;
				Assert.Equal(2, list.Count);
				Assert.Equal(new[] { "Signature", "SIGN", "Encryption", "CRYPT" }, new[] { list[0].DisplayName, list[0].CommandName, list[1].DisplayName, list[1].CommandName });
				Assert.True(list[0].CanSign && !list[0].CanEncrypt && list[0].IsUsedByDefault && !list[0].IsHidden);
				Assert.True(list[1].CanEncrypt && !list[1].CanSign && !list[1].IsUsedByDefault && list[1].IsHidden);
				Assert.Equal(8u, list[1].BitmapID);
				// The plug-in types map to the capability names that name them in settings.
				Assert.Equal(CryptoPluginTypes.Sign, CryptoPluginWrapper.CryptoPluginTypeFromStirng(CryptoPluginWrapper.CryptoPluginTypeToStirng(CryptoPluginTypes.Sign)));
			}
			finally
			{
				foreach (var s in strings)
					Marshal.FreeHGlobal(s);
				Marshal.FreeHGlobal(memory);
			}
		}
	}
}
