using System;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules
{
	/// <summary>
	/// The external modules manager a session owns: the public manager, disposed with the session.
	/// </summary>
	internal interface IManagerInternal : IManager, IDisposable
	{
	}
}
