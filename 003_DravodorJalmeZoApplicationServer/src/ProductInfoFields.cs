namespace Dravodor.JalmeZo.ApplicationServer
{
	/// <summary>
	/// Properties which should be specified by solution (i.e. Name, Email, URLs and etc.).
	/// </summary>
	public enum ProductInfoFields
	{
		/// <summary>
		/// The values are single bits, so callers can combine fields in one mask, for example
		/// ProductName | SupportEmail = 0x0003.
		/// </summary>
		ProductName = 0x0001,
		SupportEmail = 0x0002,
		ProductSite = 0x0004,
		ProductForum = 0x0008,
		AdminDocumentationURL = 0x0010,
		UserDocumentationURL = 0x0020,
		FeedbackURL = 0x0040,
		SurveyURL = 0x0080,
	}
}
