/*
 * Holds only the name and identifier of the employee position category, with no attribute tags
 * declared here.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class EmployeePosition
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Employee position";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000041B100714620C4563A98E20F689B02FDA");
        }
    }
}
