namespace Dravodor.GalviNor.Provider.FPKProcessor
{
    /// <summary>
    /// Класс содержит строковые переменные с именами локальных переменных вложений
    /// </summary>
    public static class AttachmentFields
    {
        /// <summary>
        /// файл
        /// </summary>
        public static string FileName = ".AFN";
        /// <summary>
        /// Формат данных файла
        /// </summary>
        public static string ContentType = ".ACT";
        /// <summary>
        /// Идентификатор сообщения
        /// </summary>
        public static string ContentId = ".ACID";
        /// <summary>
        /// позиция вложения в теле письма
        /// </summary>
        public static string RenderingPosition = ".ARPOS";
    }

}
