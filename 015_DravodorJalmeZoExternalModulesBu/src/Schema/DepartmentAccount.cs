/*
 * Holds only the name and identifier of the department account category, with no attribute tags
 * declared here.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class DepartmentAccount
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Department account";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000045DDC2E59CE2E40C5BAAC9454274957BA");
        }
    }
}
