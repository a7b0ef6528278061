// No part defined it; written from its callers (001 EDMSRoutePointHolder, 112 ApprovalBaseForm),
// which get it from the "EDMS" module and dispose it after use.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS
{
	/// <summary>
	/// Assistants of the EDMS module: employees who prepare tasks on behalf of others.
	/// </summary>
	public interface IAssistManager : IDisposable
	{
		/// <summary>Whether the current user is an assistant of the given employee.</summary>
		bool IsCurrentUserAssistantOf(DS.OID employeeOID);

		/// <summary>The assistant has finished preparing the route point: it goes on to its executor.</summary>
		void MoveToExecutor(DS.OID routePointOID);

		/// <summary>Marks the assistant's work on the route point as completed.</summary>
		void MarkAsCompleted(DS.OID routePointOID);

		/// <summary>Moves the route point to the finished tasks of the user it was done for.</summary>
		void MoveToFinishedForSpecifiedUser(DS.OID routePointOID);
	}
}
