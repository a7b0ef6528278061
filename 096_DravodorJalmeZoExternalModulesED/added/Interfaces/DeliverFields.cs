// No part defined it; written from its caller 112 Documents/Internal/InternalForm, which combines the flags.
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
	/// <summary>
	/// Options of delivering a document.
	/// </summary>
	[Flags]
	public enum DeliverFields
	{
		None = 0,
		/// <summary>Do not start the execution of the delivered document.</summary>
		DoNotStartExecution = 0x1,
		/// <summary>Do not send the document to its author for a vise.</summary>
		NotSendAuthorToVise = 0x2
	}
}
