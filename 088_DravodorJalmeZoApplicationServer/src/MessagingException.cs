using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
	/// <summary>
	/// Messaging exception
	/// </summary>
	[Serializable]
	public class MessagingException: JalmeZoException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public MessagingException(): 
			base()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">Specifies the message for exception.</param>
		public MessagingException(string message): 
			base(message)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">Specifies the message for exception.</param>
		/// <param name="innerException">Specifies the inner exception.</param>
		public MessagingException(string message, Exception innerException): 
			base(message, innerException)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">Specifies the message for exception.</param>
		/// <param name="args">Specifies the optional arguments.</param>
		public MessagingException(string message, params object[] args): 
			base(message, args)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="innerException">Specifies inner exception.</param>
		/// <param name="message">Specifies the message for exception.</param>
		/// <param name="args">Specifies the optional arguments.</param>
		public MessagingException(Exception innerException, string message, params object[] args):
			base(innerException, message, args)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serializationInfo">Serialization information.</param>
		/// <param name="serializationContext">Serialization context.</param>
		protected MessagingException(SerializationInfo serializationInfo, StreamingContext serializationContext):
			base(serializationInfo, serializationContext)
		{
		}
	}
}
