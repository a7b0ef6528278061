using System;

namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// The outcome of checking a signature.
	/// </summary>
	public class VerificationInfo
	{
		/// <summary>
		/// True when the signature is valid and the object is unchanged since it was signed.
		/// </summary>
		public bool Result { get; set; }

		/// <summary>
		/// The signing time the provider found, DateTime.MinValue when it has none.
		/// </summary>
		public DateTime TimeStamp { get; set; }
	}
}
