/*
 * Holds only the OID of the category for folders with completed projectible documents, parsed on
 * first use. There is no name constant and no attributes.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema
{
    public class FolderWithCompletedProjectibleDocuments
    {
        #region Constants and Fields

        public static readonly DS.OID CategoryOID = Converters.OID.FromString("0000000410475ACFF2F44D128C067E8BB3B54D2D");

        #endregion
    }
}
