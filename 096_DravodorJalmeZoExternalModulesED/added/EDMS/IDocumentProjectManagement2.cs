// No part defined it; written from its callers (001 DocumentProjectStateHelper, 112 DocumentProjectForm and
// DocumentProjectExt, 152 EDMSController), which reach it through the "EDMS" module's InterfaceHolder.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS
{
	/// <summary>
	/// Document projects (drafts) of the EDMS module.
	/// </summary>
	public interface IDocumentProjectManagement2 : IDisposable
	{
		/// <summary>Project state of the document.</summary>
		DocumentProjectState GetState(DS.OID documentOID);

		/// <summary>Gives the project to another employee.</summary>
		void ChangeOwner(DS.OID documentOID, DS.OID employeeOID);
	}
}
