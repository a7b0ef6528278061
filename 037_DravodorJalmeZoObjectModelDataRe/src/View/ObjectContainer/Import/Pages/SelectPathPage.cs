/*
 * A wizard page where the user chooses the CSV file to import, either through a file dialog or by
 * typing a path. The path and separator character are written straight into the owning
 * ImportWizard. Next is enabled only while the path text is non-empty. In user import mode, two
 * links also appear: one saves a sample CSV of employee columns, the other edits the wizard's
 * account options.
 */
using Dravodor.FUIS.Wizard;
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.CsvConverter;
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import.Pages
{
	/// <summary>
	/// Выбор пути к Excel-файлу для импорта
	/// </summary>
	public partial class SelectPathPage : Page
	{

		public SelectPathPage()
		{
			InitializeComponent();
			// Starts with the current culture's list separator (for example "," under en-US). Text
			// is assigned before TextChanged is subscribed, so the handler, which needs Master,
			// does not run during construction.
			cbImpSep.Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
			cbImpSep.TextChanged += cbImpSep_VisibleChanged;
		}

		protected override void OnShowPage(ShowEventArgs e)
		{
			base.OnShowPage(e);

			// Each showing disables Next until a path is chosen or typed; this page only turns the
			// two links on, never off.
			Master.NextEnabled = false;

			ImportWizard iw = Master as ImportWizard;
			if (iw.UserImportMode)
			{
				_LinkToEmployeeImportTemplate.Visible = true;
				_LinkToAccountOptions.Visible = true;
			}
		}

		private void btnSelectPath_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.DefaultExt = ".csv";
				dlg.Filter = Resource.sFileMasks;
				dlg.CheckFileExists = true;
				// A cancelled dialog or an empty file name leaves the path and the Next button as
				// they were.
				if (dlg.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(dlg.FileName))
					return;
				// Setting the text also raises textBox_Path_TextChanged, which stores the same
				// path in the wizard.
				textBox_Path.Text = dlg.FileName;
				
                ImportWizard iw = Master as ImportWizard;
                if (iw == null) throw new Exception("importWizard == null");
				iw.ExcelFilePath = dlg.FileName;

				Master.NextEnabled = true;
			}
		}

		private void cbImpSep_VisibleChanged(object sender, EventArgs e)
		{
			ImportWizard iw = Master as ImportWizard;
			// The separator is taken when the combo's visibility or text changes, and only its first
			// character is used; an empty combo text is ignored.
			if (cbImpSep.Text.Length > 0)
				iw.cSep = cbImpSep.Text[0];
		}

		private void textBox_Path_TextChanged(object sender, EventArgs e)
		{
			ImportWizard iw = Master as ImportWizard;
			// Each edit stores the raw text as the path without checking that the file exists.
			iw.ExcelFilePath = textBox_Path.Text;
			
			if (textBox_Path.TextLength != 0)
				Master.NextEnabled = true;
			else
				Master.NextEnabled = false;
		}

		/// <summary>
		/// Writes a two-line UTF-8 CSV: a header of six Employee attribute display names, then a
		/// sample row in the same column order. An existing file is overwritten, and a cancelled
		/// dialog writes nothing.
		/// </summary>
		private void _LinkToEmployeeImportTemplate_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.DefaultExt = ".csv";
				dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				dlg.FileName = Resource.TemplateFileName;
				dlg.Filter = Resource.sFileMasks;
				if (dlg.ShowDialog() != DialogResult.OK)
					return;

				ImportWizard iw = Master as ImportWizard;

				// Only the Employee category is requested, so cats[0] is read as that category's
				// description.
				ICategoryDescriptionHolder[] cats = iw.ImpHolder.Session.CategoriesManager.GetCategories(new DS.OID[] { Employee.Category.OID });
				ArrayList templateRow = new ArrayList();
				templateRow.Add(cats[0][Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].DisplayName);
				templateRow.Add(cats[0][Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin].DisplayName);
				templateRow.Add(cats[0][Employee.Attributes.Department.Tag].DisplayName);
                templateRow.Add(cats[0][Employee.Attributes.Template.Tag].DisplayName);
				templateRow.Add(cats[0][Employee.Attributes.Manager.Tag].DisplayName);
                templateRow.Add(cats[0][Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag].DisplayName);

                // Заполняем образец строкой для ФИО
                ArrayList templateRowWith = new ArrayList();
                templateRowWith.Add("Иванов Иван Иванович");
                templateRowWith.Add("IvanovI");
                templateRowWith.Add("Главное подразделение");
                templateRowWith.Add(Resource.UserTemplate);
                templateRowWith.Add("Директор");
                templateRowWith.Add("Специалист");

                // Создаем образец импортируемого файла
                StreamWriter sw = new StreamWriter(dlg.FileName, false, Encoding.UTF8);
				// Close is in finally so the file handle is released even if CsvCombine or
				// WriteLine throws.
				try
				{
					sw.WriteLine(CsvConverters.CsvCombine(templateRow));
					sw.WriteLine(CsvConverters.CsvCombine(templateRowWith));
					sw.Flush();
				}
				finally
				{
					sw.Close();
				}
			}
		}

		private void _LinkToAccountOptions_Click(object sender, EventArgs e)
		{
			using (AccountOptionsForm dlg = new AccountOptionsForm())
			{
				ImportWizard iw = Master as ImportWizard;
				// The form is seeded with the wizard's current options; only OK copies the options
				// and the login flag back, and Cancel leaves the wizard unchanged.
				dlg.Options = iw.UserAccountOptions;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					iw.UserAccountOptions = dlg.Options;
					iw.DoNotUpdateLoginForExistingUsers = dlg.DoNotUpdateLoginForExistingUsers;
				}
			}
		}
	}
}
