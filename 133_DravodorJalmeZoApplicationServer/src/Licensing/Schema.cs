namespace Dravodor.JalmeZo.ApplicationServer.Licensing
{

    /// <summary>
    /// Схема данных.
    /// </summary>
    internal static class Schema
    {
        /// <summary>
        /// Объекты
        /// </summary>
        public static class Objects
        {
            /// <summary>
            /// Хранилище данных решения.
            /// </summary>
            public static readonly DS.OID SolutionDataStorage = ObjectDataManagment.Schema.Objects.RootObjectOID;
        }

        /// <summary>
        /// Теги системных свойств.
        /// </summary>
        public static class PropertyTags
        {
            /// <summary>
            /// Хранилище данных решения.
            /// </summary>
            public static readonly DS.TPropertyTag SolutionDataStorage = new DS.TPropertyTag((short) 258, (short) 24256);
        }
    }
}
