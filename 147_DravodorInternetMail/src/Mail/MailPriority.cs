namespace Dravodor.InternetMail.Mail
{
	/// <summary>
	/// indicates the priority of this email
	/// </summary>
	public enum MailPriority
	{
		/// <summary>
		/// normal prio
		/// </summary>
		Normal = 0,
		/// <summary>
		/// low prio
		/// </summary>
		Low = 1,
		/// <summary>
		/// high prio
		/// </summary>
		High = 2,
		/// <summary>
		/// same as high
		/// </summary>
		Highest = 3,
		/// <summary>
		/// same as low
		/// </summary>
		Lowest = 4
	}
}
