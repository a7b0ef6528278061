/*
 * Holds two readonly task identifiers, each in its own nested class named for the task and parsed
 * by OID.FromString when that class is initialized.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using DS;
    using OID = DS.OID;

    public static class Tasks
    {
        public static class UpdateInternetAddressBook
        {
            public readonly static OID OID = ApplicationServer.Converters.OID.FromString("00000000953BE9C8B5DA4B6BBF5391EACA3BA439");
        }

        public static class SynchronizeInternetAddressBooksBetweenServers
        {
            public readonly static OID OID = ApplicationServer.Converters.OID.FromString("0000000081428F22204B4CBE885112644BF5668A");
        }
    }
}
