/*
 * Exception type for digital signature errors that adds no state of its own. Every constructor
 * passes its arguments unchanged to the matching JalmeZoException constructor, and the protected
 * one rebuilds an instance from serialization data.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Security.Cryptography.X509Certificates;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature
{
	[Serializable]
	public class DigitalSignatureException : JalmeZoException
	{
		public DigitalSignatureException()
		{
		}
		
		
		public DigitalSignatureException(string message)
			: base(message)
		{
		}
		
		
		public DigitalSignatureException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
		
		
		public DigitalSignatureException(string message, params object[] args)
			: base(message, args)
		{
		}
		
		
		/// <summary>
		/// Takes the inner exception first so that the params arguments for the message format can
		/// still come last.
		/// </summary>
		public DigitalSignatureException(Exception innerException, string message, params object[] args)
			: base(innerException, message, args)
		{
		}
		
		
		protected DigitalSignatureException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
