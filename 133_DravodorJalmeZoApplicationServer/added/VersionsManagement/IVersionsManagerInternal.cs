using System;

namespace Dravodor.JalmeZo.ApplicationServer.VersionsManagement
{
	/// <summary>
	/// The versions manager a session owns: the public manager, disposed with the session.
	/// </summary>
	internal interface IVersionsManagerInternal : IVersionsManager, IDisposable
	{
	}
}
