// No part defined it; written from its caller 112 Sharing/ApplyRightsForm, which gets it from the "EDMS" module.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS
{
	/// <summary>
	/// Access rights of EDMS folders.
	/// </summary>
	public interface IAccessRightsManagement : IDisposable
	{
		/// <summary>Gives the folder (and what it holds) the standard access rights.</summary>
		void ApplyStandartRightsForFolder(DS.OID folderOID);
	}
}
