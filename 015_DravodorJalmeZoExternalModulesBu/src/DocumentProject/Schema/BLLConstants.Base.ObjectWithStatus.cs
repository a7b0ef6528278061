/*
 * Schema constants for the "Object with status" category: its name and OID, and the Status
 * attribute with its display name and property tag.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema
{
    public class ObjectWithStatus
    {
        #region Nested Types

        public static class Category
        {
            #region Constants and Fields

            public const string Name = "JalmeZo.Business logic.Object with status";

            public static readonly DS.OID OID = Converters.OID.FromString("00000004388F0032984A46D7830B3FA85590F48D");

            #endregion
        }

        public static class Attributes
        {
            #region Nested Types

            public static class Status
            {
                #region Constants and Fields

                public static readonly string Name = "Status";

                /// <summary>
                /// The tag is parsed from its hex string once, when the Status class is first used.
                /// </summary>
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x6F370003");

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
