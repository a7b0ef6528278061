using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using DS;
using System.Web.Script.Serialization;

namespace JalmeZo.Web.Dictionaries.Models
{
    /// <summary>
    /// Базовый класс для объекта данных для создания контейнера выбора
    /// </summary>
    public class ObjectSelectContainerControl
    {
        /// <summary>
        /// Поддерживает множественный выбор
        /// </summary>
        public bool MultiSelect { get; set; }
        /// <summary>
        /// OIDs выбранных записях
        /// </summary>
        public string[] SelectedObjectsOIDsText { get; set; }
        /// <summary>
        /// OIDs выбранных записях
        /// </summary>
        [ScriptIgnore]
        public OID[] SelectedObjectsOIDs
        {
            get
            {
                // The text array is the stored form, so this getter builds a fresh OID array from
                // it on each read; changing that array does not change the selection.
                return SelectedObjectsOIDsText.ToOIDs();
            }
            set
            {
                // Writes go back into the text array, which is the value the serializer emits,
                // because this typed view is marked ScriptIgnore.
                SelectedObjectsOIDsText = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(value);
            }
        }
        /// <summary>
        /// Отображаемое название поля
        /// </summary>
        public string FieldDisplayName { get; set; }
        /// <summary>
        /// Часть etpgkfnm для ограничения выборки
        /// </summary>
        public string Restriction { get; set; }
        /// <summary>
        /// Записи, которые не должны показываться в выборке (при наличии детей сработает).
        /// </summary>
        public string[] HiddenOIDsText { get; set; }
        /// <summary>
        /// Записи, которые не должны показываться в выборке (при наличии детей сработает).
        /// </summary>
        [ScriptIgnore]
        public OID[] HiddenOIDs
        {
            get
            {
                // Like the selection, hidden records are kept only as strings, and every read
                // converts them again.
                return HiddenOIDsText.ToOIDs();
            }
            set
            {
                HiddenOIDsText = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(value);
            }
        }
        /// <summary>
        /// Тег для контейнера
        /// </summary>
        /// <remarks>
        /// Если это null, то он и не назначится.
        /// </remarks>
        public string Tag { get; set; }
        /// <summary>
        /// Строит полный Restriction для выборки объектов.
        /// </summary>
        [ScriptIgnore]
        public virtual string FullRestriction
        {
            get
            {
                // The base class puts no restriction on the selection; derived models override
                // this to build the full restriction text.
                return string.Empty;
            }
        }
        /// <summary>
        /// Префикс для всех идентификаторов
        /// </summary>
        public string Prefix { get; set; }
        /// <summary>
        /// Размер иконки
        /// </summary>
        public int IconSize { get; set; }
    }
}
