namespace Dravodor.InternetMail.Mime
{
	/// <summary>
	/// Defines the actual type of a multipart.
	/// <note type="quotes">
	/// MUST Support subtypes: mixed, alternative, parallel, digest. 
	/// Recommended subtypes: related, report(delivery status), signed, encrypted, form-data. 
	/// May Support: byteranges.
	/// </note>
	/// </summary>
	internal enum MimeMultiPartType
	{
		Mixed,
		Alternative,
		Parallel,
		Related,
		/// <summary>
		/// see RFC 1892 - An Extensible Message Format for Delivery Status Notifications
		/// </summary>
		Report,
		Signed,
		/// <summary>
		/// Unknown is -1, so it never clashes with the other subtypes, which number from zero.
		/// </summary>
		Unknown = -1
	}
}
