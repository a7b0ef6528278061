/*
 * Schema constants for the publication-by-unique-name category: its name and OID, and the Publish
 * category and Publish parent unique name attributes with their property tags.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema
{
    public class PublicationByUniqueName
    {
        #region Nested Types

        public static class Category
        {
            #region Constants and Fields

            public const string Name = "JalmeZo.Business logic.Document project.Publication by unique name";

            public static readonly DS.OID OID = Converters.OID.FromString("00000004986BF2FACFB344FC91CCCE1133F16CDB");

            #endregion
        }

        public static class Attributes
        {
            #region Nested Types

            public static class PublishCategory
            {
                #region Constants and Fields

                public static readonly string Name = "Publish category";

                /// <summary>
                /// Parsed from its hex string on first use. This is a different property from the
                /// Document class's own PublicationByUniqueName tag.
                /// </summary>
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x80880F00");

                #endregion
            }

            public static class PublishParentUniqueName
            {
                #region Constants and Fields

                public static readonly string Name = "Publish parent unique name";

                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x8086001E");

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
