/*
 * Holds the route processing settings category and one attribute whose name refers to starting the
 * next routes on success; the attribute can be addressed by OID or by property tag. Every field
 * here, including Name, is a plain static field. Each is evaluated when its nested class
 * initializes and can be reassigned later, unlike the const or readonly members elsewhere.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Route
{
    public static class ProcessingSettings
    {
        public static class Category
        {
            public static string Name = "JalmeZo.EDMS.Routes.Processing settings";
            public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004976F521B589242F1A5FF2547CE3DB745");

            public static class Attributes
            {
                public static class StartNextRoutesSuccess
                {
                    public static string Name = "Start next routes on success";
                    public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000046F72234A7CF84CC5B0BC2A3922D355C9");
                    public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x7490000B);
                }
            }
        }
    }
}
