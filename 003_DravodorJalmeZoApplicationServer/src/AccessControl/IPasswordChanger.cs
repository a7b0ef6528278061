using System;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
	/// <summary>
	/// Интерфейс смены пароля обычного пользователя
	/// </summary>
	public interface IPasswordChanger : IDisposable
	{
		/// <summary>
		/// Название используемого алгоритма шифрования пароля
		/// </summary>
		string ScramblingAlgorithmName { get;}

		/// <summary>
		/// Параметры шифрования пароля
		/// </summary>
		string ScramblingKeyXmlString { get; }

		/// <summary>
		/// Зашифрованный пароль
		/// </summary>
		byte[] ScrambledPassword { set;}
	}
}
