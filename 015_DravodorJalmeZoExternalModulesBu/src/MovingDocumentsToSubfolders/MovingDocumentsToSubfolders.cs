/*
 * Defines identifiers for moving documents into subfolders. Objects holds two object identifiers.
 * CategorySourceFolderSettings holds a category and five attributes, and each attribute has a
 * name, an identifier and a property tag. Unlike most schema classes here, the tags are parsed
 * from hexadecimal text with PropertyTag.FromString instead of being built from integer literals.
 * The nested Category, Attributes and attribute classes are declared as ordinary classes, not
 * static ones, but they hold only static members.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders
{
    public static class MovingDocumentsToSubfolders
    {
        public static class Objects
        {
            public static DS.OID MovingDocumentsToSubfoldersTaskOID = OID.FromString("000000007E5C7C3DDC78432C925971A2A6970090");
            public static DS.OID MoveDocumentsToSubfoldersDictionaryOID = OID.FromString("000000005FD2F68581BD465087EF08CC2B97ABD7");
        }


        public static class CategorySourceFolderSettings
        {
            public class Category
            {
                /// <summary>
                /// This category's name constant is called UniqueName instead of Name as in the
                /// other category classes, so code reading it must use that member name.
                /// </summary>
                public const string UniqueName = "JalmeZo.Business logic.Source folder settings";
                /// <summary>
                /// The converter is qualified by its namespace because the field it initializes is
                /// itself named OID.
                /// </summary>
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D8B211C5CB6E49FEB45FCDCDCF84CD38");

            }
            public class Attributes
            {
                public class SourceFolder
                {
                    public const string Name = "Source folder";
                    public static DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DA0DEA29231D45099C6126CCD05EE26E");
                    /// <summary>
                    /// FromString receives the tag as text with a 0x prefix. The compiler does not
                    /// check this text, so a malformed value would only show up when the class is
                    /// first initialized.
                    /// </summary>
                    public static DS.TPropertyTag Tag = JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x86000F00");
                }

                public class CopyLink
                {
                    public const string Name = "Copy link";
                    public static DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004FC3315537DCC46BA804FAD1FF78C3230");
                    public static DS.TPropertyTag Tag = JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x8601000B");
                }

                public class PublishToFolder
                {
                    public const string Name = "Publish to folder";
                    public static DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B9495B3D45684500ADC428A7ED04150B");
                    public static DS.TPropertyTag Tag = JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x8602000B");
                }
                public class Format
                {
                    public const string Name = "Format";
                    public static DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000047063C2CD32B9429590C9A675DEE85492");
                    public static DS.TPropertyTag Tag = JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x86030003");
                }

                /// <summary>
                /// This is the last of the five source folder settings attributes, and its tag text
                /// follows the same 0x860n pattern as the others.
                /// </summary>
                public class CreateFolderWithMonth
                {
                    public const string Name = "Create folder with month";
                    public static DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("0000000449220F05319C46C3B7778BBF7A2A82A8");
                    public static DS.TPropertyTag Tag = JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x8604000B");
                }
            }
        }
    }
}
