namespace Dravodor.JalmeZo.Messaging.Plugin.SpellCheck
{
	/// <summary>
	/// Outcome of a spell-check prompt. Unspecified is the default value.
	/// </summary>
	internal enum Decision
	{
		/// <summary>
		/// No (other) option was passed.
		/// </summary>
		Unspecified,

		/// <summary>
		/// Ignore has been clicked, and nothing else.
		/// </summary>
		Ignore,

		/// <summary>
		/// Replace button has been clicked.
		/// </summary>
		Replace
	}
}
