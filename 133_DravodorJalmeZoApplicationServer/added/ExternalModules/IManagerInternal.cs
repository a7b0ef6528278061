using System;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules
{
	/// <summary>
	/// The external modules manager a session owns: the public manager (with IManager2's registration
	/// of the modules folder's packages, which the console asks for), disposed with the session.
	/// </summary>
	internal interface IManagerInternal : IManager2, IDisposable
	{
	}
}
