/*
 * Runs the file import as the wizard's action step. Perform collects the source folder, the
 * destination and the subfolder flag from earlier pages. It then runs FilesImport on a separate
 * STA thread and blocks until that thread ends. An exception from the worker is stored in a field
 * and rethrown on the calling thread after Join. When the wizard closes, the handler unsubscribes
 * itself and disposes the import object.
 */
using System;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using System.Threading;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.FUIS.ActionProgress;

namespace Dravodor.JalmeZo.FileImport.Plugin.ImportWizard.Pages
{
    internal partial class ProgressPage : ActionsPage, IAction
    {
        /// <summary>
        /// Written only by ImportTH and read by Perform after Join returns.
        /// </summary>
        Exception ExceptionImport;

        public ProgressPage()
        {
        }

        #region IAction Members

        public string Description
        {
            get
            {
                return Resource.ProgressDescription;
            }
        }

        FilesImport _Import;

        public void BeginTransaction()
        {
        }

        public void Perform(INotificatable actionProgressNotificatable)
        {
            Master.AllowClose = AllowClose.Ask;
            Master.CancelEnabled = true;

            Master.OnWizardClosed += new Master.WizardClosed(Master_OnWizardClosed);

            SelectFolderPage selectFolderPage = (SelectFolderPage)GetPreviousPage(typeof(SelectFolderPage));
            ImportOptionsPage importOptionsPage = (ImportOptionsPage)GetPreviousPage(typeof(ImportOptionsPage));

            var jalmeZoSession = ((ImportWizard)Master).Session;
            string sourceFolder = selectFolderPage.SourceFolder;
            OID destinationFolder = selectFolderPage.DestinationFolder;
            bool importFromSubFolders = importOptionsPage.ImportFromSubFolders;

            actionProgressNotificatable.CanEstimate = false;
            actionProgressNotificatable.CanCancel = true;

            // ParameterizedThreadStart passes a single object, so the values are packed here;
            // ImportTH unpacks them by the same indexes, so both must change together.
            object[] param = { jalmeZoSession, sourceFolder, destinationFolder, importFromSubFolders, actionProgressNotificatable };
            var currentTh = System.Threading.Thread.CurrentThread;
            // The worker copies the caller's culture and UI culture so resource strings and
            // formatting match the UI thread; Join makes Perform synchronous.
            var th = new Thread(ImportTH) { CurrentCulture = currentTh.CurrentCulture, CurrentUICulture = currentTh.CurrentUICulture };
            th.SetApartmentState(ApartmentState.STA);
            th.Start(param);
            th.Join();
            // Rethrows a worker failure to Perform's own caller.
            if (ExceptionImport != null)
                throw ExceptionImport;
        }

        private void ImportTH(object param)
        {
            try
            {
                object[] obj = (object[])param;
                var jalmeZoSession = (IJalmeZoSession)obj[0];
                string sourceFolder = (string)obj[1];
                OID destinationFolder = (OID)obj[2];
                bool importFromSubFolders = (bool)obj[3];
                INotificatable actionProgressNotificatable = (INotificatable)obj[4];
                _Import = new FilesImport(jalmeZoSession.Session, sourceFolder, destinationFolder, importFromSubFolders);
                _Import.Perform(actionProgressNotificatable);
            }
            catch (Exception ex)
            {
                ExceptionImport = ex;
            }
        }

        private void Master_OnWizardClosed(object sender, EventArgs e)
        {
            Master.OnWizardClosed -= new Master.WizardClosed(Master_OnWizardClosed);
            if ( _Import!=null)
                    _Import.Dispose();
        }

        public void CommitTransaction()
        {
        }

        public void RollbackTransaction()
        {
        }
        #endregion

    } // class
} // namespace
