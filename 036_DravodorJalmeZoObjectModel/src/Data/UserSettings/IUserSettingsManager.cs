/*
 * Contract for loading, saving and resetting the UserSettingsData exposed through Settings.
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.UserSettings
{
	public interface IUserSettingsManager
	{
		void LoadSettings();
		void SaveSettings();
		void ResetSettings();
		UserSettingsData Settings
		{
			get;
		}
	}
}
