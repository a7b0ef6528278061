/*
 * Gathers the identifiers for a requests report: the category name and OID, two attributes for an
 * RDLC file with or without grouping, and the OID of a report subsystem folder. The grouped file's
 * tag is built from 0x8438001E and the ungrouped one's from 0x8437001E.
 * TratementLegalPersonsReminder repeats both literals for its own attributes of the same names.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
    public static class PhisicalPersonsRequests
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Reporting.Phisical persons requests";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041BDF1A1182004EECB49316571825F649");

            public static class Attributes
            {
                public static class RdlcFileWithGroup
                {
                    public const string Name = "Rdlc file for report with group";
                    public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8438001E);
                }

                public static class RdlcFileWithoutGroup
                {
                    public const string Name = "Rdlc file for report without group";
                    public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8437001E);
                }
            }
        }

        public static class ReportSubsystem_Folder
        {
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000D849D53A86DE46D792B6904409B87ED8");
        }
    }
}
