using System;
using System.IO;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion
{
	/// <summary>
	/// Converts a message body read from one stream into another format written to another stream.
	/// </summary>
	public abstract class TextConverter
	{
		public abstract void Convert(Stream input, Stream output);
	}
}
