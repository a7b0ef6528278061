/*
 * Groups the identifiers for a category, an object and one attribute, and callers read these
 * static fields directly. Each OID is produced by OID.FromString and the attribute's tag by
 * PropertyTag.FromUInt32. Each value is computed when its nested class is initialized. The
 * attribute can be addressed by OID, by tag or by its display name.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema
{
    public static class DictionaryStateOfExecution
    {
        public static class Category
        {
            public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D0215BC43C1F4847A5D45C2D6CD6B0D4");
            public static string Name = "JalmeZo.Business logic.Document monitoring.State of executing.Dictionary";
        }
        public static class Object
        {
            public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000423843DE4FE9442579AC9CD3CC2AA1E3E");
        }

        public static class Attributes
        {
            public static class StateOfExecution
            {
                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EA4EB815FCCE4167ABED79CA0E8158F2");
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x502C1F00);
                public static string Name = "State of execution";
            }
        }
    }
}
