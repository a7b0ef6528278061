/*
 * Wizard welcome page with a checkbox that saves a choice not to show the page again; the checkbox
 * is hidden while the Virgin setting is true. When the page validates with the box checked, it
 * removes itself from the wizard.
 */
using System;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	// ReSharper disable once InconsistentNaming
	public partial class СтраницаПриветствия : Page
	{
		public СтраницаПриветствия()
		{
			InitializeComponent();

			label1.Text = string.Format(Resource.СтраницаПриветствия_label1_Text, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);

			_ФлажокЗапретаПоказаЭтойСтраницы.Visible = !Settings.Default.Virgin;
			_ФлажокЗапретаПоказаЭтойСтраницы.Checked = Settings.Default.DontShowWelcomePage;
			// The handler is attached only after Checked has been loaded from settings, so setting
			// the stored value does not trigger a save.
			_ФлажокЗапретаПоказаЭтойСтраницы.CheckedChanged += _ФлажокЗапретаПоказаЭтойСтраницы_CheckedChanged;
		}

		// ReSharper disable once InconsistentNaming
		private void _ФлажокЗапретаПоказаЭтойСтраницы_CheckedChanged(object sender, EventArgs e)
		{
			Settings.Default.DontShowWelcomePage = _ФлажокЗапретаПоказаЭтойСтраницы.Checked;
			Settings.Default.Save();
			// Это действие нельзя откатить при нажатии "Далее" и затем "Отмена".
		}

		// ReSharper disable once InconsistentNaming
		private void СтраницаПриветствия_ValidatedPage(object sender, EventArgs e)
		{
			// The decision uses the checkbox's current state rather than the saved setting.
			if(_ФлажокЗапретаПоказаЭтойСтраницы.Checked)
				Master.RemovePage(this);
		}
	}
}
