/*
 * Configures the ACL updater base class for the public contacts storage, which resets that
 * storage's ACLs once, when its version is 0, and reaches final version 1.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.VersionUpdaterCallbacks
{
	class PublicContactsUpdater : VersionUpdaterCallbacks.Helpers.ACLUpdaterHelper
	{
		public override string MessageBegin { get { return Resource.PublicContactUpdateStarted; } }

		public override string MessageEnd { get { return Resource.PublicContactUpdateFinished; } }

		public override DS.OID ObjectOIDWithVersion { get { return PublicContactsStorage.OID; } }

		public override int FinalVersion { get { return 1; } }
	}
}
