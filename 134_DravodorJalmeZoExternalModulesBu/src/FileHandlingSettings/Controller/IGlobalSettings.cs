namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Controller
{
    /// <summary>
    /// Интерфейс для настроек по умолчанию.
    /// </summary>
    internal interface IGlobalSettings
    {
        /// <summary>
        /// Максимально допустимый размер закачивемого файла (в байтах).
        /// </summary>
        long MaximumFileSize { get; }
        /// <summary>
        /// Общие настройки: доступны глобальные ограничения.
        /// </summary>
        bool EnableGlobalAllowedFileExtensions { get; }
        /// <summary>
        /// Массив глобальных ограничений (расширения файлов доступны только для закачки).
        /// </summary>
        string[] GlobalAllowedFileExtensions { get; }
        /// <summary>
        /// Перезагрузить настройки закачки файлов.
        /// </summary>
        void ReloadGlobalSettings();
    }
}
