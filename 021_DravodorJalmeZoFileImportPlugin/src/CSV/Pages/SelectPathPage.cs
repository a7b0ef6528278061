/*
 * First page of the import wizard: picks the CSV file and separator and, for employee imports,
 * offers a template and account options. Each change to the combo text copies its first character
 * into the wizard's separator. The path box is checked on every edit and again before the page can
 * be left, and the checked path is then stored as the wizard's ExcelFilePath. The two links appear
 * only in user import mode: one writes a sample CSV file, the other edits the wizard's account
 * options through a dialog.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary.CSV;
using System.Windows.Forms;
using Attributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes;


namespace Dravodor.JalmeZo.FileImport.Plugin.CSV.Pages
{

    [ToolboxItem(false), Browsable(false)]
    public partial class SelectPathPage : Dravodor.FUIS.Wizard.Page
    {
        #region ctor
        public SelectPathPage()
        {
            this.InitializeComponent();
            // Starts with the current culture's list separator, for example ',' under en-US.
            this.cbImpSep.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
            // Attached after the initial text is set, so that assignment does not run the handler;
            // the designer also wires it to VisibleChanged.
            this.cbImpSep.TextChanged += cbImpSep_VisibleChanged;
        }



        #endregion

        #region protected methods

        protected override void OnShowPage(ShowEventArgs e)
        {
            base.OnShowPage(e);

            // The links are only made visible here, never hidden again, and only in user import
            // mode.
            if ((base.Master as ImportWizard).UserImportMode)
            {
                this._LinkToEmployeeImportTemplate.Visible = true;
                this._LinkToAccountOptions.Visible = true;
            }
        }
        #endregion

        /// <summary>
        /// Обработчик нажатия кнопки выбора папки для импорта. Выводит окно с выбором папки
        /// </summary>
        /// <param name="sender">кто это прислал</param>
        /// <param name="e">аргументы события</param>
        private void btnSelectPath_Click(object sender, EventArgs e)
        {
            // A cancelled dialog leaves the path unchanged; otherwise setting the text triggers
            // validation through TextChanged.
            if (this.openFileDialog.ShowDialog(this) != DialogResult.OK) return;

            this.textBox_Path.Text = openFileDialog.FileName;
        }

        /// <summary>
        /// Обработчик события закрытия страницы.
        /// </summary>
        /// <param name="sender">кто это прислал</param>
        /// <param name="e">аргументы события</param>
        private void cbImpSep_VisibleChanged(object sender, EventArgs e)
        {
            // Only the first character is used, so text ";;" gives ';'; empty text leaves the
            // previous separator in place.
            if (cbImpSep.Text.Length > 0)
            {
                (base.Master as ImportWizard).cSep = cbImpSep.Text[0];
            }
        }

        private void textBox_Path_TextChanged(object sender, EventArgs e)
        {
            this._ValidateFileName();
        }

        /// <summary>
        /// Нажатие на сыллку LinkToEmployeeImportTemplate
        /// Формирует файл для импорта сотрудников
        /// </summary>
        private void _LinkToEmployeeImportTemplate_Click(object sender, EventArgs e)
        {
            using (var saveFileDialog = new SaveFileDialog())
            {
                // расширение открываемых по умолчанию файлом
                saveFileDialog.DefaultExt = ".csv";

                // установка начального каталога файловой системы
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                saveFileDialog.FileName = Resource.TemplateFileName;
                saveFileDialog.Filter = Resource.sFileMasks;

                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return;

                // Asks the session's categories manager for the Category OID and reads the
                // attributes from the first returned description.
                ICategoryDescriptionHolder[] categories = (base.Master as ImportWizard).ImpHolder.Session.CategoriesManager.GetCategories(new DS.OID[] { Category.OID });
                // Header row: display names of seven attributes, in an order that must match
                // categoryValues column for column.
                ArrayList categoryList = new ArrayList();
                categoryList.Add(categories[0][Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].DisplayName);
                categoryList.Add(categories[0][Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin].DisplayName);
                categoryList.Add(categories[0][Attributes.Department.Tag].DisplayName);
                categoryList.Add(categories[0][Attributes.Template.Tag].DisplayName);
                categoryList.Add(categories[0][Attributes.Manager.Tag].DisplayName);
                categoryList.Add(categories[0][Attributes.Position.Tag].DisplayName);
                categoryList.Add(categories[0][Attributes.State.Tag].DisplayName);

                // Sample row, one resource string per header column in the same order.
                ArrayList categoryValues = new ArrayList();
                categoryValues.Add(Resource.EmployeeName);
                categoryValues.Add(Resource.EmployeeLogin);
                categoryValues.Add(Resource.EmployeeDepartment);
                categoryValues.Add(Resource.UserTemplate);
                categoryValues.Add(Resource.EmployeeBoss);
                categoryValues.Add(Resource.EmployeePosition);
                categoryValues.Add(Resource.StateActive);

                // Overwrites any existing file and writes UTF-8; CsvCombine joins each list into
                // one CSV line.
                using (StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName, false, Encoding.UTF8))
                {
                    streamWriter.WriteLine(CsvConverters.CsvCombine(categoryList));
                    streamWriter.WriteLine(CsvConverters.CsvCombine(categoryValues));
                    streamWriter.Flush();
                }
            }
        }

        private void _LinkToAccountOptions_Click(object sender, EventArgs e)
        {
            using (AccountOptionsForm optionsForm = new AccountOptionsForm())
            {
                ImportWizard iw = (base.Master as ImportWizard);
                optionsForm.Options = iw.UserAccountOptions;
                // The wizard's settings change only when the dialog returns OK; a cancel keeps the
                // previous options.
                if (optionsForm.ShowDialog() == DialogResult.OK)
                {
                    iw.UserAccountOptions = optionsForm.Options;
                    iw.DoNotUpdateLoginForExistingUsers = optionsForm.DoNotUpdateLoginForExistingUsers;
                }
            }
        }

        private void SelectPathPage_Load(object sender, EventArgs e)
        {
            // The template save dialog uses the same masks.
            this.openFileDialog.Filter = Resource.sFileMasks;
        }

        private bool _ValidateFileName()
        {
            // Clears the previous error first so a valid path leaves no icon.
            errorProvider.SetError(this.textBox_Path, string.Empty);

            string fileName = this.textBox_Path.Text;
            // Empty, whitespace-only, missing or unreadable paths all get the same error and
            // return false.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                errorProvider.SetError(this.textBox_Path, Resource.InvalidFileName);
                return false;
            }
            try
            {
                if (!File.Exists(fileName))
                {
                    errorProvider.SetError(this.textBox_Path, Resource.InvalidFileName);
                    return false;
                }
            }
            catch (Exception)
            {
                errorProvider.SetError(this.textBox_Path, Resource.InvalidFileName);
                return false;
            }
            return true;
        }

        private void SelectPathPage_ValidatePage(object sender, CancelEventArgs e)
        {
            if (!_ValidateFileName())
            {
                // Cancelling keeps the wizard on this page until the path names an existing file.
                e.Cancel = true;
            }
        }

        private void SelectPathPage_ValidatedPage(object sender, EventArgs e)
        {
            (base.Master as ImportWizard).ExcelFilePath = this.textBox_Path.Text;
        }
    }
}
