/*
 * Identifies the "Document with version" category by name and OID. The class defines no
 * attributes, only the category itself.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema
{
    public class DocumentWithVersion
    {
        #region Nested Types

        public static class Category
        {
            #region Constants and Fields

            public const string Name = "JalmeZo.Business logic.Document with version";

            public static readonly DS.OID OID = Converters.OID.FromString("000000049015C34FE6234F84854CF5FCF2C81961");

            #endregion
        }

        #endregion
    }
}
