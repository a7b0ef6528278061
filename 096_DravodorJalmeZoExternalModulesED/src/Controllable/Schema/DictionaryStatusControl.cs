/*
 * Holds the identifiers for a status category, one object and that object's Status attribute, all
 * as static fields. Each field is evaluated when its enclosing nested class is first initialized.
 * The attribute exposes an OID, a property tag and a display name side by side, so callers can
 * address it in whichever form the calling API expects.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema
{
    public static class DictionaryStatusControl
    {
        public static class Category
        {
            public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004AD12D4EF381F4957A3C54B7F2B258F6C");
            public static string Name = "JalmeZo.Business logic.Document monitoring.Monitoring status dictionary";
        }
        public static class Object
        {
            public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004BA27248BDC9F40168EA2923F1B176203");
        }

        public static class Attributes
        {
            public static class Status
            {
                public static DS.OID OID
                    = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EA4EB815FCCE4167ABED79CA0E8158F2");
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x7FF71F00);
                public static string Name = "Status";
            }
        }
    }
}
