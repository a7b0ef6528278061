// Stand-in for the native half of the mail crypto plug-in add-on (part 208, Dravodor.JalmeZo.Messaging.CryptoPlugin, a mixed
// native/managed library), written from the calls of 208's wrappers, with only what they use.
// The flags of a native plug-in (CryptoPlugin.flags); the type bits match 042's CryptoPluginTypes.
namespace Dravodor.JalmeZo.Messaging.CryptoPluginWrap
{
	public static class CryptoPluginFlags
	{
		public const uint IS_DEFAULT = 0x0001;
		public const uint IS_HIDDEN = 0x0002;
		public const uint CAN_COMPRESS = 0x0100;
		public const uint CAN_ENCRYPT = 0x0200;
		public const uint CAN_SIGN = 0x0400;
	}
}
