/*
 * Holds one object identifier for the user profile, parsed from hex when the class is first used.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Profiles
{
    public static class UserProfile
    {
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000096A224E80D1C404287D8D669FDD68549");
    }
}
