// Stand-in for the native half of the mail crypto plug-in add-on (part 208, Dravodor.JalmeZo.Messaging.CryptoPlugin, a mixed
// native/managed library), written from the calls of 208's wrappers, with only what they use.
// The native plug-ins manager: the libraries found for a profile and what they can do.
namespace Dravodor.JalmeZo.Messaging.CryptoPluginWrap
{
	public struct CryptoPluginsManager
	{
		public std_vector libraries;
		public bool isSignPluginFound;
		public bool isEncryptPluginFound;
		public bool loaded;
	}
}
