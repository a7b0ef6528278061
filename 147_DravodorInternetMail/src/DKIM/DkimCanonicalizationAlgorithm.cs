namespace Dravodor.InternetMail.DKIM
{
	/// <summary>
	/// Specifies the Canocalization algorithms to use for a signing or verification proccess of an DKIM element 
	/// (msg content or header)
	/// </summary>
	/// <remarks>
	/// Simple allows no modification of the string (msg content or header lines).  This mode is sensitive to all 
	/// changes in the content and headers.
	/// <para>
	/// Relaxed tolerates some modification of the strings (msg content or header lines).</para>
	/// </remarks>
	public enum DkimCanonicalizationAlgorithm
	{
		/// <summary>
		/// Allows no modification of the string (msg content or header lines)
		/// </summary>
		Simple,
		/// <summary>
		/// Relaxed tolerates some modification of the strings (msg content or header lines)
		/// </summary>
		Relaxed
	}
}
