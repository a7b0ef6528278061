using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.FileRealName
{
	/// <summary>
	/// Компонует изображения реальных имен файлов.
	/// </summary>
	internal interface IFileRealNameComposer
	{
		/// <summary>
		/// Формирует изображение имени файла с учетом кодовой страницы исходного имени файла.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="fileName"/> пустая или null.</exception>
		string ComposeFileName(string fileName);
	}
}
