// No part defined it; written from its callers in 112 (IncomingLetterForm, CitezenRequestForm, NPADocumentForm) and 127,
// which get it from the "EDMS" module and read the department's folders, and from its implementation 034 Department;
// the incoming and registration folders and the member list are read by 040 (routing module) through 034's DepartmentsCache.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
	/// <summary>
	/// The current user's department in the EDMS module.
	/// </summary>
	public interface IDepartment : IDisposable
	{
		/// <summary>The department object.</summary>
		DS.OID ID { get; }

		/// <summary>Display name of the department.</summary>
		string Name { get; }

		/// <summary>Outbox folder of the department.</summary>
		DS.OID OutboxFolder { get; }

		/// <summary>Inbox folder of the department.</summary>
		DS.OID InboxFolder { get; }

		/// <summary>Folder of the department's citizen requests.</summary>
		DS.OID CitizenRequestsFolder { get; }

		/// <summary>Folder of the tasks incoming to the department.</summary>
		DS.OID IncomingToDepartment { get; }

		/// <summary>Inbox folder for documents sent for registration.</summary>
		DS.OID InboxFolderForRegistrationFolder { get; }

		/// <summary>The department's employees.</summary>
		DS.OID[] Users { get; }
	}
}
