using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document
{
	/// <summary>
	/// Вспомогательный класс для извлечения значения по имени ключа из словаря.
	/// </summary>
	internal class TableDataExtraction
	{
		/// <summary>
		/// Возвращает значение из словаря содержащиеся по имени ключа.
		/// </summary>
		/// <param name="data">Словарь.</param>
		/// <param name="keyName">Имя ключа.</param>
		/// <returns>Значение.</returns>
		/// <exception cref="ArgumentNullException">data - null.</exception>
		public static string GetValue(Dictionary<string, object> data, string keyName)
		{
			if (data == null)
			{
				throw new ArgumentNullException(nameof(data));
			}
			object value;
			// A missing key returns null. A present key whose value is not a string also returns
			// null, so the two cases cannot be told apart. A null keyName throws from the
			// dictionary.
			if (data.TryGetValue(keyName, out value))
			{
				return value as string;
			}
			return null;
		}
	}
}
