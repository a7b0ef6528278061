/*
 * Fixed identifiers for the business logic schema: OIDs of categories, attributes, dictionaries,
 * command groups and templates, property tags, and the names that go with them. Each identifier is
 * parsed once from a literal, during its class's static initialization, through OID.FromString or
 * FromFormattedString and PropertyTag.FromInt32 or FromUInt32; names are compile-time constants.
 * The nesting groups values by category and then by attribute, and each attribute carries a name,
 * an OID and a tag. Beyond those parse calls nothing is computed, and the only members that refer
 * elsewhere are two tags reused from the categories schema.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using System.Collections.Generic;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    /// <summary>
    /// Identifiers for the employee dictionary: the dictionary object itself, its category and its
    /// Employees attribute.
    /// </summary>
    public static class EmployeeDictionary
    {
        public static DS.OID ID = ApplicationServer.Converters.OID.FromString("00000000BDA8D091A0AD462B8264065C6FFB760A");

        public static class Category
        {
            /// <summary>
            /// Const strings are copied into callers at compile time, so a changed name only
            /// reaches other assemblies after they are rebuilt, while the readonly OIDs are read at
            /// run time.
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Employee dictionary";
            public readonly static OID OID = ApplicationServer.Converters.OID.FromString("0000000490318C2064B147F6A511FE51D9E2ADF3");
        }


        //<summary>Similar how in automation scripts</summary>
        public static class Attributes
        {
            public static class Employees
            {
                public const string Name = "Employees";
                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("00000004A5B3C5BD4D7D44AFBA6D174757F07A20");
                /// <summary>
                /// Tag and OID are separate fields and nothing here ties one to the other, so
                /// changing one does not update the other.
                /// </summary>
                public static readonly TPropertyTag Tag = PropertyTag.FromInt32(906960640);

            }
        }
    }

    /// <summary>
    /// Well-known objects referenced by OID. If any parse call throws, the exception surfaces as
    /// TypeInitializationException and every field of this class becomes unusable.
    /// </summary>
    public static class Objects
    {
        public static readonly DS.OID DocumentTypesDictionaryOID = ApplicationServer.Converters.OID.FromString("0000000000000004000000000000000000000000");
        public static readonly DS.OID DocumentTypesDictionaryFilterOID = ApplicationServer.Converters.OID.FromString("0000000000000004F00000000000A000000000F0");
        public static readonly DS.OID CommonObjectsOID = ApplicationServer.Converters.OID.FromString("0000000100000000FFFF00000000000000000000");

        public static readonly DS.OID EmployeeTemplateDictionaryOID = ApplicationServer.Converters.OID.FromString("000000003C47B700026F460D95E418BFA5BAD17E");
        public static readonly DS.OID EmployeePositionDictionaryOID = ApplicationServer.Converters.OID.FromString("00000000B2D76CF7005F4487BB1029939C938A50");
        public static readonly DS.OID EmployeeStateDictionaryOID = ApplicationServer.Converters.OID.FromString("00000000C50EBC5C7A4D4151B703D1760E1BE88C");
        public static readonly DS.OID DepartmentTemplateDictionaryOID = ApplicationServer.Converters.OID.FromString("0000000086399D16B8E1478FA139A81212826173");
        public static readonly DS.OID AuxilaryFolderRootOID = ApplicationServer.Converters.OID.FromString("0000000057E7BA5444A54E99B8F08CC5A6DB6ECD");
        public static readonly DS.OID UsersAndGroupsDictionaryOID = ApplicationServer.Converters.OID.FromString("0000000000000002000000000000000000000000");
        /// <summary>
        /// Parsed with FromFormattedString from a comma-separated text form, unlike its neighbours,
        /// which use the plain FromString form.
        /// </summary>
        public static readonly DS.OID FieldsDictionaryOID = ApplicationServer.Converters.OID.FromFormattedString("0,00000003-0000-0000-0000-000000000000");
        public static readonly DS.OID ExportImportGroup = ApplicationServer.Converters.OID.FromString("00000004540E7D425FFD4DE38C38CF2B37501236");

        public static readonly DS.OID AccessToPermissionsCommandGroup = ApplicationServer.Converters.OID.FromString("0000000475EB9BC640DD4EC2B9F1F0EF13AD0FE1");
        public static readonly DS.OID DocumentRemoveFromSystemGroup = ApplicationServer.Converters.OID.FromString("000000003B31154BB7B848B28C1308A65D2AF484");
        public static readonly DS.OID SendMailWithDutyTransferUserAddressGroup = ApplicationServer.Converters.OID.FromString("00000000D39610AEF71D45398BF85B140433CD3D");
    }

    /// <summary>
    /// Tags are built from decimal or hex integer literals; values at or above 2^31, such as
    /// 0xF0000003, need FromUInt32 because they do not fit an int literal.
    /// </summary>
    public static class PropertyTags
    {
        public static readonly TPropertyTag EmployeeStateDictionary = PropertyTag.FromInt32(889261824);
        public static readonly TPropertyTag EmployeePositionDictionary = PropertyTag.FromInt32(889327360);
        public static readonly TPropertyTag DepartmentDictionary = PropertyTag.FromInt32(889392896);
        public static readonly TPropertyTag DepartmentTemplateDictionary = PropertyTag.FromInt32(889589504);
        public static readonly TPropertyTag AuxilaryFolderRoot = PropertyTag.FromInt32(889458432);
        public static readonly TPropertyTag EmployeeTemplateDictionary = PropertyTag.FromInt32(889523968);
        public static readonly TPropertyTag DocumentMark = PropertyTag.FromInt32(277872643);
        public static readonly TPropertyTag MessageClassTag = PropertyTag.FromInt32(0x1A001E);
        public static readonly TPropertyTag FieldTagTag = PropertyTag.FromUInt32(0xF0000003);
        /// <summary>
        /// Reused from the categories schema rather than given a literal, so these follow any
        /// change made there.
        /// </summary>
        public static readonly TPropertyTag FieldTypeTag = ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Format;
        public static readonly TPropertyTag FieldUsedDictionaryTag = ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Dictionary;
        public static readonly TPropertyTag FieldUsedFolderTag = PropertyTag.FromUInt32(0xF0100F00);
    }

    /// <summary>
    /// The nested classes here are ordinary, non-static classes, yet they hold only static members
    /// and are used only through their type names.
    /// </summary>
    public class Publication
    {
        public class Objects
        {
            public static readonly OID PublicationForDocument = ApplicationServer.Converters.OID.FromString("0000000083B369366A6941DD916693B5016BC1CF");
        }

        public class BasePublication
        {
            public static class Category
            {
                public const string Name = "JalmeZo.Business logic.Publication";
                public readonly static OID OID = ApplicationServer.Converters.OID.FromString("000000040F8071C5DCDE494593E84AA3502D7F73");
            }

            //<summary>Similar how in automation scripts</summary>
            public static class Attributes
            {
                public static class Access
                {
                    public const string Name = "Access";
                    public static readonly OID OID = ApplicationServer.Converters.OID.FromString("000000045361D435C85945829E096DF3043CDBFD");
                    public static readonly TPropertyTag Tag = PropertyTag.FromInt32(1718558464);

                }
            }
        }


        public class PublicationInDocument
        {

            public class Attributes
            {
                public class PublishParentCategory
                {
                    public const string UniqName = "Publish parent category";

                    /// <summary>
                    /// Parsed from the same string as Publication.Objects.PublicationForDocument;
                    /// the two are separate fields, so editing one literal leaves the other
                    /// unchanged.
                    /// </summary>
                    public static readonly OID OID = ApplicationServer.Converters.OID.FromString("0000000083B369366A6941DD916693B5016BC1CF");

                    public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(1662717696u);
                }


                public class PublishCategory
                {
                    public const string UniqName = "Publish category";

                    public static readonly OID OID = ApplicationServer.Converters.OID.FromString("00000004B9F7562E9CD94292B541C964E51F2723");

                    /// <summary>
                    /// 2156400384 exceeds Int32.MaxValue (2147483647), so it needs FromUInt32,
                    /// whereas 1662717696 above would fit either form.
                    /// </summary>
                    public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(2156400384u);
                }
                public class HierarchyTagToPublishIn
                {
                    public const string UniqName = "Hierarchy tag to publish in";

                    public static readonly OID OID = ApplicationServer.Converters.OID.FromString("00000004D41BAD0BB7FA426D8216BB216FE16BD5");
                    
                    public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x66C90003u);
                }
            }
            public class Category
            {
                /// <summary>
                /// Category of the publication-in-document objects; the OIDs and tags of its
                /// attributes sit in the sibling Attributes class.
                /// </summary>
                public const string UniqName = "JalmeZo.Business logic.Document project.Publication in document";

                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("00000004B9C8B40FF8424790998E0C58831DEA45");
            }
        }
    }

    public class StandartFieldSettings
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Script";
            public readonly static OID OID = ApplicationServer.Converters.OID.FromString("00000004B4F85215F21B4EF49678FD152A7DE4DD");
        }

        public static class Attributes
        {
            public static class PR_HAS_ATTACH
            {
                public const string Name = "PR_HAS_ATTACH";
                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("000000041DF6FB83ADEB47E0A359290955C30C46");
                /// <summary>
                /// FromUInt32 is used here even though 236650507 fits in an int, so the method
                /// choice does not signal the value's range.
                /// </summary>
                public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(236650507);
            }

            public static class PR_FLAG_ICON
            {
                public const string Name = "PR_FLAG_ICON";
                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("000000043AD78FF02EE049129889BDBD597979C2");
                public static readonly TPropertyTag Tag = PropertyTag.FromUInt32(0x10950003);
            }
        }
    }

    public static class Templates
    {
        /// <summary>
        /// Template objects themselves, kept apart from the template dictionary OIDs in Objects.
        /// </summary>
        public static readonly OID Department = ApplicationServer.Converters.OID.FromString("0000000043D6AF485AB24BBC94465F6713E00F85");
        public static readonly OID Employee = ApplicationServer.Converters.OID.FromString("00000000BE5CD3927B144437853B8795741326DE");
    }

}
