/*
 * Declares identifiers for document library storage and for document libraries.
 * DocumentsLibraryStorage has its category, one object identifier and a Libraries attribute.
 * DocumentsLibrary has its category, the identifier of one library object, and eight attributes:
 * folders, dictionaries, document types, base categories for folder and dictionary types,
 * description, deny remove and read only. Each attribute pairs a name with an identifier and a
 * tag. Some tags are built with FromInt32 and some with FromUInt32. As written, only values below
 * 0x80000000 can go through FromInt32.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class DocumentsLibraryStorage
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Documents library storage";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004776A25532A6D4E208B462CCB559E4BB7");
        }
        public static class Objects
        {
            /// <summary>
            /// This class has a field named OID, so the converter is written with its full
            /// namespace. DocumentsLibrary.Objects below can use the short form because its field
            /// is named LibraryOfTheServerOID.
            /// </summary>
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000000F7ED1B7ADAE14D1183C96DB2B7361741");
        }
        public static class Attributes
        {
            public static class Libraries
            {
                public const string Name = "Libraries";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000040708F8F996944221BB948436B565CE36");
                /// <summary>
                /// Libraries is the only attribute declared for the storage category.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x84BC1F00);
            }
        }
    }
    public static class DocumentsLibrary
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Documents library";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000042F6EB771B2BD4561830B2A58BA535025");
        }

        public static class Objects
        {
            public static readonly DS.OID LibraryOfTheServerOID = OID.FromString("000000004963909303B44498822918F346AB764F");
        }

        public static class Attributes
        {
            public static class Folders
            {
                public const string Name = "Folders";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000041C7170FAA067431FBAB994497D9187CF");
                /// <summary>
                /// Folders shares its tag value with Schema.Dictionary.Attributes.Dictionaries,
                /// although the names and identifiers differ.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x360E1F00);
            }
            public static class Dictionaries
            {
                public const string Name = "Dictionaries";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DE1A2E7CFD4A4BC1986A11B8DFBA39AB");
                /// <summary>
                /// This Dictionaries tag, 0x670F1F00, differs from
                /// Schema.Dictionary.Attributes.Dictionaries, which uses 0x360E1F00. Code must use
                /// the class that matches the object it reads.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x670F1F00);
            }

            public static class DocumentTypes
            {
                public const string Name = "Document types";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A639711693C44B309D7D3D436D84EFCD");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x67111F00);
            }

            public static class BaseCategoryForFolderType
            {
                public const string Name = "Base category for folder type";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000047848993D6B2C4C4DBCA44C1115F239C0");
                /// <summary>
                /// The folder type and dictionary type base category tags differ by one in their
                /// upper half, 0x81A0 and 0x81A1.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x81A00F00);
            }

            public static class BaseCategoryForDictionaryType
            {
                public const string Name = "Base category for dictionary type";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004980A236A50F84B0DBC2136A3ABE6E065");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x81A10F00);
            }

            public static class Description
            {
                public const string Name = "Description";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EB33A8A9FC5F4433B8C6237855B20DB1");
                /// <summary>
                /// Description is the only attribute in this class whose tag ends in 001E.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x828C001E);
            }

            public static class DenyRemove
            {
                public const string Name = "Deny remove";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A285EC6B97A2436E94AF636CDEC2B7E0");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x82B1000B);
            }
            public static class ReadOnly
            {
                public const string Name = "Read only";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000047F517256B7A643BDA8D388F92216842E");
                /// <summary>
                /// ReadOnly's value is below 0x80000000 yet goes through FromUInt32, so the choice
                /// of converter in this class does not follow the value range alone.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6681000B);
            }
        }
    }
}
