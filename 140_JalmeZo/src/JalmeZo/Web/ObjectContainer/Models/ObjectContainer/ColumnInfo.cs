using DS;

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer
{
    /// <summary>
    /// Информация об отображаемой колонке.
    /// </summary>
    public class ColumnInfo
    {
        /// <summary>
        /// Тег колонки.
        /// </summary>
        public TPropertyTag Tag;

        /// <summary>
        /// Название колонки.
        /// </summary>
        public string Name;

        /// <summary>
        /// Ширина колонки.
        /// </summary>
        public string Width;

		/// <summary>
		/// Ширина колонки с разметкой px.
		/// </summary>
		public string WidthPx;

        /// <summary>
        /// Индекс колонки.
        /// </summary>
        public int Index;

        /// <summary>
        /// Паттерн форматирования.
        /// </summary>
        public string ValueFormat;
    }
}
