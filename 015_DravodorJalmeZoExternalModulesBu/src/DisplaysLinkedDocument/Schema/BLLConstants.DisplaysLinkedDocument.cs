/*
 * Fixed schema identifiers for the "Displays linked document" category: its name, its OID and the
 * tag of its Linked document attribute, so callers use these constants instead of repeating
 * literals.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DisplaysLinkedDocument.Schema
{
    public class DisplaysLinkedDocument
    {
        #region Nested Types

        public static class Category
        {
            #region Constants and Fields

            public const string Name = "JalmeZo.Business logic.Displays linked document";

            public static readonly DS.OID OID = Converters.OID.FromString("0000000476CBAEABD8F44C198949325CD7E8AEA8");

            #endregion
        }

        public static class Attributes
        {
            #region Nested Types

            public static class LinkedDocument
            {
                #region Constants and Fields

                /// <summary>
                /// A const, so the text is copied into callers at compile time and changing it
                /// means rebuilding them. The static readonly OID and tag are read at run time
                /// instead.
                /// </summary>
                public const string Name = "Linked document";

                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x80990F00");

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
