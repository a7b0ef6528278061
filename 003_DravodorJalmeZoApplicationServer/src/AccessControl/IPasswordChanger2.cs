namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
	/// <summary>
	/// Интерфейс смены пароля обычного пользователя
	/// </summary>
	public interface IPasswordChanger2 : IPasswordChanger
	{
		/// <summary>
		/// Предыдущий пароль пользователя
		/// </summary>
		byte[] OldScrambledPassword { set; }
	}
}
