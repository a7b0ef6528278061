namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// Determines, that the form supports loading of form settings
    /// </summary>
	public interface IFormSettingsLoaded
	{
        /// <summary>
        /// If TRUE, the form settings are already loaded.
        /// </summary>
        bool LoadSettingsDone { get;}
	}
}
