namespace JalmeZo.WebApi.Interfaces.Mails
{
	/// <summary>
	/// Информация по почте (используется в Dashboard при инициализации проекта)
	/// </summary>
	public class MailBoard
	{
		/// <summary>
		/// Количество входящей почты
		/// </summary>
		public int InboundCount { get; set; }
		/// <summary>
		/// Количество новой входящей почты
		/// </summary>
		public int InboundNewCount { get; set; }
		/// <summary>
		/// Количество отправленной почты
		/// </summary>
		public int SentCount { get; set; }
		/// <summary>
		/// Перечень обновлений по входящей почте
		/// </summary>
		public MailDescriptor[] NewMails { get; set; }
	}
}
