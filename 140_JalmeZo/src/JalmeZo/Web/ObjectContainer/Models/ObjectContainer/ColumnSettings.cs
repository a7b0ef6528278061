using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings;
using JalmeZo.Web.Extenders;
using System;
using DS;
using Attributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes;

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer
{
    /// <summary>
    /// Настройка колонки.
    /// </summary>
    public class ColumnSettings
    {
        /// <summary>
        /// Тег колонки.
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// Ширина колонки.
        /// </summary>
        public string Width { get; set; }

        /// <summary>
        /// Настоящая ширина колонки.
        /// </summary>
        public int RealWidth
        {
            get
            {
                // Fixed-size columns ignore Width and always report 24. For example, an importance
                // column with Width "150" still gives 24.
                if (IsFixedSize)
                    return 24;

                // If parsing fails, width stays 0 and no exception is thrown. This covers null,
                // empty or non-numeric text such as "120px", so such columns report a width of 0.
                int.TryParse(Width, out var width);

                return width;
            }
        }

        /// <summary>
        /// Является ли колонка констаной шириной.
        /// </summary>
        public bool IsFixedSize
        {
            get
            {
                // A null or blank tag is rejected before ToPropertyTag is called, so a column
                // without a tag is never treated as fixed-size.
                if (String.IsNullOrWhiteSpace(Tag))
                    return false;

                var tag = Tag.ToPropertyTag();
                // Only these four tags count as fixed-size: category, importance, attachment and
                // flag icon. A new icon column must be added here to get the 24 width.
                return tag.IsEquals(PropertyTags.ObjectCategoryOID)
                        || tag.IsEquals(Message.PR_IMPORTANCE)
                        || tag.IsEquals(Message.PR_HAS_ATTACH)
                        || tag.IsEquals(Attributes.PR_FLAG_ICON.Tag);
            }
        }

        /// <summary>
        /// Заголовок.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Индекс сортировки.
        /// </summary>
        public int SortIndex { get; set; }

        /// <summary>
        /// Порядок сортировки.
        /// </summary>
        public int SortOrder { get; set; }

        ///<inheritdoc />
        public override string ToString()
        {
            // This returns null when Title is unset.
            return Title;
        }

        /// <summary>
        /// Паттерн форматрирования.
        /// </summary>
        public string ValueFormat { get; set; }

        /// <summary>
        /// Выравнивание ячейки.
        /// </summary>
        public int Alignment { get; set; }
    }
}
