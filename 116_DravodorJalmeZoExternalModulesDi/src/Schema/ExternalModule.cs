namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema
{
    /// <summary>
    /// Внешний модуль
    /// </summary>
    public static class ExternalModule
    {
        /// <summary>
        /// Имя
        /// </summary>
        public const string Name = "Digital signature";
    }
}
