namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef
{
	/// <summary>
	/// How a named property is named: by a numeric id (LID) or by a string.
	/// </summary>
	public enum TnefNameIdKind : int
	{
		LID = 0,
		Name = 1
	}
}
