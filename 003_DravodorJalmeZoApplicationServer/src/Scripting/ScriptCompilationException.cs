/*
 * Exception for failed script compilation, derived from JalmeZoException. Besides the standard
 * constructors, it has two that build the message with String.Format.
 */
using System;
using System.Runtime.Serialization;


namespace Dravodor.JalmeZo.ApplicationServer.Scripting
{
	[Serializable]
	public class ScriptCompilationException
		: JalmeZoException
	{
		#region Initialization
		public ScriptCompilationException()
		{
		}

		public ScriptCompilationException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// The message is used as is, so braces in the message are not interpreted.
		/// </summary>
		public ScriptCompilationException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Braces in the message are format placeholders filled from args, so a literal brace must
		/// be doubled. Unmatched braces make String.Format throw FormatException.
		/// </summary>
		public ScriptCompilationException(string message, params object[] args)
			: base(String.Format(message, args))
		{
		}

		public ScriptCompilationException(Exception innerException, string message, params object[] args)
			: base(String.Format(message, args), innerException)
		{
		}

		/// <summary>
		/// The serialization constructor, together with [Serializable], lets the exception be
		/// deserialized when it crosses application domain boundaries.
		/// </summary>
		protected ScriptCompilationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		#endregion
	}
}
