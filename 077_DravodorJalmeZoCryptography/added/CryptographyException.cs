using System;
using Dravodor.JalmeZo.Cryptography.Inter;

namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// The error of a cryptographic operation, with the status that tells callers how to treat it.
	/// </summary>
	public class CryptographyException : Exception
	{
		public CryptographyException(string message)
			: base(message)
		{
		}

		public CryptographyException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// The status of the error.
		/// </summary>
		public ExceptionStatus Status { get; set; }
	}
}
