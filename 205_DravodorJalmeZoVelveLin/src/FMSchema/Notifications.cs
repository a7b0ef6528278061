/*
 * Holds one OID, named ReceiveErrorNotification, created from a hex string by a static field
 * initializer.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.VelveLin.FMSchema
{
    public static class Notifications
    {
        public static readonly DS.OID ReceiveErrorNotification = OID.FromString("00000000E413E9CC704F4BABB6F53A3541B94059");
    }
}
