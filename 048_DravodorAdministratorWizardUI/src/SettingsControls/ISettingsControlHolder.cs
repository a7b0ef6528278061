using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI.NavigationList;

namespace Dravodor.AdministratorWizard.UI.SettingsControls
{
	/// <summary>
	/// One settings page of the console (BaseSettingsControlHolder): its navigation item, its
	/// control, saving and help link.
	/// </summary>
	public interface ISettingsControlHolder : IDisposable
	{
		string UniqueName { get; }

		string DisplayName { get; }

		string Description { get; }

		Image Image { get; }

		bool Visible { get; set; }

		string Url { get; }

		Control ShowControl();

		bool SaveChanges();

		NavigationListItemInfo CreateNavigationListItemInfo(ImageList imageList);
	}
}
