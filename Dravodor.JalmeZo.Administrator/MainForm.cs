using Dravodor.AdministratorWizard;
using Dravodor.AdministratorWizard.UI.MainForm;
using Dravodor.JalmeZo.Administrator.Home;
using Dravodor.JalmeZo.ObjectModel.SplashScreen;

namespace Dravodor.JalmeZo.Administrator
{
	/// <summary>
	/// The console's main window: 048's BaseMainForm with 114's home page first in its navigation list
	/// (the settings manager keeps the home item first; the home page lists the other pages).
	/// </summary>
	public class MainForm : BaseMainForm
	{
		private HomeSettingsControlHolder _HomeSettingsControlHolder;

		public MainForm(IDravodorAdministrativeSession jalmeZoAdministrativeSession, SplashScreenManager splashScreenManager)
			: base(jalmeZoAdministrativeSession, splashScreenManager)
		{
		}

		protected override void _RegistrationSettingsControls()
		{
			this._HomeSettingsControlHolder = new HomeSettingsControlHolder(this, this._SettingsControlsManager);
			this._SettingsControlsManager.HomeSettingsControlHolder = this._HomeSettingsControlHolder;

			base._RegistrationSettingsControls();
		}

		protected override void _ReloadNavigationListOnHomePage()
		{
			this._HomeSettingsControlHolder.ReloadNavigationList();
		}
	}
}
