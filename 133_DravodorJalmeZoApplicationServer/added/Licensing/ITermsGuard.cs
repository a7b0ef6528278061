using System;

namespace Dravodor.JalmeZo.ApplicationServer.Licensing
{
	/// <summary>
	/// A guard that holds one of the licence terms (concurrent users, user accounts and schema
	/// extensions); each guard offers its own checks and is disposed with its owner.
	/// </summary>
	internal interface ITermsGuard : IDisposable
	{
	}
}
