using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications.Schema
{
    /// <summary>
    /// Schema constants for the category that holds a user's list of device tokens; the OID and tag
    /// values identify stored records, so changing them loses access to data already saved.
    /// </summary>
    public class TokenDictionary
    {
        #region Categories

        /// <summary>
        /// Category identity; Name is only for internal checks, while OID is the fixed key the
        /// store uses.
        /// </summary>
        public static class Category
        {
            /// <summary>
            ///   name of the category, for internal checks only
            /// </summary>
            public const string Name = @"JalmeZo.Push Notifications.Tokens";
            /// <summary>
            ///   fixed object ID for this category
            /// </summary>
            /// <remarks>00000004  7FD1 01B6  E1C1 4CED  961C 6A7C  271C A310</remarks>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(@"000000047FD101B6E1C14CED961C6A7C271CA310");
        }

        #endregion
        #region Attributes

        /// <summary>
        /// Attribute descriptors for this category; each pairs a display name with the numeric tag
        /// used to read and write the value.
        /// </summary>
        public static class Attributes
        {
            public static class Tokens
            {
                /// <summary>
                ///   name of the attribute
                /// </summary>
                public const string Name = @"Tokens";
                /// <summary>
                ///   tag for this attribute
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2144804608);
            }
        }
        #endregion
    }
}
