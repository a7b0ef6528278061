namespace Dravodor.InternetMail.DKIM
{
	/// <summary>
	/// Holds Key/Value pairs
	/// </summary>
	public class EmailHeader
	{
		/// <summary>
		/// The Key
		/// </summary>
		public string Key;
		/// <summary>
		/// the value
		/// </summary>
		public string Value;
		/// <summary>
		/// Indicates if the value is also longer then a single line
		/// </summary>
		public bool FoldedValue;
	}
}
