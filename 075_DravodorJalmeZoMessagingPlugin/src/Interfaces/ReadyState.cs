namespace Dravodor.JalmeZo.Messaging.Plugin.Interfaces
{
	/// <summary>
	/// The state of the IE object.
	/// <para>
	/// See http://msdn.microsoft.com/workshop/browser/webbrowser/reference/enums/readystateconstants.asp
	/// </para>
	/// </summary>
	public enum ReadyState
	{
		/// <summary>
		/// Not initialized.
		/// </summary>
		Uninitialized = 0,

		/// <summary>
		/// Loading
		/// </summary>
		Loading = 1,

		/// <summary>
		/// Loading finished.
		/// </summary>
		Loaded = 2,

		/// <summary>
		/// Interactive mode starts.
		/// </summary>
		Interactive = 3,

		/// <summary>
		/// Document is complete.
		/// </summary>
		Complete = 4
	}
}
