/*
 * Defines the fixed schema of the nomenclature module. It gives categories and OIDs for the
 * dictionary, its view, folders, nomenclatures, objects carrying nomenclature, records and the
 * records storage, plus two operator group OIDs. Most attribute classes here give only a display
 * Name and a Tag built by PropertyTag.FromUInt32. Only Dictionary.Attributes.Objects also carries
 * an OID.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema
{
    public class Dictionary
    {
        public static class Category
        {
			/// <summary>
			/// Category Names are const and copied into referencing assemblies at compile time; the
			/// OIDs are static readonly and built once by OID.FromString.
			/// </summary>
			public const String Name = "JalmeZo.Business logic.Nomenclature.Dictionary";
			
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004608F101076C045A393DE957A60501D29");
        }
        public static class Objects
        {
            public static readonly DS.OID Dictionary = ApplicationServer.Converters.OID.FromString("00000000FC2BC5FDC61B4A93A760E8F8C7013250");
        }
        public static class Attributes
        {
            public static class Objects
            {
                public static readonly String Name = "Objects";
                /// <summary>
                /// Parsed by PropertyTag.FromString, unlike the FromUInt32 tags elsewhere in this
                /// file, and equal to the tag of EntryStorage Entries and Settings Objects in the
                /// transfer journal schema.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x80591F00");
                public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("000000042EEFF93696BF4E85B5CA10A459215177");
            }
        }
    }
    public class DictionaryView
    {
        /// <summary>
        /// DictionaryView and RecordsStorage keep their object OID directly on the class, next to
        /// their Category, instead of in an Objects class.
        /// </summary>
        public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000000C319BB22A1054C699B2EEAA7B4C8BCAA");

        public class Category
        {
            public readonly String Name = "JalmeZo.Business logic.Template views.Dictionary of views";

            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000492DA90210E594478B05C8D4330F3AEF6");
        }
    }
    public class Folder
    {
        public class Category
        {
			public const String Name = "JalmeZo.Business logic.Nomenclature.Folder";
			
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000448A697FE86F742B09BDCA3183FF67881");
        }
        public class Attributes
        {
            public class Nomenklatures
            {
				public const String Name = "Folders";
				
                /// <summary>
                /// Tags in this file are built from numeric literals by PropertyTag.FromUInt32 when
                /// their class is first used.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x360E1F00);
            }
        }
    }
    public class Groups
    {
        /// <summary>
        /// Groups here holds bare OIDs instead of nested classes with Name and OID, so these two
        /// groups have no display name in this schema.
        /// </summary>
        public static readonly DS.OID UserGroupOperators = ApplicationServer.Converters.OID.FromString("0000000499206A95122043EFB5FB5032F706D495");
        public static readonly DS.OID UserGroupOperatorsInDepartment = ApplicationServer.Converters.OID.FromString("000000043C9644A2103A4962BAA3CC7854C81571");
    }
    public class Nomenclature
    {
        public class Category
        {
			public const String Name = "JalmeZo.Business logic.Nomenclature.Nomenclature";
			
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004A2EDF85E65F24707B05B9796A24B4FFE");
        }
        public class Attributes
        {
            /// <summary>
            /// Nomenclature has eleven attributes, the most of any class in this file.
            /// </summary>
            public class Griph
            {
				public const String Name = "Griph";
				
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5D12001E);
            }
            public class ArchiveStoringDate
            {
				public const String Name = "Archive storing date";
				
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x592E0040);
            }
            public class EndingDate
            {
				public const String Name = "Ending date";
				
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5E4B0040);
            }
            public class Index
            {
				public const String Name = "Index";
				
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5DA8001E);
            }
            public class Repeatable
            {
				public const String Name = "Repeatable";
				
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5DA9000B);
            }
            public class RequiresArchiveStoring
            {
				public const String Name = "Requires archive storing";
				
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5DAA000B);
            }
            public class Note
            {
				public const String Name = "Note";
				
                /// <summary>
                /// Same tag value as Entry.Attributes.Note in the transfer journal schema.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8065001E);
            }
            public class States
            {
				public const String Name = "States";
				
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5DAF001E);
            }
            public class Lifetime
            {
				public const String Name = "Lifetime";
				
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5DB0001E);
            }
            public class BeginningDate
            {
				public const String Name = "Beginning date";
				
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5DB10040);
            }
            public class Department
            {
				public const String Name = "Department";
				
                /// <summary>
                /// Same tag value as Entry.Attributes.Department in the transfer journal schema.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x34040F00);
            }
        }
    }
    public class ObjectWithNomenklature
    {
        public class Category
        {
			public const String Name = "JalmeZo.Business logic.Nomenclature.Object with nomenclature";
			
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000458BD66CAA3EB4A93B0B84ED8D683CC07");
        }
        public class Attributes
        {
            public class Folders
            {
				public const String Name = "Folders";
				
                /// <summary>
                /// Its Name, "Folders", matches Folder.Attributes.Nomenklatures while the tag
                /// values differ, so these two attributes are told apart by Tag, not by Name.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x66C71F00);
            }
        }
    }
    /// <summary>
    /// Shares its name with the Record class in the SEV namespace; a file importing both namespaces
    /// must qualify which one it means.
    /// </summary>
    public class Record
    {
        public class Category
        {
			public const String Name = "JalmeZo.Business logic.Nomenclature.Record";
			
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004F3F6026A496A49A69E63B9BAC99D0492");
        }
        public class Attributes
        {
            public class Affair
            {
				public const String Name = "Affair";
				
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x5D150F00);
            }
            public class Page
            {
				public const String Name = "Page";
				
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x66C0001E);
            }
            public class Tome
            {
				public const String Name = "Tome";
				
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x66C1001E);
            }
        }

    }
    public class RecordsStorage
    {
        public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000000F9116C85D6C04F43AE8E5723B9D089FF");

        public class Category
        {
			public const String Name = "JalmeZo.Business logic.Nomenclature.Records storage";
			
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("00000004A2812F64D0284ADF9EB2979A7D72EF4C");
        }
        public class Attributes
        {
            public class Records
            {
				public const String Name = "Records";
				
                /// <summary>
                /// Same tag value as DocumentTypes.Attributes.Documents in the transfer journal
                /// schema.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x360F1F00);
            }
        }

    }
}
