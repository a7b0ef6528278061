using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications.Schema
{
    /// <summary>
    /// Schema constants for a single device token record; unlike TokenDictionary this class is
    /// static, so it cannot be instantiated.
    /// </summary>
    public static class Token
    {
        #region Categories

        /// <summary>
        /// Category identity for one token record, distinct from the token list category by both
        /// name and OID.
        /// </summary>
        public static class Category
        {
            /// <summary>
            ///   name of the category, for internal checks only
            /// </summary>
            public const string Name = @"JalmeZo.Push Notifications.Token";
            /// <summary>
            ///   fixed object ID for this category
            /// </summary>
            /// <remarks>00000004  CB43 0862  255F 44DC  BF75 50B6  4F1A 5FA5</remarks>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(@"00000004CB430862255F44DCBF7550B64F1A5FA5");
        }

        #endregion
        #region Attributes

        public static class Attributes
        {
            /// <summary>
            /// Attribute storing the device a token was registered for, as passed to AddToken.
            /// </summary>
            public static class Device
            {
                /// <summary>
                ///   name of the attribute
                /// </summary>
                public const string Name = @"Device";
                /// <summary>
                ///   tag for this attribute
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1078067230);
            }

            /// <summary>
            /// Attribute storing the token string itself; the nested class shares the outer class
            /// name, so inside Token.Attributes the name Token refers to this class.
            /// </summary>
            public static class Token
            {
                /// <summary>
                ///   name of the attribute
                /// </summary>
                public const string Name = @"Token";
                /// <summary>
                ///   tag for this attribute
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1078263838);
            }
        }

        #endregion
    }
}
