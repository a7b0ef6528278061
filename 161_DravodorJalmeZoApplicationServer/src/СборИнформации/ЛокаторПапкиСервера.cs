using System;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации
{
    /// <summary>
    /// Осуществляет поиск папки сервера JalmeZo
    /// </summary>
    internal static class ЛокаторПапкиСервера
    {
        /// <summary>
        /// Устанавливает, что указанная папка подходит для сервера JalmeZo
        /// </summary>
        /// <param name="папка"></param>
        /// <returns></returns>
        private static bool _ПапкаПодходит(string папка)
        {
            // A folder qualifies only if it holds the server's .config file.
            string файлIISConfig = Path.Combine(папка, "JalmeZo Application Server.exe.config");
            return File.Exists(файлIISConfig);
        }
        /// <summary>
        /// Выполняет поиск папки сервера JalmeZo
        /// </summary>
        /// <returns></returns>
        public static string Найти(string папкаКонфигуратора)
        {
            string папкаСервераJalmeZo = папкаКонфигуратора;
            if (_ПапкаПодходит(папкаСервераJalmeZo))
            {
                return папкаСервераJalmeZo;
            }
            // Developer layout: four levels up from the configurator folder, then "Host"; the
            // configurator folder's own name selects bin\<name>.
            string папкаВыполняемыхФайловJalmeZo = Path.Combine(папкаСервераJalmeZo, @"..\..\..\..\Host");
            if (ДетекторРепозиторияРазработчика.ЯвляетсяРепозиториемРазработчика(папкаВыполняемыхФайловJalmeZo))
            {
                папкаСервераJalmeZo = Path.Combine(папкаВыполняемыхФайловJalmeZo, Path.Combine("bin",
                    ДетекторРепозиторияРазработчика.ПолучитьИмяИспользуемойКонфигурацииРешения(папкаКонфигуратора)));
                if (_ПапкаПодходит(папкаСервераJalmeZo))
                {
                    return Path.GetFullPath(папкаСервераJalmeZo);
                }
            }
            // Resolved against the configurator folder, not the current working directory.
            папкаСервераJalmeZo = Path.Combine(папкаКонфигуратора, @"..\Server");
            if (_ПапкаПодходит(папкаСервераJalmeZo))
            {
                return Path.GetFullPath(папкаСервераJalmeZo);
            }
            // The message is String1 followed by the last path tried, "..\Server" under the configurator folder.
            throw new ApplicationException(string.Format("{1}. {0}.", папкаСервераJalmeZo, string.Format(Resource.String1, ProductName.Name)));
        }
    }
}
