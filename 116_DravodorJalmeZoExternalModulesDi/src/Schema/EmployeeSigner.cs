using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema
{
    /// <summary>
    ///  Подписант сотрудника
    /// </summary>
    public static class EmployeeSigner
    {
        /// <summary>
        /// Категории
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Имя
            /// </summary>
            public const string Name = "JalmeZo.DigitalSignature.Employee Signer";
            /// <summary>
            /// ID категории
            /// </summary>
            public static DS.OID ID = OID.FromString("000000044577F84B99A943658E3C1DB38EAEA04D");
        }

        /// <summary>
        /// Свойства
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Подписант
            /// </summary>
            public static class EmployeeSigner
            {
                /// <summary>
                /// Имя 
                /// </summary>
                public const string Name = "Employee Signer";

                /// <summary>
                /// Тег
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6C810F00);//1820397312
            }
            /// <summary>
            /// Сотрудник
            /// </summary>
            public static class Employee
            {
                /// <summary>
                /// Имя 
                /// </summary>
                public const string Name = "Employee";

                /// <summary>
                /// Тег
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6B810F00);//1803620096
            }

        }

    }
}
