using System.Web;

namespace JalmeZo.Web.Dictionaries.Models
{
    /// <summary>
    /// Модель для представления PartialView
    /// </summary>
    public class SelectContainerPartialControlModel
    {
        /// <summary>
        /// OID объекта владельца
        /// </summary>
        public string objectOID { get; set; }
        /// <summary>
        /// Поддерживает множественный выбор
        /// </summary>
        public bool mutiSelect { get; set; }
        /// <summary>
        /// Часть etpgkfnm для ограничения выборки
        /// </summary>
        public string restriction { get; set; }
        /// <summary>
        /// Записи, которые не должны показываться в выборке (при наличии детей сработает).
        /// </summary>
        public string[] hiddenOIDs { get; set; }
        /// <summary>
        /// Тег для контейнера
        /// </summary>
        public string containerTag { get; set; }
        /// <summary>
        /// Скрыть панель поиска
        /// </summary>
        public bool hideSearch { get; set; }
        /// <summary>
        /// Дополнительный флаг, что это мобильный вид.
        /// </summary>
        public bool is_mobile { get; set; }
    }
}
