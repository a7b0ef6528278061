using Dravodor.JalmeZo.ApplicationServer.UserSettings.Mail;

namespace Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail
{
	/// <summary>
	/// Represents a User Settingsholder for the mail feature.
	///</summary>
	public class MailUserSettingsHelper
	{
		private readonly IJalmeZoSession _JalmeZoSession;
		private ApplicationServer.UserSettings.Mail.MailSettings _MailSettings;

		/// <summary>
		/// Constructor. Inititalizes a new instance of this class.
		///</summary>
		public MailUserSettingsHelper(IJalmeZoSession jalmeZoSession)
		{
			_JalmeZoSession = jalmeZoSession;
		}

		/// <summary>
		/// Load the UserSettings.
		/// </summary>
		public void LoadSettings()
		{
			// Reads from the manager only on the first call; afterwards the cached and possibly
			// edited instance is kept.
			if (_MailSettings == null)
			{
				try
				{
					_MailSettings = _JalmeZoSession.UserSettingsManager.Settings.Mail;
				}
				catch { }

				// A failed read or a null result from the server both leave default settings, so
				// MailSettings never returns null.
				if (_MailSettings == null)
					_MailSettings = new ApplicationServer.UserSettings.Mail.MailSettings();
			}
		}

		/// <summary>
		/// Save the UserSettings.
		/// </summary>
		public void SaveSettings()
		{
			if (_MailSettings == null)
				return;

			// The local instance replaces the manager's mail settings before saving; nothing is
			// saved if settings were never loaded.
			_JalmeZoSession.UserSettingsManager.Settings.Mail = _MailSettings;
			_JalmeZoSession.UserSettingsManager.SaveSettings();
		}

		/// <summary>
		/// Gets the MailSettings.
		/// </summary>
		public ApplicationServer.UserSettings.Mail.MailSettings MailSettings
		{
			get
			{
				LoadSettings();
				return _MailSettings;
			}
		}

		/// <summary>
		/// Resets the MailSettings.
		/// </summary>
		public void ResetSettings()
		{
			// The new default instance is marked dirty so that SaveSettings writes the reset
			// values.
			_MailSettings = new ApplicationServer.UserSettings.Mail.MailSettings();
			((Dravodor.JalmeZo.ApplicationServer.UserSettings.BaseSettings)_MailSettings).SetDirty();
		}
	}
}
