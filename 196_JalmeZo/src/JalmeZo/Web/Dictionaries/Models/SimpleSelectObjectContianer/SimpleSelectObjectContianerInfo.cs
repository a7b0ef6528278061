using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using DS;
using System.Web.Script.Serialization;

namespace JalmeZo.Web.Dictionaries.Models.SimpleSelectObjectContianer
{
    /// <summary>
    /// Информация по контейнеру выборки чего-то
    /// </summary>
    public class SimpleSelectObjectContianerInfo
    {
        /// <summary>
        /// Отображаемое название поля
        /// </summary>
        public string FieldDisplayName { get; set; }
        /// <summary>
        /// Множественный выбор
        /// </summary>
        public bool MultiSelect { get; set; }
        /// <summary>
        /// Флаг, что скрывать вершину дерева
        /// </summary>
        public bool HideHeader { get; set; }
        /// <summary>
        /// OID объекта, для которого происходит отображение дерева
        /// </summary>
        public string ObjectOIDText { get; set; }
        /// <summary>
        /// OID объекта, для которого происходит отображение дерева
        /// </summary>
        [ScriptIgnore]
        public OID ObjectOID
        {
            get
            {
                // A null, empty or whitespace text gives OID.Unspecified, so no parse is tried.
                if (string.IsNullOrWhiteSpace(ObjectOIDText))
                    return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                else
                    return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString(ObjectOIDText);
            }
            set
            {
                // The setter stores the formatted text, which the getter parses back with
                // FromFormattedString.
                ObjectOIDText = value.ToStringRepresentation();
            }
        }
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
                // This getter parses a new array on each read; writes must go through the setter
                // to be kept.
                return SelectedObjectsOIDsText.ToOIDs();
            }
            set
            {
                SelectedObjectsOIDsText = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(value);
            }
        }
        /// <summary>
        /// Тег в котором искать дочерние элементы для дерева
        /// </summary>
        /// <remarks>
        /// Если это null, то возьмется тег мультисвязи для контейнера
        /// </remarks>
        public string HierarchyTagText { get; set; }
        /// <summary>
        /// Тег в котором искать дочерние элементы для дерева
        /// </summary>
        /// <remarks>
        /// Если это null, то возьмется тег мультисвязи для контейнера
        /// </remarks>
        [ScriptIgnore]
        public TPropertyTag HierarchyTag
        {
            get
            {
                // An empty text gives PropertyTag.Empty, and the remarks say the container's
                // multi-link tag is then used.
                if (string.IsNullOrWhiteSpace(HierarchyTagText))
                    return PropertyTag.Empty;
                else
                    return PropertyTag.FromString(HierarchyTagText);
            }
            set
            {
                // Only the text form is serialized, because this typed view is marked
                // ScriptIgnore.
                HierarchyTagText = value.ToStringRepresentation();
            }
        }
        /// <summary>
        /// Тег, из которого берутся атрибуты, которые являются контейнерами
        /// </summary>
        public string ContainerTagText { get; set; }
        /// <summary>
        /// Тег, из которого берутся атрибуты, которые являются контейнерами
        /// </summary>
        [ScriptIgnore]
        public TPropertyTag ContainerTag
        {
            get
            {
                // A blank container tag text gives PropertyTag.Empty, not a parse error.
                if (string.IsNullOrWhiteSpace(ContainerTagText))
                    return PropertyTag.Empty;
                else
                    return PropertyTag.FromString(ContainerTagText);
            }
            set
            {
                ContainerTagText = value.ToStringRepresentation();
            }
        }
        /// <summary>
        /// Скрыть дерево
        /// </summary>
        public bool HideTree { get; set; }
        /// <summary>
        /// Ссылка для загрузки компонента выборки
        /// </summary>
        public string ContainerPartialUrl { get; set; }
        /// <summary>
        /// Префикс для всех идентификаторов
        /// </summary>
        public string Prefix { get; set; }
    }
}
