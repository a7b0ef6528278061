namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Пути к временным папкам.
    /// </summary>
    public static class TempFolder
    {
        /// <summary>
        /// Путь к временной папке «Подписание документов
        /// Вчасно».
        /// </summary>
        public const string VCHASNO = "Vchasno";

        /// <summary>
        /// Путь к временной папке «Подписание документов, созданных
        /// менеджером вчасно».
        /// </summary>
        public const string VCHASNO_SENDMGR = "Vchasno_SENDMGR";
    }
}
