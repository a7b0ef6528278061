namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Schema
{
    /// <summary>
    /// Лицензирование.
    /// </summary>
    public static class Licensing
    {
        /// <summary>
        /// Ключ лицензии.
        /// </summary>
        public const string LicenseKey = "Vchasno";
    }
}
