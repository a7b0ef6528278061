using System;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
	/// <summary>
	/// The task manager a session owns: the public manager, disposed with the session.
	/// </summary>
	internal interface ITaskManagerInternal : ITaskManager, IDisposable
	{
	}
}
