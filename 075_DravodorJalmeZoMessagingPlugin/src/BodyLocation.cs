namespace Dravodor.JalmeZo.Messaging.Plugin
{
	/// <summary>
	/// Where is the body of the mail message beeing loaded?
	/// <para>
	/// Does NOT control WYSIWYG/source mode.
	/// </para>
	/// </summary>
	public enum BodyLocation
	{
		/// <summary>
		/// Normal main message body editor.
		/// </summary>
		Message,

		/// <summary>
		/// Signature editor.
		/// </summary>
		Signature,

		/// <summary>
		/// Print Preview dialog.
		/// </summary>
		PrintPreview
	}
}
