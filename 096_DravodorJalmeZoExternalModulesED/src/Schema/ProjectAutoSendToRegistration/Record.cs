/*
 * Provides identifiers for a record category used in project registration by department. It holds
 * the category's name and OID, plus tags for two attributes: one for the department and one for
 * project document types. Lookups go by Category.ID and by each attribute's Tag; the Name
 * constants are matching labels and play no part in computing either value.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.ProjectAutoSendToRegistration
{
    public static class Record
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Document project.Registration in department.Record";
            public readonly static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DC01BC62AA1041B6A589CFD4743FC459");
        }

        public static class Attributes
        {
            public static class DepartmentForProjectRegistration
            {
                public const string Name = "Department for project registration";
                public static readonly DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x51810F00);
            }

            public static class DocTypes
            {
                public const string Name = "Project document types";
                public static readonly DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x54211F00);
            }
        }
    }
}
