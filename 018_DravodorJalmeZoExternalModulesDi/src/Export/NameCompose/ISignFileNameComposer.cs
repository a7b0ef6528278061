namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Export.NameCompose
{
	/// <summary>
	/// Определяет методы формирования ищбражения имен файлов подписи.	
	/// </summary>
	internal interface ISignFileNameComposer
	{
		/// <summary>
		/// Формирует изображение имени файла подписи pkcs7, с одинаковым именем с основным файлом.
		/// </summary>
		/// <param name="rec"></param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentException"><paramref name="rec"/> не инициализирован поля класса <see cref="SignatureRecordInfo"/></exception>
		string ComposeP7SFileName(SignatureRecordInfo rec);
	}
}
