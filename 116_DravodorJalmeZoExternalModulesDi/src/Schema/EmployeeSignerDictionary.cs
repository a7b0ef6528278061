using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema
{
    /// <summary>
    /// Словарь Список подписантов сотрудника
    /// </summary>
    public static class EmployeeSignerDictionary
    {
        /// <summary>
        /// ID объекта базы данных
        /// </summary>
        public static DS.OID ObjectID = OID.FromString("00000000116B63D2D71C4711AB7A7BFEDC9D7073");

        /// <summary>
        /// Категории словаря Список подписантов сотрудника
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя категории
            /// </summary>
            public const string Name = "JalmeZo.DigitalSignature.Employee Signer dictionary";
            /// <summary>
            ///  ID категории
            /// </summary>
            public static DS.OID ID = OID.FromString("000000044788483A979E43B4A40CE224CB34C695");
        }

        /// <summary>
        /// Атрибуты словаря Список подписантов сотрудника
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Атрибут Записи
            /// </summary>
            public static class Records
            {
                /// <summary>
                /// Имя
                /// </summary>
                public const string Name = "Records";

                /// <summary>
                /// Тэг атрибута
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(906960640);
            }
        }
    }
}
