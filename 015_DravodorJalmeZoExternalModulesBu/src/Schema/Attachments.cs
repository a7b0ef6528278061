/*
 * Declares two attachment categories. The first has only a name and identifier and covers cases
 * where attached files are required. The second is an attached file extender with a
 * main-attachment attribute tag. The regions only group these declarations for reading and have no
 * effect on compilation.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class Attachments
    {
        #region Attachments category

        public static class CategoryAttachedFilesAreRequired
        {
            /// <summary>
            /// Unlike the other names, this one has no "JalmeZo.Business logic." prefix, so it
            /// doesn't follow the naming rule the rest use.
            /// </summary>
            public const string Name = "Category.Attached files are required";
            /// <summary>
            /// The converter is qualified because this class's field is named OID.
            /// </summary>
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DFCD63A37F534F9287D5F5B462249340");
        }

        #endregion Attachments category

        #region Attached file extender

        #region Main attachment extender category

        /// <summary>
        /// AttachedFileExtender keeps Name and ID directly on the class, instead of in a nested
        /// Category class as the other schema classes do.
        /// </summary>
        public static class AttachedFileExtender
        {
            public const string Name = "JalmeZo.Business logic.Attached file extender";
            /// <summary>
            /// Because this field is named ID, the unqualified OID here resolves to the converter
            /// type from the using directive.
            /// </summary>
            public static readonly DS.OID ID = OID.FromString("0000000416539D47DD01481DB41CACB2C11EFAAC");

            public static class Attributes
            {
                public static class MainAttachment
                {
                    public const string Name = "Main attachment";
                    public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x734F000B);
                }
            }
        }
        #endregion Main attachment extender category

        #endregion Attached file extender
    }
}
