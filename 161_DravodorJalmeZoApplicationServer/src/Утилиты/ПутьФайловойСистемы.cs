using System;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты
{
    /// <summary>
    /// Методы работы с путём к файлу/папке файловой системы
    /// </summary>
    internal static class ПутьФайловойСистемы
    {
        /// <summary>
        /// Удаляет последний разделитель из пути, если он есть
        /// </summary>
        public static string УдалитьПоследнийРазделительПути(string путь)
        {
            // Removes every trailing separator, not just one: "a\b\\" becomes "a\b".
            return путь.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
        }

        /// <summary>
        /// Определяет, равны ли два пути к файлу/папке файловой системы
        /// </summary>
        public static bool Равны(string путь1, string путь2)
        {
            // Case-insensitive, with trailing separators ignored: "C:\Data\" equals "c:\data". No
            // other normalization is done, so "C:/Data" and "C:\Data" differ.
            return УдалитьПоследнийРазделительПути(путь1).ToLowerInvariant() == УдалитьПоследнийРазделительПути(путь2).ToLowerInvariant();
        }
    }
}
