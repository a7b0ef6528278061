using DS;
using JalmeZo.Web.Tree.Models.Tree;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using System.Web.Script.Serialization;

namespace JalmeZo.Web.Dictionaries.Models.SelectObjectContianer
{
    /// <summary>
    /// Корень для дерева выборки объектов.
    /// </summary>
    /// <remarks>Представляет собой корень объектов</remarks>
    public class RootInfo : IJsTreeData
    {
        /// <summary>
        /// Заголовок объекта
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// Иконка объекта
        /// </summary>
        public string icon { get; set; }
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
                // A blank or missing OID text means no object and gives OID.Unspecified.
                if (string.IsNullOrWhiteSpace(ObjectOIDText))
                    return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                else
                    return Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString(ObjectOIDText);
            }
            set
            {
                ObjectOIDText = value.ToStringRepresentation();
            }
        }
        /// <summary>
        /// Тег, через который формируется дерево
        /// </summary>
        public string TreeTagText { get; set; }
        /// <summary>
        /// Тег, через который формируется дерево
        /// </summary>
        [ScriptIgnore]
        public TPropertyTag TreeTag
        {
            get
            {
                // A blank tree tag text gives PropertyTag.Empty, so consumers must handle the
                // empty tag.
                if (string.IsNullOrWhiteSpace(TreeTagText))
                    return PropertyTag.Empty;
                else
                    return PropertyTag.FromString(TreeTagText);
            }
            set
            {
                TreeTagText = value.ToStringRepresentation();
            }
        }
        /// <summary>
        /// Ссылка для загрузки компонента выборки
        /// </summary>
        public string ContainerPartialUrl { get; set; }
        /// <summary>
        /// Тег для контейнера
        /// </summary>
        public string ContainerTagText { get; set; }
        /// <summary>
        /// Тег для контейнера
        /// </summary>
        [ScriptIgnore]
        public TPropertyTag ContainerTag
        {
            get
            {
                // A blank container tag text gives PropertyTag.Empty; only the text form is sent
                // to the client.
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
        /// Выделен
        /// </summary>
        public bool Selected { get; set; }
        /// <summary>
        /// Скрыть панель поиска
        /// </summary>
        public bool HideSearch { get; set; }
    }
}
