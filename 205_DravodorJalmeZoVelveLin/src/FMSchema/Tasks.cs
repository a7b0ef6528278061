/*
 * Holds the OID named UpdateAddressBook in a nested static class, so callers refer to it as
 * Tasks.UpdateAddressBook.OID.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.VelveLin.FMSchema
{
    public static class Tasks
    {
        public static class UpdateAddressBook
        {
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000003A4D1CCB55B8488889E99E19ACF126A2");
        }
    }
}
