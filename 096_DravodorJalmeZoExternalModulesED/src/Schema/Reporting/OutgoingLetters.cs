/*
 * Identifies the outgoing letters report category and one attribute for the report's RDLC file.
 * Attributes is nested in Category. The attribute's tag literal is also used by
 * RdlcFileWithoutGroup in PhisicalPersonsRequests.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
    public static class OutgoingLetters
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Reporting.Outgoing letters";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004C783A63E7C9047FEA3595770378ED843");

            public static class Attributes
            {
                public static class RdlcFileForReport
                {
                    public const string Name = "Rdlc file for report";
                    public readonly static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8437001E);
                }
            }
        }
    }
}
