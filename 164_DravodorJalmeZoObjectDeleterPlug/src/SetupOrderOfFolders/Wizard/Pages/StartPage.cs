using Dravodor.FUIS.Wizard;

namespace Dravodor.JalmeZo.ObjectDeleter.Plugin.SetupOrderOfFolders.Wizard.Pages
{
	/// <summary>
	/// Стартовая страница диалога.
	/// </summary>
	/// <threadsafety static="true" instance="false"/>
	[System.ComponentModel.Browsable(false)]
	[System.ComponentModel.ToolboxItem(false)]
	internal partial class StartPage : Page
	{
		/// <summary>
		/// Start page of the wizard. Its content comes only from the designer label.
		/// </summary>
		public StartPage()
		{
			this.InitializeComponent();
		}
	}
}
