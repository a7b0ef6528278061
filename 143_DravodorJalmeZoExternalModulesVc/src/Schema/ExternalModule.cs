using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Внешний модуль ПДС.
    /// </summary>
    public static class ExternalModule
    {
        /// <summary>
        /// Имя модуля.
        /// </summary>
        public const string Name = "Vchasno";
    }
}
