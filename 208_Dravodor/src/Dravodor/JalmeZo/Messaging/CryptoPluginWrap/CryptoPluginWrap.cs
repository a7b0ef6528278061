using System;



namespace Dravodor.JalmeZo.Messaging.CryptoPluginWrap
{
	/// <summary>
	/// Values are single bits, 256, 512 and 1024, so they can be combined or tested with bitwise
	/// operations.
	/// </summary>
	public enum CryptoPluginTypes
	{
		/// <summary>
		/// No plugin type
		/// </summary>
		None = 0,
		/// <summary>
		/// Compression plugin
		/// </summary>
		Compress = 256,
		/// <summary>
		/// Encryption plugin
		/// </summary>
		Encrypt = 512,
		/// <summary>
		/// Signature plugin
		/// </summary>
		Sign = 1024
	}

	/// <summary>
	/// Holds a raw pointer into native memory; every member dereferences it, so the native plugin
	/// must outlive this wrapper.
	/// </summary>
	public class CryptoPluginWrapper : CryptoPlugin.ICryptoPluginWrapper
	{
		// Pointer
		unsafe protected global::CryptoPlugin* _CryptoPlugin = null;

		/// <summary>
		/// Constructor
		/// </summary>
		unsafe public CryptoPluginWrapper(global::CryptoPlugin* cryptoPlugin)
		{
			this._CryptoPlugin = cryptoPlugin;
		}

		/// <summary>
		/// Gets the flags
		/// </summary>
		public virtual unsafe uint Flags
		{
			get
			{
				return this._CryptoPlugin->flags;
			}
		}

		/// <summary>
		/// Gets a value indicating possibility of signing
		/// </summary>
		public virtual unsafe bool CanSign
		{
			get
			{
				return (this._CryptoPlugin->flags & CryptoPluginFlags.CAN_SIGN) != 0;
			}
		}

		/// <summary>
		/// Gets a value indicating possibility of compression
		/// </summary>
		public virtual unsafe bool CanCompress
		{
			get
			{
				return (this._CryptoPlugin->flags & CryptoPluginFlags.CAN_COMPRESS) != 0;
			}
		}

		/// <summary>
		/// Gets a value indicating possibility of encryption
		/// </summary>
		public virtual unsafe bool CanEncrypt
		{
			get
			{
				return (this._CryptoPlugin->flags & CryptoPluginFlags.CAN_ENCRYPT) != 0;
			}
		}

		/// <summary>
		/// Gets a value indicating that plugin is used by default
		/// </summary>
		public virtual unsafe bool IsUsedByDefault
		{
			get
			{
				return (this._CryptoPlugin->flags & CryptoPluginFlags.IS_DEFAULT) != 0;
			}
		}

		/// <summary>
		/// Gets a value indicating that plugin is hidden
		/// </summary>
		public virtual unsafe bool IsHidden
		{
			get
			{
				return (this._CryptoPlugin->flags & CryptoPluginFlags.IS_HIDDEN) != 0;
			}
		}

		/// <summary>
		/// Gets a bitmap id to use within a user interface
		/// </summary>
		public virtual unsafe uint BitmapID
		{
			get
			{
				return this._CryptoPlugin->bmp_id;
			}
		}

		/// <summary>
		/// Gets a value indicating plugin display name
		/// </summary>
		public virtual unsafe string DisplayName
		{
			get
			{
				// Copies the native character buffer into a new managed string on every call.
				return new string(this._CryptoPlugin->display_name);
			}
		}

		/// <summary>
		/// Gets a value indicating the short name of plugin to use at calls
		/// </summary>
		public virtual unsafe string CommandName
		{
			get
			{
				return new string(this._CryptoPlugin->cmd_name);
			}
		}

		/// <summary>
		/// Maps each single type to the name of the matching capability property; None and any
		/// combined or unknown value give "None".
		/// </summary>
		public static String CryptoPluginTypeToStirng(CryptoPluginTypes value)
		{
			switch (value)
			{
				case CryptoPluginTypes.Sign:
					return "CanSign";
				case CryptoPluginTypes.Compress:
					return "CanCompress";
				case CryptoPluginTypes.Encrypt:
					return "CanEncrypt";
			}

			return "None";
		}

		/// <summary>
		/// Matching ignores case, so "cansign" gives Sign; null, empty or any other text gives
		/// None.
		/// </summary>
		public static CryptoPluginTypes CryptoPluginTypeFromStirng(string value)
		{
			if (String.Compare(value, "CanSign", true) == 0)
				return CryptoPluginTypes.Sign;
			if (String.Compare(value, "CanCompress", true) == 0)
				return CryptoPluginTypes.Compress;
			if (String.Compare(value, "CanEncrypt", true) == 0)
				return CryptoPluginTypes.Encrypt;

			return CryptoPluginTypes.None;
		}
	}
}
