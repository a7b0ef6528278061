// No part defined it; written from its caller 112 Controllable/TasksOnControl/TaskControlFolderForm, which gets it from
// the "EDMS" module.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS
{
	/// <summary>
	/// Folders of tasks on control of the EDMS module.
	/// </summary>
	public interface ITasksOnControlManager : IDisposable
	{
		/// <summary>Fills the folder of tasks on control again.</summary>
		void ReloadFolder(DS.OID folderOID);
	}
}
