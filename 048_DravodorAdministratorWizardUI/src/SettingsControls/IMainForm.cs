using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.AdministratorWizard.UI.SettingsControls
{
	/// <summary>
	/// The console's main window (BaseMainForm) as its settings pages use it: the navigation list
	/// with its images, the panel that holds the pages, the status strip and the session.
	/// </summary>
	public interface IMainForm
	{
		Panel MainPanel { get; }

		ListView NavigationList { get; }

		ImageList ImageList { get; }

		StatusStrip StatusStrip { get; }

		IJalmeZoSession JalmeZoSession { get; }

		IDravodorAdministrativeSession DravodorAdministrativeSession { get; }

		Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionManager ActionManagerInternal { get; }

		bool ToolsMenuVisible { get; set; }

		void AddControl(Control control);

		void ShowControl(Control control);

		void ShowHelpUrl(string helpUrl);

		void SelectedItem(string key);
	}
}
