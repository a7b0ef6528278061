/*
 * Names the attached-file category and its one attribute, the portal file identifier, each as a
 * text name plus a numeric identifier that is computed when its own nested class initializes.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    public class AttachedFile
    {
        public AttachedFile()
        {
        }

        public static class Category
        {
            /// <summary>
            /// Unlike the other category paths in these schema classes, this one puts the module
            /// name last.
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Attached file.Oblero";

            public static DS.OID ID = OID.FromString("00000004AA16E8A12C8C43998CA854D904E49673");
        }

        #region Attributes

        public static class Attributes
        {
            public static class PortalFileID
            {
                #region Members

                public const string Name = "File identifier in portal";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x613e001e);

                #endregion Members
            }
        }
        #endregion Attributes
    }
}
