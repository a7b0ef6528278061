namespace JalmeZo.WebApi.Interfaces.Mails
{
	/// <summary>
	/// Формат тела сообщения
	/// </summary>
	public enum BodyType
	{
		/// <summary>
		/// Не задан
		/// </summary>
		None = 0,
		/// <summary>
		/// Простой текст
		/// </summary>
		PlainText = 1,
		/// <summary>
		/// RTF
		/// </summary>
		Rtf = 2,
		/// <summary>
		/// HTML
		/// </summary>
		Html = 3
	}
}
