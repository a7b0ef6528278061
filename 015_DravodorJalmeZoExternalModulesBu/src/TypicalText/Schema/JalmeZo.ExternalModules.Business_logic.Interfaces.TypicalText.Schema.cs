using System.Collections.Generic;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema
{
    /// <summary>
    /// Группа типового текста.
    /// </summary>
    public class Group
    {
        /// <summary>
        /// Категория объекта "Группа типового текста".
        /// </summary>
        public class Category
        {
            /// <summary>
            /// Имя категории объекта "Группа типового текста".
            /// </summary>
            public const string Name = "JalmeZo.Business-logic.Typical text.Text group";

            /// <summary>
            /// ID категории объекта "Группа типового текста".
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A96D8CD208EC441E8E6CED4D84874282");
        }

        /// <summary>
        /// Атрибуты категории объекта "Группа типового текста".
        /// </summary>
        public class Attributes
        {
            /// <summary>
            /// Имя группы.
            /// </summary>
            public class DisplayName
            {
                /// <summary>
                /// Внутреннее имя атрибута.
                /// </summary>
                public const string Name = "Display name";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(805371934u);
            }
        }
    }

    /// <summary>
    /// Словарь групп типового текста.
    /// </summary>
    public class GroupsDictionary
    {
        /// <summary>
        /// Категория объекта "Словарь групп типового текста".
        /// </summary>
        public class Category
        {
            /// <summary>
            /// Внутреннее имя.
            /// </summary>
            public const string Name = "JalmeZo.Business-logic.Typical text.Dictionary of typical text groups";

            /// <summary>
            /// ID категории объекта "Словарь групп типового текста".
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004135A008C83354014A6B20EF9EAA51FA6");
        }

        /// <summary>
        /// Атрибуты категории объекта "Словарь групп типового текста".
        /// </summary>
        public class Attributes
        {
            /// <summary>
            /// Иерархия.
            /// </summary>
            public class GroupsHierarchy
            {
                /// <summary>
                /// Внутреннее имя.
                /// </summary>
                public const string Name = "Typical text groups";

                /// <summary>
                /// Тег атрибута.
                /// </summary>
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(906960640u);
            }
        }
    }

    /// <summary>
    /// Известные объекты.
    /// </summary>
    public class Objects
    {
        /// <summary>
        /// Активный объект "Cловарь типовых текстов".
        /// OID корневого каталога.
        /// </summary>
        public static DS.OID TextsDictionary
            = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000062E0AE3266B144F5961F8C1D2428E684");

        /// <summary>
        /// Активный объект "Словарь групп типового текста". 
        /// OID корневого каталога.
        /// </summary>
        public static DS.OID TextGroupsDictionary
            = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000C3001949CBD6400AB2C2ECE83F3534A7");

        /// <summary>
        /// Ему подчинены типовые тексты, чьи OID прописаны в документах.
        /// </summary>
        public static DS.OID TypicalTextInDocuments
            = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000088BD0150EF0543349D99708FDDE80771");
    }

    /// <summary>
    /// Типовый текст.
    /// </summary>
    public class Text
    {
        /// <summary>
        /// Категория объекта "Типовый текст".
        /// </summary>
        public class Category
        {
            /// <summary>
            /// Внутреннее имя категории объекта "Типовый текст".
            /// </summary>
            public const string Name = "JalmeZo.Business-logic.Typical text.Text";

            /// <summary>
            /// ID категории объекта "Типовый текст".
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000433D0D94C05C8491C8D518C56D298C5C4");
        }

        /// <summary>
        /// Атрибуты категории объекта "Типовый текст".
        /// </summary>
        public class Attributes
        {
            /// <summary>
            /// Заменяемый текст в документе.
            /// </summary>
            public class Text
            {
                /// <summary>
                /// Внутреннее имя атрибута.
                /// </summary>
                public const string Name = "Display name";

                /// <summary>
                /// Тег.
                /// </summary>
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(805371934u);
            }

            /// <summary>
            /// Текст, заменяющий текст в документе, который пользователь 
            /// вводит вместо типового текста: текст, содержащий шорткат типового текста
            /// в документе.
            /// </summary>
            public class ReplaceShortcut
            {
                /// <summary>
                /// Внутреннее имя атрибута.
                /// </summary>
                public const string Name = "Replace shortcut";

                /// <summary>
                /// Тег.
                /// </summary>
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(1652228126u);
            }

            /// <summary>
            /// Группа типового текста.
            /// </summary>
            public class Group
            {
                /// <summary>
                /// Внутреннее имя атрибута.
                /// </summary>
                public const string Name = "Typical text group";

                /// <summary>
                /// Тег.
                /// </summary>
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(1865289472u);
            }
        }
    }

    /// <summary>
    /// Словарь типовых текстов.
    /// </summary>
    public class TextDictionary
    {
        /// <summary>
        /// Категория объекта "Словарь типовых текстов"
        /// </summary>
        public class Category
        {
            /// <summary>
            /// Внутреннее имя категории объекта "Словарь типового текста".
            /// </summary>
            public const string Name = "JalmeZo.Business-logic.Typical text.Dictionary of typical texts";

            /// <summary>
            /// ID категории объекта "Словарь типовых текстов".
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B2AB1D4E4666477E8B55594B23C827B8");
        }

        /// <summary>
        /// Атрибуты категории объекта "Словарь типовых текстов".
        /// </summary>
        public class Attributes
        {
            /// <summary>
            /// Иерархия.
            /// </summary>
            public class TextRecordsHierarchy
            {
                /// <summary>
                /// Внутреннее имя атрибута "Типовые тексты".
                /// </summary>
                public const string Name = "Typical texts";

                /// <summary>
                /// Тег атрибута "Типовые тексты".
                /// </summary>
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(906960640u);
            }
        }
    }

    /// <summary>
    /// Таблица подстановок для типовых текстов. Таблица подстановок содержит 
    /// список операторов для подстановки: 
    /// пары (атрибут, оператор для подстановки вместо типового текста).
    /// </summary>
    public class TypicalTextOperators
    {
        /// <summary>
        /// OID объекта оператора.
        /// </summary>
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000044AFBDC148604844A32B7AB3997061F7");
    }
}
