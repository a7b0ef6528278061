using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации
{
    /// <summary>
    /// Предоставляет функции для поиска папки компонентов JalmeZo при
    /// разработке
    /// </summary>
    internal static class ДетекторРепозиторияРазработчика
    {
        /// <summary>
        /// Возвращает true, если папка является папкой с исходными кодами
        /// репозиторияю JalmeZo
        /// </summary>
        /// <param name="папка"></param>
        /// <returns></returns>
        public static bool ЯвляетсяРепозиториемРазработчика(string папка)
        {
            // A folder counts as a developer checkout only if it has a Subversion ".svn"
            // subfolder.
            string папкаСвн = Path.Combine(папка, ".svn");

            return Directory.Exists(папкаСвн);
        }
        /// <summary>
        /// Возвращает имя используемой конфигурации решения JalmeZo в зависимости
        /// от папки, в которой расположен компонент
        /// </summary>
        /// <param name="папка"></param>
        /// <returns></returns>
        public static string ПолучитьИмяИспользуемойКонфигурацииРешения(string папка)
        {
            // Trailing separators are trimmed first, or GetFileName would return an empty string;
            // e.g. "C:\Host\bin\Debug\" gives "Debug".
            return Path.GetFileName(папка.TrimEnd(System.IO.Path.DirectorySeparatorChar,
                System.IO.Path.AltDirectorySeparatorChar));
        }
        /// <summary>
        /// Возвращает имя используемой конфигурации решения JalmeZo
        /// </summary>
        /// <returns></returns>
        public static string ПолучитьИмяИспользуемойКонфигурацииРешения()
        {
            string папка = ЛокаторПапкиКонфигуратора.Найти();
            return ПолучитьИмяИспользуемойКонфигурацииРешения(папка);
        }
    }
}
