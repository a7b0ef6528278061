using Dravodor.InternetMail.Protocols;


namespace Dravodor.InternetMail.POP3.Client
{
	/// <summary>  
	/// POP3 клиент.
	/// </summary>
	public sealed class Pop3Client : Pop3ClientBase
	{
		/// <summary>
		/// Создает новый POP3 клиент.
		/// </summary>
		/// <param name="callback">его обработчик обратного вызова.</param>
		public Pop3Client(IPop3ClientCallback callback) : base(callback)
		{
		}
	} // Dravodor.InternetMail.POP3.Client.Pop3Client
}
