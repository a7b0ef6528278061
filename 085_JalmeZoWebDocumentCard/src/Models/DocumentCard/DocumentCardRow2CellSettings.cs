namespace JalmeZo.Web.DocumentCard.Models.DocumentCard
{
    /// <summary>
    /// Настройки для строки с 2мя ячейками
    /// </summary>
    public class DocumentCardRow2CellSettings
    {
        /// <summary>
        /// Настройки для 1й ячейки
        /// </summary>
        public DocumentCardRowSettings Cell1Settings { set; get; }

        /// <summary>
        /// Настройки для 2й ячейки
        /// </summary>
        public DocumentCardRowSettings Cell2Settings { set; get; }
    }
}
