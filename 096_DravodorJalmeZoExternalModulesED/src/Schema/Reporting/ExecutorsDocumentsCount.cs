/*
 * Holds the identifiers for an executors document count report: the category name and Id, an
 * attribute for the report's RDLC file name, and a separate object Id. The attribute can be
 * reached by tag or by Id. Attributes is nested inside Category, so the path is
 * Category.Attributes.RdlcFileName. The names are static readonly strings rather than const, so
 * they are read at run time instead of being copied into callers.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
    public static class ExecutorsDocumentsCount
    {
        public static class Category
        {
            public readonly static string Name = "JalmeZo.EDMS.Reporting.Executors documents count";
            public static DS.OID Id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DF0B9BD92A0447918F44974E1E4AB650");

            public static class Attributes
            {
                public static class RdlcFileName
                {
                    public static readonly string Name = "Rdlc filename for report";
                    public readonly static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x5010001E);
                    public readonly static DS.OID Id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D4544BFDA0944DE1939D5AD45EABD6E0");
                }
            }
        }

        public static class Object
        {
            public readonly static DS.OID Id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000FCA6199AAF4D441F837946C65DA32162");
        }
    }
}
