/*
 * Holds the constant name and an OID, parsed from a fixed string, for the department dictionary
 * category.
 */
namespace Dravodor.FAB.NorleDex.Schema
{
    public static class DepartmentDictionary
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Department dictionary";
            public static DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C46306F415BD41EFBDF9CF33733F984F");
        }
    }

}
