namespace Dravodor.InternetMail.DKIM
{
	/// <summary>
	/// Represents a signing algoritm
	/// </summary>
	public enum SigningAlgorithm
	{
		/// <summary>
		/// Uses the RSA algorithm with the SHA-1 hash to compute the signature.
		/// </summary>
		RSASha1,
		/// <summary>
		/// Uses the RSA algorithm with the SHA-256 hash to compute the signature.
		/// </summary>
		RSASha256
	}
}
