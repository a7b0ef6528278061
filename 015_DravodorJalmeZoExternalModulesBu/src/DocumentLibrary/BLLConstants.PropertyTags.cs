using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentLibrary
{
    /// <summary>
    /// Определящет теги свойств объектов ДБ, описывающих расширения библиотеки документов.
    /// </summary>
    public class DocumentLibrary
    {
        #region Nested Types

        /// <summary>
        /// Определяет теги свойств библиотеки документов.
        /// </summary>
        public class PropertyTags
        {
            #region Nested Types

            /// <summary>
            /// Определяет теги свойств поля.
            /// </summary>
            public class Field
            {
                #region Constants and Fields

                /// <summary>
                /// Тег свойства, содержащый имя определения поля.
                /// </summary>
                public static readonly TPropertyTag Dictionary = PropertyTag.FromString("0xF0010F00");

                /// <summary>
                /// Тег свойства, содержащий уникальное имя представления.
                /// </summary>
                public static readonly TPropertyTag ViewCategory = PropertyTag.FromString("0x000F0F00");

                /// <summary>
                /// Тег свойства, содержащый уникальное имя хранимой категории.
                /// </summary>
                public static readonly TPropertyTag StoredCategory = PropertyTag.FromString("0x00080F00");

                /// <summary>
                /// Тег свойства, показывающего, является ли скрытым значение поля.
                /// </summary>
                public static readonly TPropertyTag Hidden = PropertyTag.FromString("0x6680000B");

                /// <summary>
                /// Тег свойства, показывающий доступно ли для записи поле.
                /// </summary>
                public static readonly TPropertyTag ReadOnly = PropertyTag.FromString("0x6681000B");

                /// <summary>
                /// Тег свойства, показывающий, что поле было создано с помошью шаблонов.
                /// </summary>
                public static readonly TPropertyTag TeplateField = PropertyTag.FromString("0x8445000B");

                #endregion
            }

            /// <summary>
            /// Property tags for document library folders.
            /// </summary>
            public class Folder
            {
                #region Constants and Fields

                /// <summary>
                /// Тег свойства, содержащий уникальное имя категории.
                /// </summary>
                public static readonly TPropertyTag Category = PropertyTag.FromString("0xF06D0F00");

                /// <summary>
                /// Тег свойства, содержащий идентификатор папки.
                /// </summary>
                public static readonly TPropertyTag Parent = PropertyTag.FromString("0xF03B0F00");

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
