using System;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
	/// <summary>
	/// The messaging manager a session owns: the public manager, disposed with the session.
	/// </summary>
	internal interface IMessagingManagerInternal : IManager, IDisposable
	{
	}
}
