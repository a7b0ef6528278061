using System;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting
{
	/// <summary>
	/// Describes extended message transfer features supported by a transport
	/// </summary>
	[Flags]
	public enum ExtendedMailMessageFutures : int
	{
		None = 0,
		EmbeddedMessages = 1,
		LoadEmbeddedsAsEml = 2,
		/// <summary>
		/// All sets the low 16 bits (0xFFFF), covering EmbeddedMessages (1) and any flag added
		/// below bit 16.
		/// </summary>
		All = 65535
	}
}
