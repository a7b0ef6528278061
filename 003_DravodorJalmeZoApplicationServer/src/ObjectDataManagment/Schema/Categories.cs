/*
 * Well-known category identifiers for the object store: OIDs for storage, dictionary, user folder,
 * certificate and search settings categories, two display names paired with user categories, and,
 * nested under CommonObjects, the name and property tag of each common-objects attribute. All
 * values are built by static initializers on first use of the class. Most OIDs are readonly, while
 * the nested attribute tags are plain static fields.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema
{
    public static class Categories
    {
        /// <summary>
        /// Written as space-separated groups and parsed with FromFormattedString, unlike the
        /// unbroken strings below, which go through FromString.
        /// </summary>
        public static readonly DS.OID CategoryLockedObjectDictionaryOID                = OID.FromFormattedString("00000004 CA7EF00E FFFF ABCD 0000 1234567890AB");



        public static readonly DS.OID CategoryDataStorageOID                           = OID.FromString("00000004C0F1E3AF518A4399838AE47BBBC10D7A");
        public static readonly DS.OID CategoryDictionaryOfSystemDictionariesOID        = OID.FromString("00000004A59EA032B44C4CD3A013E328E0AA712E");
        public static readonly DS.OID CategoryDictionaryOfServiceDictionariesOID       = OID.FromString("000000048C7C83DFF5BA4B2D9AC9B4B7C4FD9B57");
        public static readonly DS.OID CategoryCommonObjectsOID                         = OID.FromString("000000047F187DB7A5C7449CB1973AB87C817D04");
        public static readonly DS.OID CategoryUsersPrivateStorageOID                   = OID.FromString("0000000466D763EB3FAC432DBBF37C5F5E6B0B8A");
        public static readonly DS.OID CategoryUsersPublicStorageOID                    = OID.FromString("00000004DFBB01D5D3844B1F80DF686E96128A39");
        public static readonly DS.OID CategoryUserPrivateStorageOID                    = OID.FromString("00000004B962BEFD751B4CB2BF9A5B887E58619A");
		/// <summary>
		/// A display name kept next to the OID of the same category. It is a static readonly
		/// string, not a const, so callers read it at run time rather than compiling it in.
		/// </summary>
		public static readonly string CategoryUserPrivateStorageName				= "JalmeZo.System.Data.User folders storage";
        public static readonly DS.OID CategoryUsersAuxilaryFoldersStorageOID           = OID.FromString("00000004305309C8D1D1415E93616A5411BA02F3");
        public static readonly DS.OID CategoryObjecWithCertificatesOID                 = OID.FromString("00000004B900A51EBD25464BB354A9A31038C3B3");
        public static readonly DS.OID CategoryUsersSharedFolderOID                     = OID.FromString("00000004EEA52434DA744197846DCD3B222AC852");
		public static readonly string CategoryUsersSharedFolderName					= "JalmeZo.System.Messaging.Shared folder";

        /// <summary>
        /// Shares its member name with Objects.FullDataSearchSettingsOID but holds a different
        /// value; code must qualify it with the class it means.
        /// </summary>
        public static readonly DS.OID FullDataSearchSettingsOID = OID.FromString ("0000000438927391A3E848039DA8ADA118484074");

        /// <summary>
        /// Each nested class pairs an attribute name, a const, with its property tag, a static
        /// field that isn't readonly. The tags in use run from 0x2604001E to 0x260B001E, one per
        /// attribute and not in declaration order. A new attribute therefore needs a value outside
        /// these eight.
        /// </summary>
        public static class CommonObjects
        {
            public static class Attributes
            {
                public static class SupportEmail
                {
                    public const string Name = "Support email";
                    public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x2607001E);
                }

                public static class AdministratorDocumentation
                {
                    public const string Name = "Administrator documentation";
                    public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x2609001E);
                }

                public static class UserDocumentation
                {
                    public const string Name = "User documentation";
                    public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x2608001E);
                }

                public static class ProductName
                {
                    public const string Name = "Product name";
                    public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x2604001E);
                }

                public static class WebSite
                {
                    public const string Name = "Web site";
                    public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x2605001E);
                }

                public static class Forum
                {
                    public const string Name = "Forum";
                    public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x2606001E);
                }

                public static class FeedbackPage
                {
                    public const string Name = "Feedback page";
                    public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x260A001E);
                }

                public static class SurveyPage
                {
                    public const string Name = "Survey page";
                    public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x260B001E);
                }
            }
        }
    }
}
