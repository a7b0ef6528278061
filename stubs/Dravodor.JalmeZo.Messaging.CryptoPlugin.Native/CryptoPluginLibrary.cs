// Stand-in for the native half of the mail crypto plug-in add-on (part 208, Dravodor.JalmeZo.Messaging.CryptoPlugin, a mixed
// native/managed library), written from the calls of 208's wrappers, with only what they use.
// One plug-in library (DLL) the native manager has loaded, with its plug-ins.
namespace Dravodor.JalmeZo.Messaging.CryptoPluginWrap
{
	public unsafe struct CryptoPluginLibrary
	{
		public std_vector plugins;
		public bool isSignPluginFound;
		public bool isEncryptPluginFound;
		public char* DLLName;
	}
}
