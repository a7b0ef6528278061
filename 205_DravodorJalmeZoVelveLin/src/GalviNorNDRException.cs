using System;
using System.Runtime.Serialization;

using DS;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;

namespace Dravodor.JalmeZo.VelveLin
{
	/// <summary>
	/// Will be raised when an unspecified exception has occured within the GalviNor API
	/// </summary>
	[Serializable]
	public class GalviNorNDRException : GalviNorException
	{
		#region Properties (2) 

		/// <summary>
		/// Gets or sets the message OID.
		/// </summary>
		/// <value>The message OID.</value>
		public OID MessageOID
		{
			// Null unless the three-argument constructor set it or a caller assigned it
			// afterwards; the public setter allows filling it after construction.
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the recipients.
		/// </summary>
		/// <value>The recipients.</value>
		public RecipientAddressDescription[] Recipients
		{
			// Null unless set; may also be empty if the caller passed an empty array, since no
			// check is made here.
			get;
			set;
		}

		#endregion Properties 

		#region Constructors (7) 

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorNDRException"/> class.
		/// </summary>
		public GalviNorNDRException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorNDRException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="messageOID">The message OID.</param>
		/// <param name="recipients">The recipients.</param>
		public GalviNorNDRException(string message, OID messageOID, RecipientAddressDescription[] recipients)
			: base(message)
		{
			// This is the only constructor that fills MessageOID and Recipients. Every other
			// constructor leaves both null, so code reading them must handle null.
			// GalviNorNDRNonCriticalException passes its three-argument form through here.
			// Because it derives from this class, a catch of GalviNorNDRException also receives
			// the non-critical variant with the same values.
			MessageOID = messageOID;
			// The array reference is stored as passed, not copied, so later changes to the
			// caller's array show through Recipients.
			Recipients = recipients;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorNDRException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public GalviNorNDRException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorNDRException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public GalviNorNDRException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorNDRException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="args">Arguments passed into the string.Format call, whose result becomes the exception message</param>
		public GalviNorNDRException(string message, params object[] args)
			: base(string.Format(message, args))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorNDRException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="args">Arguments passed into the string.Format call, whose result becomes the exception message</param>
		public GalviNorNDRException(Exception innerException, string message, params object[] args)
			: base(string.Format(message, args), innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorNDRException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected GalviNorNDRException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion Constructors 
	}

	/// <summary>
	/// Will be raised when an unspecified exception has occured within the GalviNor API
	/// </summary>
	[Serializable]
	public class GalviNorNDRNonCriticalException : GalviNorNDRException
	{
		#region Constructors (5) 

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorNDRNonCriticalException"/> class.
		/// </summary>
		public GalviNorNDRNonCriticalException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorNDRNonCriticalException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="messageOID">The message OID.</param>
		/// <param name="recipients">The recipients.</param>
		public GalviNorNDRNonCriticalException(string message, OID messageOID, RecipientAddressDescription[] recipients)
			: base(message, messageOID, recipients)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorNDRNonCriticalException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="args">Arguments passed into the string.Format call, whose result becomes the exception message</param>
		public GalviNorNDRNonCriticalException(string message, params object[] args)
			: base(string.Format(message, args))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorNDRNonCriticalException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="args">Arguments passed into the string.Format call, whose result becomes the exception message</param>
		public GalviNorNDRNonCriticalException(Exception innerException, string message, params object[] args)
			: base(string.Format(message, args), innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GalviNorNDRNonCriticalException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		protected GalviNorNDRNonCriticalException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion Constructors 
	}
}
