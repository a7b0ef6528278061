using System.Collections.Generic;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema
{
    /// <summary>
    /// Словарь руководителей подразделений.
    /// </summary>
    public static class DepartmentHeadsDictionary
    {
        /// <summary>
        /// OID активного объекта: словаря руководителей подразделений.
        /// </summary>
        public static readonly DS.OID DictionaryID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000BAE783032E6243F5A11376C0F7A998B2");

        /// <summary>
        /// Словарь руководителей подразделений.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Внутреннее имя категории объекта: словаря руководителей подразделений.
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Routes.Department head.Dictionary";

            /// <summary>
            /// OID категории объекта: словаря руководителей подразделений.
            /// </summary>
            public static readonly DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004897D1CE99F7D4A06A0F0F41D0229E94A");
        }

        /// <summary>
        /// Атрибуты словаря руководителей подразделений.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Записи словаря.
            /// </summary>
            public static class Records
            {
                /// <summary>
                /// Внутреннее имя.
                /// </summary>
                public const string Name = "Records";

                /// <summary>
                /// Тег.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(906960640u);
            }
        }
    }
}
