/*
 * Exception in the MessagingException hierarchy that holds no state of its own; each constructor,
 * including the format-argument overloads, passes its arguments unchanged to the matching base
 * constructor.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
	[Serializable]
	[Obfuscation(Feature = "renaming", Exclude = true)]
	public class RecursiveReportSubmissionException : MessagingException
	{
		public RecursiveReportSubmissionException()
			: base()
		{
		}

		public RecursiveReportSubmissionException(string message)
			: base(message)
		{
		}

		public RecursiveReportSubmissionException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		public RecursiveReportSubmissionException(string message, params object[] args)
			: base(message, args)
		{
		}

		public RecursiveReportSubmissionException(Exception innerException, string message, params object[] args)
			: base(innerException, message, args)
		{
		}

		/// <summary>
		/// Needed so that the Serializable type can be deserialized; all its state is restored by
		/// the base class.
		/// </summary>
		protected RecursiveReportSubmissionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
