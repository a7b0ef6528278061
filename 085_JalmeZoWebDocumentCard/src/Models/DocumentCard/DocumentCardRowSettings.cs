using JalmeZo.Web.SimpleControls.Model;

namespace JalmeZo.Web.DocumentCard.Models.DocumentCard
{
    /// <summary>
    /// Настройки для ячейки
    /// </summary>
    public class DocumentCardRowSettings
    {
        /// <summary>
        /// Настройки для простого контрола
        /// </summary>
        public SimpleControlSettings SimpleControlSettings { set; get; }

        /// <summary>
        /// Наименование атрибута
        /// </summary>
        public string Title { set; get; }

        /// <summary>
        /// Имя валидатора (если есть)
        /// </summary>
        public string ValidationName { set; get; }
    }
}
