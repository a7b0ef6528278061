using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.VelveLin
{
	/// <summary>
	/// Will be raised when an unspecified exception has occured within the GalviNor API
	/// </summary>
	[Serializable]
	public class GalviNorException : Dravodor.JalmeZo.ApplicationServer.JalmeZoException
	{
		#region Constructors (6) 

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorException"/> class.
		/// </summary>
		public GalviNorException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public GalviNorException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public GalviNorException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="args">Arguments passed into the string.Format call, whose result becomes the exception message</param>
		public GalviNorException(string message, params object[] args)
			: base(string.Format(message, args))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="args">Arguments passed into the string.Format call, whose result becomes the exception message</param>
		public GalviNorException(Exception innerException, string message, params object[] args)
			: base(string.Format(message, args), innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected GalviNorException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion
	}
}
