using Dravodor.JalmeZo.ApplicationServer.UserSettings.Route;

namespace Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Route
{
	/// <summary>
	/// Represents a User Settingsholder for the roueting feature.
	///</summary>
	public class RouteSettingsHelper
	{
		private readonly IJalmeZoSession _JalmeZoSession;
		private ApplicationServer.UserSettings.Route.RoutePointSettings _RoutePointSettings;

		/// <summary>
		/// Constructor. Inititalizes a new instance of this class.
		///</summary>
		public RouteSettingsHelper(IJalmeZoSession jalmeZoSession)
		{
			// The session is read only when settings are loaded or saved, not in the constructor.
			_JalmeZoSession = jalmeZoSession;
		}

		/// <summary>
		/// Load the UserSettings.
		/// </summary>
		public void LoadSettings()
		{
			// Loads only once; later calls keep the cached instance, including any unsaved edits.
			if (_RoutePointSettings != null)
				return;

			// Any error while reading from the server is swallowed, and the settings fall back to
			// a fresh instance.
			try
			{
				_RoutePointSettings = _JalmeZoSession.UserSettingsManager.Settings.RoutePoint;
			}
			catch
			{ }

			if (_RoutePointSettings == null)
				_RoutePointSettings = new ApplicationServer.UserSettings.Route.RoutePointSettings();
		}

		/// <summary>
		/// Save the UserSettings.
		/// </summary>
		public void SaveSettings()
		{
			if (_RoutePointSettings == null)
				return;

			// The cached instance is written back before the manager saves, so edits made through
			// RoutePointSettings are persisted.
			_JalmeZoSession.UserSettingsManager.Settings.RoutePoint = _RoutePointSettings;
			_JalmeZoSession.UserSettingsManager.SaveSettings();
		}

		/// <summary>
		/// Gets the RoutePointSettings.
		/// </summary>
		public ApplicationServer.UserSettings.Route.RoutePointSettings RoutePointSettings
		{
			get
			{
				LoadSettings();
				return _RoutePointSettings;
			}
		}

		/// <summary>
		/// Resets the RoutePointSettings.
		/// </summary>
		public void ResetSettings()
		{
			// SetDirty marks the fresh instance as changed so that a later save writes the reset
			// values.
			_RoutePointSettings = new ApplicationServer.UserSettings.Route.RoutePointSettings();
			((Dravodor.JalmeZo.ApplicationServer.UserSettings.BaseSettings)_RoutePointSettings).SetDirty();
		}
	}
}
