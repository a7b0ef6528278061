/*
 * Runs the EML import as the wizard's last action page. Perform reads the file paths that the
 * selection page stored on the owning Wizard and opens each one read-only. It passes each file to
 * the session's messaging import with the wizard's container OID and tag, and reports progress and
 * the current file name through the given notifier. The transaction hooks do nothing.
 */
using Dravodor.FUIS.Wizard.Blocks;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.FileImport.Plugin.EML.Pages
{
    [Browsable(false), ToolboxItem(false)]
    public partial class ProgressPage : ActionsPage, Dravodor.FUIS.Wizard.Blocks.IAction
    {
        #region Конструкторы
        public ProgressPage()
        {
            InitializeComponent();
        }
        #endregion Конструкторы

        #region IAction
        public string Description { get { return string.Empty; } }

        public void BeginTransaction() { }

        public void Perform(Dravodor.FUIS.ActionProgress.INotificatable actionProgressNotificatable)
        {
            // Without the owning Wizard there are no paths or session, so nothing is imported.
            var wizard = Master as Wizard;
            if (wizard == null)
            {
                return;
            }

            // Perform may be called off the UI thread, so the button changes are marshalled to the
            // control's thread before they touch the form.
            if (InvokeRequired)
            {
                TemplateLibrary.SynchronizeInvoker.Invoke(this, new TemplateLibrary.SynchronizeInvoker.VoidInvoker(()
                => {
                        wizard.NextEnabled = wizard.FinishEnabled = false;
                        wizard.CancelEnabled = true;
                        wizard.Update();
                    }));
            }
            else
            {
                wizard.NextEnabled = wizard.FinishEnabled = false;
                wizard.CancelEnabled = true;
                wizard.Update();
            }

            string[] selectFilesPath = wizard.SelectFilesPath;
            if (selectFilesPath != null && selectFilesPath.Length > 0)
            {
                // Each file gets an equal share: 4 paths give 25 per file, so the total reaches
                // 100 once all have been processed.
                double onePercent = 100d / selectFilesPath.Length;
                actionProgressNotificatable.Progress = 0;

                foreach (var selectFilePath in selectFilesPath)
                {
                    string filePath = selectFilePath.Trim(' ','"');

                    // Blank entries still add their share so the bar keeps the same scale.
                    if (string.IsNullOrEmpty(filePath))
                    {
                        actionProgressNotificatable.Progress += onePercent;
                        continue;
                    }

                    // Cancellation is checked only between files, so a file already started
                    // finishes, and the progress then stays below 100.
                    if (wizard.Cancelled)
                    {
                        break;
                    }

                    actionProgressNotificatable.Description = string.Format(Resource.ImportFile, Path.GetFileName(filePath));
                    using (var stream = File.Open(filePath, FileMode.Open, FileAccess.Read))
                    {
                        using (var streamEx = new ApplicationServer.IO.StreamExWrapper(stream))
                        {
                            wizard.JalmeZoSession.MessagingManager.ImportExport.ImportFromEML(streamEx, wizard.ContainerOID, wizard.ContainerTag);
                        }
                    }

                    actionProgressNotificatable.Progress += onePercent;
                }
            }
        }

        public void CommitTransaction() { }

        public void RollbackTransaction() { }
        #endregion IAction
    }
}
