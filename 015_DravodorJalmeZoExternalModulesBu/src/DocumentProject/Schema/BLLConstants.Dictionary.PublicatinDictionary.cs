/*
 * Identifiers for the dictionary used for publication by unique name: its category name and OID,
 * the dictionary object under Objects, and the Records attribute.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema
{
    public class PublicationDictionary
    {
        #region Nested Types

        public static class Category
        {
            #region Constants and Fields

            public const string Name = "JalmeZo.Business logic.Document project.Publish by unique name dictionary";

            public static readonly DS.OID OID = Converters.OID.FromString("000000044890A3095BBB4F9D8F9E1C0A9C90902B");

            #endregion
        }

        public static class Objects
        {
            #region Constants and Fields

            public static readonly DS.OID Dictionary = Converters.OID.FromString("000000004A5EBE277BE646DC879096817751D611");

            #endregion
        }

        public static class Attributes
        {
            #region Nested Types

            /// <summary>
            /// Records is the only attribute here that carries an OID next to its tag. The two are
            /// separate constants, so changing one leaves the other as it was.
            /// </summary>
            public static class Records
            {
                #region Constants and Fields

                public static readonly string Name = "Records";

                /// <summary>
                /// Tag for the Records property, parsed from its hex string when the class is first
                /// used.
                /// </summary>
                public static readonly TPropertyTag Tag = PropertyTag.FromString("0x360F1F00");

                public static readonly DS.OID OID = Converters.OID.FromString("00000004C783D28521514437B7793FC180A6B04B");

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
