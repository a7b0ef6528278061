/*
 * Identifiers for the document-project dictionary: the category name and OID that describe the
 * dictionary type, and in Objects the OID of the dictionary object itself.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema
{
    public class Dictionary
    {
        #region Nested Types

        public static class Category
        {
            #region Constants and Fields

            public const string Name = "JalmeZo.Business logic.Document project.Dictionary";

            public static readonly DS.OID OID = Converters.OID.FromString("00000004F41FC4BEAF52438F8B31027BAB5F26C3");

            #endregion
        }

        /// <summary>
        /// This holds an instance identifier, which is distinct from the category OID above, and
        /// the two cannot stand in for each other.
        /// </summary>
        public static class Objects
        {
            #region Constants and Fields

            public static readonly DS.OID Dictionary = Converters.OID.FromString("0000000038BD192C11FB46AD9D37DC552B33EA66");

            #endregion
        }

        #endregion
    }
}
