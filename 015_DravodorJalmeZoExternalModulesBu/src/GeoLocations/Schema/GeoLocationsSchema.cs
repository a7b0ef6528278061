using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.GeoLocations.Schema {
    /// <summary>
    /// Schema of the JalmeZo.Business logic.Geographical location category that
    /// store geographical location information.
    /// </summary>
    public static class Location {
        /// <summary>
        /// Category from geographical location schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Geographical location
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Geographical location";

            /// <summary>
            /// Category ID: 00000004D0485AF3054B495996D4C27C16A830DF
            /// </summary>
            public static readonly DS.OID ID = OID.FromString("00000004D0485AF3054B495996D4C27C16A830DF");
        }
    }

    /// <summary>
    /// Schema of the JalmeZo.Business logic.Geographical locations.Object with location category that
    /// allow contain geographical location information.
    /// </summary>
    public static class ObjectWithLocation {
        /// <summary>
        /// Category from object with geographical location schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Geographical locations.Object with location
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Geographical locations.Object with location";

            /// <summary>
            /// Category ID: 000000040AE24ABB3B22420B90FB05106EF28DB2
            /// </summary>
            public static readonly DS.OID ID = OID.FromString("000000040AE24ABB3B22420B90FB05106EF28DB2");
        }

        /// <summary>
        /// Category attributes.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// Geographical location assigned for object.
            /// </summary>
            public static class GeographicalLocation {
                /// <summary>
                /// Attribute name: Geographical location
                /// </summary>
                public const string Name = "Geographical location";

                /// <summary>
                /// Attribute tag: 0xC2C70F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(3267825408u);
            }
        }
    }
}
