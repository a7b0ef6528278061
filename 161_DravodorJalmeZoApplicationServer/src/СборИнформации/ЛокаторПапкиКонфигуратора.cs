using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации
{
	/// <summary>
	/// Finds the configurator's folder: the folder its assembly was loaded from.
	/// </summary>
	internal static class ЛокаторПапкиКонфигуратора
	{
		public static string Найти()
		{
			return Path.GetDirectoryName(ЛокаторПриложений.Конфигуратор);
		}
	}
}
