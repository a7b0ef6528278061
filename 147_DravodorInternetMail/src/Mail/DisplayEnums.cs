namespace Dravodor.InternetMail.Mail
{
	/// <summary>
	/// See RFC 3798 section 3.2.3
	/// </summary>
	public enum DispositionTypeEnum { Displayed, Dispatched, Processed, Deleted, Denied, Failed }
	/// <summary>
	/// See RFC 3798 sectio 3.2.3.2
	/// </summary>
	public enum ActionModeEnum { Automatic, Manual }
	/// <summary>
	/// See RFC 3798 section 3.2.2
	/// </summary>
	public enum ActionEnum { Failed, Delayed, Delivered, Relayed, Expanded }

}
