namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.FPK
{
	/// <summary>
	/// The crypto plug-in flags FPKCrypted uses, which no part held; written from its calls. The pass flags test the
	/// capability bits of a plug-in option ("name---CanSign" etc., 042's CryptoPluginTypes) and go on to
	/// IFpkPlugin.UsePlugin with IdNeeded, so they keep to those bits and IdNeeded lies outside them.
	/// </summary>
	public enum CryptoPluginType : uint
	{
		/// <summary>
		/// The plug-in set FPKCrypted loads for the "Default" profile when none is loaded yet; the same set
		/// SecurityPlugins loads (14), since whichever comes first leaves the manager Loaded for the other.
		/// </summary>
		SmimePlugin = 14,
		/// <summary>First pass: signing plug-ins sign (CryptoPluginTypes.Sign).</summary>
		OnlySignPluginCanSigned = 0x400,
		/// <summary>
		/// Second pass, between signing and encryption: the one capability bit left (CryptoPluginTypes.Compress);
		/// the options 162 writes (CanSign, CanEncrypt) are each taken by one pass only.
		/// </summary>
		OnlySignPluginCanEncrypt = 0x100,
		/// <summary>Third pass: encrypting plug-ins encrypt and get the recipients (CryptoPluginTypes.Encrypt).</summary>
		OnlyEncryptPluginCanEncrypt = 0x200,
		/// <summary>
		/// Asks UsePlugin for the plug-in's handle, which the recipients are then set on; bit 0, beside 042's
		/// FkpPluginFlagsEnum.CAN_SHOW_GUI (bit 1).
		/// </summary>
		IdNeeded = 0x1
	}
}
