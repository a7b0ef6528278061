using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema {
    /// <summary>
    /// Schema of the JalmeZo.EDMS.Document which can be send for registration category that gives ability
    /// to register document.
    /// </summary>
    public static class DocumentExtend {
        /// <summary>
        /// Category from document registration.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category OID: 00000004941A6D5701E045C89986CD3EBB9B0F6D
            /// </summary>
            public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004941A6D5701E045C89986CD3EBB9B0F6D");

            /// <summary>
            /// Category name: JalmeZo.EDMS.Document which can be send for registration
            /// </summary>
            public static string Name = "JalmeZo.EDMS.Document which can be send for registration";
        }

    }

    /// <summary>
    /// Schema of the JalmeZo.Business logic.Numerator.Numerator for documents types category that implement
    /// numerator for documents types functionality.
    /// </summary>
    public static class NumeratorForDocumentsTypes {
        /// <summary>
        /// Category from numerator for documents types.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Numerator.Numerator for documents types
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Numerator.Numerator for documents types";

            /// <summary>
            /// Category ID: 000000040CDA6A948AA848FEAC5B2D7FFC70B461
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040CDA6A948AA848FEAC5B2D7FFC70B461");
        }

        /// <summary>
        /// Category attributes.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// List of documents types to register ID.
            /// </summary>
            public static class DocumentsTypes {
                /// <summary>
                /// Attribute name: Documents types
                /// </summary>
                public static readonly string Name = "Documents types";

                /// <summary>
                /// Attribute tag: 0x819C1F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2174492416u);

                /// <summary>
                /// Attribute OID: 0000000436587699A5AB436994808DFFA7137D29
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000436587699A5AB436994808DFFA7137D29");
            }

            /// <summary>
            /// Flag that shows is numerator switched on or not.
            /// </summary>
            public static class TurnedOn {
                /// <summary>
                /// Attribute name: Turned on
                /// </summary>
                public static readonly string Name = "Turned on";

                /// <summary>
                /// Attribute tag: 0x8215000B
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2182414347u);

                /// <summary>
                /// Attribute OID: 000000048CC99B245FA94F009B6F539109E9859F
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048CC99B245FA94F009B6F539109E9859F");
            }

            /// <summary>
            /// Registration document number format.
            /// </summary>
            public static class Pattern {
                /// <summary>
                /// Attribute name: Pattern
                /// </summary>
                public static readonly string Name = "Pattern";

                /// <summary>
                /// Attribute tag: 0x821B001E
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2182807582u);

                /// <summary>
                /// Attribute OID: 00000004CC516239372E4C2796D5212C0E78C7D8
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004CC516239372E4C2796D5212C0E78C7D8");
            }
        }
    }

    /// <summary>
    /// Schema of the JalmeZo.Business logic.Document registration.Registration record category
    /// that store document registration parameters.
    /// </summary>
    public static class RegistrationRecord {
        /// <summary>
        /// Category from document registration record schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Document registration.Registration record
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Document registration.Registration record";

            /// <summary>
            /// Category ID: 00000004B18194549EE641439987C45027463C1F
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B18194549EE641439987C45027463C1F");
        }

        /// <summary>
        /// Category attributes.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// Registration date of document.
            /// </summary>
            public static class RegDate {
                /// <summary>
                /// Attribute name: RegDate
                /// </summary>
                public static readonly string Name = "RegDate";

                /// <summary>
                /// Attribute tag: 0x50A30040
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1352859712u);

                /// <summary>
                /// Attribute OID: 0000000463CC0CCD7C18469795ACE3113031B953
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000463CC0CCD7C18469795ACE3113031B953");
            }

            /// <summary>
            /// Registration number of document.
            /// </summary>
            public static class RegNumber {
                /// <summary>
                /// Attribute name: RegNumber
                /// </summary>
                public static readonly string Name = "RegNumber";

                /// <summary>
                /// Attribute tag: 0xF00A001E
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(4027187230u);

                /// <summary>
                /// Attribute OID: 000000044C3B7C230BCB4E1688DB0C87CB336D63
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044C3B7C230BCB4E1688DB0C87CB336D63");
            }

            /// <summary>
            /// Registration number of document without numerator prefix and postfix.
            /// </summary>
            public static class RegNumberInt {
                /// <summary>
                /// Attribute name: RegNumberInt
                /// </summary>
                public static readonly string Name = "RegNumberInt";

                /// <summary>
                /// Attribute tag: 0xF03D0003
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(4030529539u);

                /// <summary>
                /// Attribute OID: 0000000492AFCA6C70EA418296D7F4DE66A6B2D1
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000492AFCA6C70EA418296D7F4DE66A6B2D1");
            }

            /// <summary>
            /// Registrator
            /// </summary>
            public static class Registrator {
                /// <summary>
                /// Attribute name: Registrator
                /// </summary>
                public static readonly string Name = "Registrator";

                /// <summary>
                /// Attribute tag: 0x50870F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1351028480u);

                /// <summary>
                /// Attribute OID: 00000004D75F2C3FC9EE41A2A429492AFFC0FFC8
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D75F2C3FC9EE41A2A429492AFFC0FFC8");
            }

            /// <summary>
            /// Registration department.
            /// </summary>
            public static class RegDepartment {
                /// <summary>
                /// Attribute name: RegDepartment
                /// </summary>
                public static readonly string Name = "RegDepartment";

                /// <summary>
                /// Attribute tag: 0x34040F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(872681216u);

                /// <summary>
                /// Attribute OID: 00000004DC6480CBE9AD4714BB96ABD3065DE97A
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DC6480CBE9AD4714BB96ABD3065DE97A");
            }

            /// <summary>
            /// Registered document.
            /// </summary>
            public static class LinkedDocument {
                /// <summary>
                /// Attribute name: Linked document
                /// </summary>
                public static readonly string Name = "Linked document";

                /// <summary>
                /// Attribute tag: 0x7FFE0F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2147356416u);

                /// <summary>
                /// Attribute OID: 000000040432C4529B9541E896FFA646AE7EE2C6
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040432C4529B9541E896FFA646AE7EE2C6");
            }
        }
    }

    /// <summary>
    /// Schema of the JalmeZo.Business logic.Document registration.Department category
    /// that implement document registration for department functionality.
    /// </summary>
    public static class Department {
        /// <summary>
        /// Category from schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Document registration.Department
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Document registration.Department";

            /// <summary>
            /// Category ID: 00000004F5273A6ED49948ADA1E8E1924313818C
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F5273A6ED49948ADA1E8E1924313818C");
        }

        /// <summary>
        /// Category attributes.
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// List of used numerators ID.
            /// </summary>
            public static class UsedNumerators {
                /// <summary>
                /// Attribute name: Used numerators
                /// </summary>
                public static readonly string Name = "Used numerators";

                /// <summary>
                /// Attribute tag: 0x81A31F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2174951168u);

                /// <summary>
                /// Attribute OID: 00000004621E136BBFDB400DBF687C1399C4B592
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004621E136BBFDB400DBF687C1399C4B592");
            }
        }
    }
}
