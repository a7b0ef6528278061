/*
 * Adds an import-files command to the object browser's Tools menu and opens an import wizard for
 * the selected object. InstallCommands adds the menu item once per view context. UpdateCommands
 * records the current selection and its session, and enables or disables the action. The action's
 * Perform handler then uses that stored selection and session to build the wizard. The wizard runs
 * under a wait cursor, and any exception it throws is shown in an error form rather than
 * propagated.
 */
using System;
using System.Collections.Generic;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Drawing = System.Drawing;
using Action = Dravodor.FUIS.Action;
using Plugins = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.FileImport.Plugin
{
    class ImportFileCommandExtension : ICommandsExtension, IDisposable
    {
        private ISelectionContext _Context;
        private IViewSite _ViewSite;
        private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();
        private Action _ActionImportFiles = new Action();

        private ObjectModel.Data.IJalmeZoSession _Session;

        public ImportFileCommandExtension()
        {
            _ActionImportFiles.Name  = "ImportFilesToFolder";
            _ActionImportFiles.Image = Resource.image_ImportFileIcon;
            _ActionImportFiles.Text  = Resource.ActionImportFilesCaption;
            _ActionImportFiles.Perform += new EventHandler(_ActionImportFiles_Perform);
        }

        private void _ActionImportFiles_Perform(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            {
                try
                {
                    // The wizard receives the first selected object together with the session from
                    // the latest selection, and the using block disposes the dialog after it
                    // closes.
                    using (ImportWizard.ImportWizard impW = new ImportWizard.ImportWizard(_Session, _Context[0].Object))
                        impW.ShowDialog();
                }
                catch (Exception ex)
                {
                    ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.ActionImportFilesCaption);
                }
            }
        }

        #region ICommandsExtension Members

        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, Plugins.IToolStripProvider toolStripProvider)
        {
            // Only the object browser gets the command; for any other view the method reports that
            // nothing was installed.
            if (viewContext != ViewContext.ObjectBrowser)
                return false;

            if (_InstalledContexts.ContainsKey(viewContext))
                return true;

            // Records the context before the menu is touched, so a repeated call returns true
            // without adding a second menu item.
            _InstalledContexts[viewContext] = null;

            _ViewSite = viewSite;

            // The selected object is cast to ISessionHolder, so an object that does not implement
            // it makes the cast throw.
            if (selectionContext.Count > 0 && selectionContext[0].Object != null)
                _Session = ((ObjectModel.Data.ISessionHolder)selectionContext[0].Object).Session;

            MenuStrip mainMenu = toolStripProvider.MainMenu;
            if (mainMenu == null)
                return true;

            // Find also searches nested items, and the first match is taken as the Tools menu.
            ToolStripMenuItem itemTools = (ToolStripMenuItem)mainMenu.Items.Find(Plugins.StandardMenuNames.MenuItemTools, true)[0];

            itemTools.DropDownItems.Add( _ActionImportFiles.CreateToolStripMenuItem() );

            return true;
        }

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out System.Windows.Forms.ToolStripItem[] contextMenuItems)
        {
            contextMenuItems = null;

            return false;
        }

        public void UpdateCommands( ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext )
        {
            // When any part of the selection is missing, the action is disabled and the previously
            // stored context and session are kept.
            if (selectionContext == null ||
                selectionContext.Count == 0 ||
                selectionContext[0] == null ||
                selectionContext[0].Object == null)
            {
                _ActionImportFiles.Enabled = false;
                return;
            }

            _Context = selectionContext;

            _ActionImportFiles.Enabled = true;

            _Session = ((ObjectModel.Data.ISessionHolder)selectionContext[0].Object).Session;
        }
    
    
        public void Shutdown()
        {
            
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
