namespace JalmeZo.Web.Modules.Settings
{
    /// <summary>
    /// Controls the partial content of the settings form
    /// </summary>
    public interface ISettingsPartialViewObjectController
    {
        /// <summary>
        /// Loads the settings to the object
        /// </summary>
        void Load();

        /// <summary>
        /// Gets the setting from the object back into the provided parameter
        /// </summary>
        void Save();
    }
}
