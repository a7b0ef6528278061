/*
 * Holds only the OID of the category for folders with projectible documents, parsed on first use.
 * There is no name constant and no attributes.
 */
using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema
{
    public class FolderWithProjectibleDocuments
    {
        #region Constants and Fields

        public static readonly DS.OID CategoryOID = Converters.OID.FromString("000000040229DCD1592E4A88907E34502BDE7B85");

        #endregion
    }
}
