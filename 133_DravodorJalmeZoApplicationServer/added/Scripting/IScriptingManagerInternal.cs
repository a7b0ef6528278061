using System;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting
{
	/// <summary>
	/// The scripting manager a session owns: the public manager, disposed with the session.
	/// </summary>
	internal interface IScriptingManagerInternal : IManager, IDisposable
	{
	}
}
