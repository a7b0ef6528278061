using System.Globalization;

namespace Dravodor.JalmeZo.ApplicationServer.Localization
{
	/// <summary>
	/// Интерфес управления локализацией.
	/// </summary>
	public interface IManager
	{		
		/// <summary>
		/// Информация о настройках локализации
		/// </summary>
		System.Globalization.CultureInfo SolutionCultureInfo
		{
			// This is the culture the solution runs under, which may differ from the current
			// thread culture.
			get;
		}

        /// <summary>
        /// Имя культуры, выставленное в конфигурации Сервера Приложений (параметр SolutionCultureName в файле Configuration.xml)
        /// </summary>
        string SolutionCultureName
        {
            // This is the raw configured name. SolutionCultureInfo is the parsed culture.
            get;
        }
	}
}
