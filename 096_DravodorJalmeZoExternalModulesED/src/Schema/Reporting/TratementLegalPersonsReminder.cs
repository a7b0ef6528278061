/*
 * Declares the name and OID of a reminder report category, two attribute tags for RDLC files with
 * and without grouping, and a report subsystem folder OID. Its attribute classes carry only a Tag
 * and no Name. Their literals match those in PhisicalPersonsRequests, so both categories resolve
 * those attributes to equal tags.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
    public static class TratementLegalPersonsReminder
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Reporting.Tratement legal persons reminder";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040AFB8837095A4C759066422D83040971");

            public static class Attributes
            {
                public static class RdlcFileWithGroup
                {
                    public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8438001E);
                }

                public static class RdlcFileWithoutGroup
                {
                    public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8437001E);
                }
            }
        }

        public static class ReportSubsystem_Folder
        {
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000BCDC213CA2A94FE18674F6ABB945E89B");
        }
    }
}
