/*
 * Holds the category for named-property definitions and a fixed set of property-set strings. Each
 * string combines a "MAPI." prefix with the GUID of a standard MAPI property set, such as
 * PSETID_Address or PS_PUBLIC_STRINGS.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public class MAPINamedProperties
    {
        public MAPINamedProperties()
        {
        }

        public static class Category
        {
            public const string Name = "JalmeZo.System.Messaging.MAPI.Named properties";
            public static readonly DS.OID OID = Converters.OID.FromString("00000004EE42891543BE49BC82F0D20535C004BB");
        }

        /// <summary>
        /// Letter case in these strings matters wherever they meet a case-sensitive comparison,
        /// such as the property-set check in MAPINameID.Equals. The lowercase hex in PSETID_Note
        /// and PSETID_Log therefore has to stay as written.
        /// </summary>
        public static class PropertySets
        {
            public static readonly string PSETID_Appointment = "MAPI.00062002-0000-0000-C000-000000000046";
            public static readonly string PSETID_Task = "MAPI.00062003-0000-0000-C000-000000000046";
            public static readonly string PSETID_Address = "MAPI.00062004-0000-0000-C000-000000000046";
            public static readonly string PSETID_Common = "MAPI.00062008-0000-0000-C000-000000000046";
            public static readonly string PSETID_Note = "MAPI.0006200e-0000-0000-C000-000000000046";
            public static readonly string PSETID_Log = "MAPI.0006200a-0000-0000-C000-000000000046";
            public static readonly string PS_PUBLIC_STRINGS = "MAPI.00020329-0000-0000-C000-000000000046";
            public static readonly string PS_INTERNET_HEADERS = "MAPI.00020386-0000-0000-C000-000000000046";
        }
    }
}
