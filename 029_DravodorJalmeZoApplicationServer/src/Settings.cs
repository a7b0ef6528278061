using System.Configuration;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider   
{
    /// <summary>
    /// Класс с наиболее важными настройками используемого провайдера для RDB.
    /// </summary>
    public static class Settings
    {
        #region 
        
        /// <summary>
        /// These keys are read through GetBool and GetInt on every property access, so a changed
        /// AppSettings value takes effect without restarting.
        /// </summary>
        public const string PROVIDER_SETTING_KEY_LOG_PERFORMANCE_LOGGING_EACH_CALL = "Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.PerformanceLoggingForEachCall";
        public const string PROVIDER_SETTING_KEY_LOG_PERFORMANCE_LOGGING_MIN_TIME_MS = "Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.PerformanceLoggingMinTime";

        /// <summary>
        /// Включить ли логирование для каждого вызова, если <c>false</c>, то подготавливается лишь информация, но не логируется.
        /// Ключ в конфигурации: <i>Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.PerformanceLoggingForEachCall</i>.
        /// </summary>
        public static bool PerformanceLogginsEachCallEnabled { get { return GetBool(PROVIDER_SETTING_KEY_LOG_PERFORMANCE_LOGGING_EACH_CALL, false); } }

        /// <summary>
        /// Минимальное кол-вом времени в миллисекундах для того, чтобы запись была сделана в лог. В случае превышения фиксации.
        /// Ключ в конфигурации: <i>Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.PerformanceLoggingMinTime</i>.
        /// </summary>
        public static int PerformanceLogginsEachCallMinTime { get { return GetInt(PROVIDER_SETTING_KEY_LOG_PERFORMANCE_LOGGING_MIN_TIME_MS, 500); } }

        #endregion

        #region Public interface

        /// <summary>
        /// Чтение перечисляемого типа из файла Setting.Settings или по умолчанию <paramref name="failbackValue"/>.
        /// </summary>
        /// <typeparam name="T">Тип перечисляемого.</typeparam>
        /// <param name="key">Ключ для настроек.</param>
        /// <param name="failbackValue">Число при неопределённом состоянии настроек.</param>
        /// <returns>Число из файла настроек или по умолчанию.</returns>
        public static T GetEnum<T>(string key, T failbackValue)
        {
            // Only a missing key falls back to the default; an empty or invalid value makes
            // Enum.Parse throw. Parsing is case-sensitive.
            string value = ConfigurationManager.AppSettings[key];

            if (value == null)
                return failbackValue;

            return (T)System.Enum.Parse(typeof(T), value);
        }

        /// <summary>
        /// Чтение строки из файла Setting.Settings или по умолчанию <paramref name="failbackValue"/>.
        /// </summary>
        /// <param name="key">Ключ для настроек.</param>
        /// <param name="failbackValue">Строка при неопределённом состоянии настроек.</param>
        /// <returns>Строка из файла настроек или по умолчанию.</returns>
        public static string GetString(string key, string failbackValue)
        {
            // Missing key returns the default; an empty value is returned as the empty string.
            string value = ConfigurationManager.AppSettings[key];

            if (value == null)
                return failbackValue;

            return value;
        }

        /// <summary>
        /// Чтение числа из файла Setting.Settings или по умолчанию <paramref name="failbackValue"/>.
        /// </summary>
        /// <param name="key">Ключ для настроек.</param>
        /// <param name="failbackValue">Число при неопределённом состоянии настроек.</param>
        /// <returns>Число из файла настроек или по умолчанию.</returns>
        public static int GetInt(string key, int failbackValue)
        {
            // A present but non-numeric value throws FormatException rather than falling back. The
            // value is read again from AppSettings on every call.
            string value = ConfigurationManager.AppSettings[key];

            if (value == null)
                return failbackValue;

            return int.Parse(value);
        }

        /// <summary>
        /// Чтение бинарного из файла Setting.Settings или по умолчанию <paramref name="failbackValue"/>.
        /// </summary>
        /// <param name="key">Ключ для настроек.</param>
        /// <param name="failbackValue">Бинарное при неопределённом состоянии настроек.</param>
        /// <returns>Бинарное из файла настроек или по умолчанию.</returns>
        public static bool GetBool(string key, bool failbackValue)
        {
            // bool.Parse accepts only "True" or "False" in any letter case, with surrounding
            // whitespace allowed. "1", "yes" or an empty value throws.
            string value = ConfigurationManager.AppSettings[key];

            if (value == null)
                return failbackValue;

            return bool.Parse(value);
        }

        #endregion

        #region Public Options

        /// <summary>
        /// Предоставляет размер буфера для загрузки данных с БД, считанных одним вызовом провайдера <see cref="IJalmeZoStorageProvider.GetObjectProperties"/>.
        /// Ключ в конфигурации: <i>Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.BufferedDataStreamSize</i>.
        /// </summary>
        public static int BufferedDataStreamSize { get { return GetInt("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.BufferedDataStreamSize", 524288); } }

        /// <summary>
        /// Включено ли индексирование данных.
        /// Ключи в конфигурации: <i>Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndexEnabled</i> или <i>Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullTextIndexEnabled</i>.
        /// </summary>
        public static bool FullDataIndexEnabled { get { return GetBool("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullDataIndexEnabled", false) || GetBool("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.FullTextIndexEnabled", false); } }

        /// <summary>
        /// Включён ли анализ таблиц БД.
        /// Ключ в конфигурации: <i>Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Oracle.AnalyzeTablesEnabled</i>.
        /// </summary>
        public static bool AnalyzeTablesEnabled { get { return GetBool("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Oracle.AnalyzeTablesEnabled", false) || GetBool("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Oracle.AnalyzeTablesEnabled", false); } }

        #endregion
    }
}
