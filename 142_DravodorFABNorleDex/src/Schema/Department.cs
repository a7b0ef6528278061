/*
 * Holds the identifiers used to read department data: an OID for the department category, an OID
 * for the department dictionary object, and property tags for the departments list, department and
 * organization. All are built once, when each nested class is first used, from fixed string or
 * integer forms.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using DepartmentSchema = Dravodor.FAB.NorleDex.Schema.Department;
using OID = DS.OID;

namespace Dravodor.FAB.NorleDex.Schema
{
    internal class Department
    {
        public static class Category
        {
            public static OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D9E68BF55ED340E381AA02A6E7DAA8B0");
        }

        public static class Objects
        {
            /// <summary>
            /// OIDs are parsed from hex strings through the Converters OID type, not the DS alias,
            /// and stored as DS.OID.
            /// </summary>
            public static OID DepartmentDictionaryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000F2D25111C72C4CC290187F45BD552F1B");
        }

        public static class Attributes
        {
            public static class Departments
            {
                public static TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x360E1F00");
            }

            /// <summary>
            /// Name pairs a plain string key with the tag. Tag is readonly here, unlike
            /// Departments.Tag, which is an ordinary writable static field.
            /// </summary>
            public static class Organization 
            {
                public const string Name = "Organization";
                public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromInt32(0x34080F00);
            }

            public static class Department 
            {
                public const string Name = "Department";
                public static readonly TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromInt32(0x34040F00);
            }
        }
    }
}
