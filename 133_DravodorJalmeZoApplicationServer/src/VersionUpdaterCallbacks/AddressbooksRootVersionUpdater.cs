/*
 * Configures ACLUpdaterHelper for the address book container: its OID carries the version, start
 * and finish messages come from resources, and the final version is 1; only these four properties
 * are overridden.
 */
using Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks.Helpers;


namespace Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks
{
    internal class AddressbooksRootVersionUpdater : ACLUpdaterHelper
    {
        public override DS.OID ObjectOIDWithVersion
        {
            get { return Messaging.Schema.AddressBookContainer.OID; }
        }
        public override string MessageBegin
        {
            get { return Resource.AddressbooksRootUpdateStart; }
        }

        public override string MessageEnd
        {
            get { return Resource.AddressbooksRootUpdateFinish; }
        }

        public override int FinalVersion
        {
            get { return 1; }
        }
    }
}
