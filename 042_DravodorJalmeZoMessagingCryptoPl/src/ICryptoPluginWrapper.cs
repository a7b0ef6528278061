using System;

namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{
    /// <summary>
    /// One plugin inside a loaded library. Flags packs the abilities that the Can*, IsUsedByDefault
    /// and IsHidden properties report one at a time.
    /// </summary>
    public interface ICryptoPluginWrapper
    {
        /// <summary>
        /// Returns plugin flags, can be used combination of the following flags:
        /// CAN_SIGN - plugin can sign message
        /// CAN_COMPRESS - plugin can compress messages
        /// CAN_ENCRYPT - plugin can encrypt messages
        /// USED_BY_DEFAULT - plugin used by default
        /// IS_HIDDEN - plugin isn't shown in Option dialog
        /// </summary>
        uint Flags
        {
            get;
        }

        /// <summary>
        /// Indicates can plugin sign message
        /// </summary>
        bool CanSign
        {
            get;
        }

        /// <summary>
        /// Indicates can plugin сompress message
        /// </summary>
        bool CanCompress
        {
            get;
        }

        /// <summary>
        /// Indicates can plugin encrypt message
        /// </summary>
        bool CanEncrypt
        {
            get;
        }

        /// <summary>
        /// Indicate that plugin is used by default
        /// </summary>
        bool IsUsedByDefault
        {
            get;
        }

        /// <summary>
        /// Indicate that the plugin is not visible in the dialog options
        /// </summary>
        bool IsHidden
        {
            get;
        }

        /// <summary>
        /// Gets identifier of the plugin's bitmap
        /// </summary>
        uint BitmapID
        {
            // An identifier only; the bitmap itself is resolved elsewhere.
            get;
        }

        /// <summary>
        /// Gets text displayed in the dialog options
        /// </summary>
        string DisplayName
        {
            get;
        }

        /// <summary>
        /// Gets text used by UsePlugin() function as pointer to plugin name
        /// </summary>
        string CommandName
        {
            // This is the text to pass as pluginName to IFpkPlugin.UsePlugin, not DisplayName.
            get;
        }
    }
}
