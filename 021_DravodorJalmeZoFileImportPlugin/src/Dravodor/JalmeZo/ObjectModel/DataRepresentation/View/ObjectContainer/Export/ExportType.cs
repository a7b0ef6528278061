namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Export
{
    /// <summary>
    /// Тип экспорта контейнера из JalmeZo
    /// </summary>
    public enum ExportType
    { 
        /// <summary>
        /// MS Excel
        /// </summary>
        Excel,

        /// <summary>
        /// Папка с вложениями
        /// </summary>
        Attachment,

        /// <summary>
        /// Электронная почта
        /// </summary>
        Eml
    }
}
