/*
 * Declares the numeric codes this assembly shares with the plugin layer. CryptoPluginTypes holds
 * capability values, FpkPluginErrors holds error codes and FkpPluginFlagsEnum holds one flag bit.
 * CryptoPluginWrapper converts CryptoPluginTypes to and from strings.
 */
namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{
    #region CryptoPlugin Enumerations

    /// <summary>
    /// Устанавливаемые флаги экспортной функции "GetImplPluginInfo"
    /// </summary>
    public enum CryptoPluginTypes : int
    {
        None = 0x00,
        /// <summary>
        /// Sign, Compress and Encrypt are each a single distinct bit, so a value can combine them,
        /// but the enum has no [Flags] attribute.
        /// </summary>
        Sign = 0x400,
        Compress = 0x100,
        Encrypt = 0x200
    }

    #endregion

    #region FpkPlugin Enumerations

    /// <summary>
    /// Every member is negative, so a zero or positive result from a plugin call never matches one
    /// of these codes.
    /// </summary>
    public enum FpkPluginErrors
    {
        INVALID_ARGUMENT = -1,
        INVALID_ARGUMENT1 = -2,
        INVALID_ARGUMENT2 = -3,
        INVALID_ARGUMENT3 = -4,
        INVALID_ARGUMENT4 = -5,
        UNK_ERROR = -6,
        PARAMETER_TO_BIG_FOR_BUFF = -7,
        PARAMETER_NOT_SUPPORT = -8,
        METOD_NO_IMPLEMENT = -9,
        USEPLG_EXCEPTION_RAISED = -10,
        KEY_NOT_FOUND = -11,
        OPERATION_CANCELED = -12,
        INITIALIZING = -13,
        MESS_HAS_SHOWED = -14,
        INITIALIZING_CANCELLED = -15,
        INVALID_PASSW = -539,
        INCOMPATIBLE_PROTOCOL_VERSION = -604,
        READ_FROM_STREAM = -603,
        WRITE_TO_STREAM = -602,
        ENCRYPT_STREAM_FAILED = -221,
        ENCRYPT_ADDRESS_NOT_FINDED = -222,
        CRYPT_KEY_ABSENT = -220,
        //Для работы по модификации и проверке подписи данных надо иметь не только свой сертификат но и сертификат организации
        SIGN_KEY_ABSENT = -230,
        SIGNED_STREAM_FAILED = -231,
        VERIFY_SIGN_FAILED = -330,
        VERIFY_SIGN_KEY_ABSENT = -331,
        DECRYPT_FAILED = -320,
        PLUGIN_NOT_INITIALIZED = -332
    }

    #endregion

    #region FogDoc Enumerations

    public enum FkpPluginFlagsEnum
    {
        /// <summary>
        /// Bit 1, so the value is 2.
        /// </summary>
        CAN_SHOW_GUI = (1 << 1)
    };

    #endregion
}
