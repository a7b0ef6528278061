/*
 * OID of the Request group of typical texts. The field is static but not readonly, so it can be
 * reassigned at run time.
 */
using fdaci = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    public class TypicalText
    {
        public class Groups
        {
            public class Request
            {
                public static DS.OID OID = fdaci::OID.FromString("00000000F7D9FB171E994D10BDB637BC94EE8EE8"); // Request
            }
        }
    }
}
