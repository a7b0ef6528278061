/*
 * Builds the users page only when it is first shown, fills the main form with it and registers it
 * there once; each later ShowControl call only brings the same instance forward. The other members
 * give the page's name, text and image.
 */
namespace Dravodor.AdministratorWizard.UI.Users
{
	using System.Windows.Forms;
	using System.Drawing;
	using Dravodor.AdministratorWizard.UI.SettingsControls;

	public class UsersControlHolder : BaseSettingsControlHolder
	{
		private UsersControl _UsersControl;

		public UsersControlHolder(IMainForm mainForm)
			: base(mainForm)
		{
		}

		public override string UniqueName
		{
			// The type's full name keeps this key the same for every holder instance.
			get { return typeof(UsersControlHolder).FullName; }
		}

		public override string DisplayName
		{
			get { return Resource.Users; }
		}

		public override string Description
		{
			get { return Resource.Users; }
		}

		public override Image Image
		{
			get { return Resource.user1_monitor; }
		}

		/// <summary>
		/// Returns early once the control exists, so AddControl runs a single time.
		/// </summary>
		private void _CreateDepartmentsContainerIfNeed()
		{
			if (_UsersControl != null)
			{
				return;
			}

			_UsersControl = new UsersControl(_MainForm.DravodorAdministrativeSession, _MainForm.StatusStrip);
			_UsersControl.Dock = DockStyle.Fill;
			_MainForm.AddControl(_UsersControl);
		}

		public override Control ShowControl()
		{
			_CreateDepartmentsContainerIfNeed();
			_MainForm.ShowControl(_UsersControl);
			return _UsersControl;
		}

		public override string Url
		{
			get
			{
				return "000000042023799A98C247F89C08BDC292F587DE";
			}
		}
	}
}
