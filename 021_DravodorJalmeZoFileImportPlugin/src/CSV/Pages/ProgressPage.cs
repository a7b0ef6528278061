/*
 * Runs the import as the action of the wizard's progress page. Perform gets the owning
 * ImportWizard, turns on its Cancel button and blocks cancelling from the progress box. It then
 * passes the wizard's file path, separator and holder to a new CsvImport, choosing the employee
 * import when UserImportMode is true. The transaction methods do nothing, so there is nothing to
 * roll back here.
 */
using System;
using System.ComponentModel;
using Dravodor.FUIS.ActionProgress;

using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.FileImport.Plugin.CSV.Pages
{

    [ToolboxItem(false), Browsable(false)]
    public partial class ProgressPage : ActionsPage, IAction
    {

        #region ctor
        public ProgressPage()
        {
            this.InitializeComponent();
            base.PageTitle = Resource.sProgressTitle;
        }
        #endregion

        #region IAction Members

        public string Description
        {
            get { return string.Empty; }
        }

        public void BeginTransaction()
        {
        }

        public void CommitTransaction()
        {
        }

        public void RollbackTransaction()
        {
        }


        /// <summary>
        /// Every value it reads is filled by the earlier path page; ExcelFilePath is set only after
        /// that page validates.
        /// </summary>
        public void Perform(INotificatable actionProgressNotificatable)
        {
            ImportWizard importWizard = base.Master as ImportWizard;
            if (importWizard == null)
            {
                throw new ArgumentNullException("importWizard");
            }
            // включение кнопки Отмена
            importWizard.CancelEnabled = true;

            // запрет отмены выполнения импорта из ProgressBox
            actionProgressNotificatable.CanCancel = false;

            // A new importer per run; the wizard itself is passed as the last argument of both
            // import calls.
            CsvImport import = new CsvImport(importWizard.ImpContainer);
            // присвоение разделителя
            import.cCsvSep = importWizard.cSep;
            // если действие проиходит в папке Сотрудники
            if (importWizard.UserImportMode)
            {
                // то импорт производится c использованием настроек аккаунта пользователя
                import.ImportEmployee(importWizard.ExcelFilePath, importWizard.ImpHolder, importWizard.UserAccountOptions, importWizard.DoNotUpdateLoginForExistingUsers, actionProgressNotificatable, importWizard);
            }
            else
            {
                import.Import(importWizard.ExcelFilePath, importWizard.ImpHolder, actionProgressNotificatable, importWizard);
            }
        }

        #endregion

    }
}
