/*
 * Final wizard page, marked Finished in its designer code, that exposes its advanced-settings
 * check box through a read-only property.
 */
namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard.Pages
{
	using System.Windows.Forms;
	using Wzrd		= Dravodor.FUIS.Wizard;

	internal partial class ResultsPage : Wzrd.Page
	{
		#region code

		public ResultsPage()
		{
			InitializeComponent();
		}

		public CheckBox CheckBoxAdvancedSettings
		{
			get
			{
				return _CheckBoxAdvancedSettings;
			}
		}

		#endregion
	}
}
