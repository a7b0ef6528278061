namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.LimitedSizeAttachedFile.Schema
{

	/// <summary>
	/// Schema constants for the settings reference list that limits attached files: the list
	/// category, three attribute definitions and the settings object itself.
	/// </summary>
	public class LimitedSizeAttachedFile
	{
        /// <summary>Category of the information system objects.</summary>
        public class Category
        {
            /// <summary>Name of the reference list.</summary>
            public const string Name = "JalmeZo.Business logic.Limited size of the attached file";

            /// <summary>OID of the reference list.</summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000462C25971525B4AB99A25F9123B1DE332");
        }

        /// <summary>Reference list attributes.</summary>
        public class Attributes
        {
            /// <summary>
            /// Shares its name with the outer class, so inside Attributes the simple name refers to
            /// this nested class rather than the enclosing one.
            /// </summary>
            public class LimitedSizeAttachedFile
            {
                /// <summary>Name of the attribute (property).</summary>
                public const string Name = "Maximum size of the attached file";

                /// <summary>OID of the attribute (property).</summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000470530D564B3540D397F56CB959A2156E");

                /// <summary>Tag of the attribute (property).</summary>
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x91000014U);
            }

            /// <summary>
            /// Flag attribute that switches the file type restriction on or off; the type list
            /// itself is held in LimitOnTheTypesOfFiles.
            /// </summary>
            public class EnabledLimitOnTheTypesOfFiles
            {
                /// <summary>Name of the attribute (property).</summary>
                public const string Name = "Enabled limit on the types of files";

                /// <summary>OID of the attribute (property).</summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048E408C067D1B4F94ABECD1375F1D36FB");

                /// <summary>Tag of the attribute (property).</summary>
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x910A000BU);
            }

            /// <summary>
            /// Attribute holding the file type restriction, read only while the
            /// EnabledLimitOnTheTypesOfFiles flag is set.
            /// </summary>
            public class LimitOnTheTypesOfFiles
            {
                /// <summary>Name of the attribute (property).</summary>
                public const string Name = "Limit on the types of files";

                /// <summary>OID of the attribute (property).</summary>
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042FB1EFAB5AB44213BE7E61DB0DD64F31");

                /// <summary>Tag of the attribute (property).</summary>
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x910B101EU);
            }

        }

        /// <summary>Objects.</summary>
        public class Objects
        {
            /// <summary>OID of the database objects, with the associated information on the limit size of the attached file. </summary>
            public static DS.OID LimitedSizeAttachedFileOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004870ECADC2E28497E9E37FC9FEE9B7091");
        }

    }
}
