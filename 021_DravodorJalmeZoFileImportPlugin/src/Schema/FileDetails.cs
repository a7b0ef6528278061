/*
 * Constants describing a file-details category and seven of its attributes. The category is
 * identified by a name and an OID. Each nested attribute class pairs a name with a property tag
 * built from a 32-bit value. The static fields are set once, when their class is first used.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;

namespace Dravodor.JalmeZo.FileImport.Plugin.Schema
{
    #region Description
    /* 
     * Информация о файле
     */
    public static class FileDetails
    {

        #region categories

        /// <summary>
        /// Category identity: its Name string and its ID OID.
        /// </summary>
        public static class Category
        /// Категория информации об объекте

        {

            #region category info constants

            public const string Name = "RalteVan.File details";

            /// <summary>
            /// Parsed from the hex string through the Converters OID helper.
            /// </summary>
            public static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F46B27EA47AC48F0903EA5C1AB7EE78A");

            #endregion
        }

        #endregion

        #region attributes

        /// <summary>
        /// One nested class per attribute, each with a constant Name and a static Tag.
        /// </summary>
        public static class Attributes
        {

            #region FileAuthor constants

            public static class FileAuthor
            {

                public const string Name = "File author";

                /// <summary>
                /// PropertyTag.FromUInt32 turns the raw value into a TPropertyTag; each attribute
                /// here has its own distinct value.
                /// </summary>
                public static TPropertyTag Tag = PropertyTag.FromUInt32(0x8049001EU);

            }

            #endregion

            #region FileGroup constants

            public static class FileGroup
            {

                public const string Name = "File group";

                public static TPropertyTag Tag = PropertyTag.FromUInt32(0x804D001EU);

            }

            #endregion

            #region FileNotes constants

            public static class FileNotes
            {

                public const string Name = "File notes";

                public static TPropertyTag Tag = PropertyTag.FromUInt32(0x8065001EU);

            }

            #endregion

            #region FileTags constants

            public static class FileTags
            {

                public const string Name = "File tags";

                public static TPropertyTag Tag = PropertyTag.FromUInt32(0x804B001EU);

            }

            #endregion

            #region FileTitle constants

            public static class FileTitle
            {

                public const string Name = "File title";

                public static TPropertyTag Tag = PropertyTag.FromUInt32(0x8047001EU);

            }

            #endregion

            #region FileSubject constants

            public static class FileSubject
            {

                public const string Name = "File subject";

                /// <summary>
                /// The only tag here whose value does not begin with 0x80.
                /// </summary>
                public static TPropertyTag Tag = PropertyTag.FromUInt32(0x0037001EU);

            }

            #endregion

            #region FileOrganization constants

            public static class FileOrganization
            {

                public const string Name = "File organization";

                public static TPropertyTag Tag = PropertyTag.FromUInt32(0x8048001EU);

            }

            #endregion

        }

        #endregion
    }
    #endregion
}
