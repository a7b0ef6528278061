namespace Dravodor.JalmeZo.Cryptography.VegaCom.Configuration
{
    /// <summary>
    /// Represents storage for configuration settings.
    /// </summary>
    internal class StorableSettings : StorableEntry<Settings>
    {
        /// <summary>
        /// The private constructor plus the static Instance makes every caller share one settings
        /// object and one file name.
        /// </summary>
        private StorableSettings() 
            : base("Dravodor.JalmeZo.Cryptography.VegaCom.Configuration.xml") 
        {
        }

        /// <summary>
        /// Represents singleton instance.
        /// </summary>
        public static StorableSettings Instance = new StorableSettings();
    }
}
