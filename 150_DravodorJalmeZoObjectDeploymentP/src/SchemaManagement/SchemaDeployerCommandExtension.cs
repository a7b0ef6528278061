/*
 * Adds a menu command that opens the schema deployment wizard for the session of the currently
 * selected object. InstallCommands inserts the item into the main menu's Tools menu once and keeps
 * the view site; UpdateCommands enables the item and remembers the selected object only when a
 * selection holds one. Clicking runs _ActionStartMaster_Perform, which needs both of those calls
 * to have happened first, since it reads _ViewSite and _CurrentObject.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using System;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectDeployment.Plugin.SchemaManagement.Deployment;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.SchemaManagement
{

    /// <summary>
    /// Расширение управления командами для запуска мастера загрузки схемы.
    /// </summary>
    internal class SchemaDeployerCommandExtension : ICommandsExtension
    {
        /// <summary>
        /// Создает экземпляр расширения команд мастера загрузки схемы.
        /// </summary>
        public SchemaDeployerCommandExtension()
        {
            // The same action object backs the menu item created in InstallCommands, so these
            // settings and its Enabled state apply there.
            _ActionStartMaster.Name = Resources.DeployerName;
            _ActionStartMaster.Description = Resources.DeployerDescription;
            _ActionStartMaster.Image = Resources.master;
            _ActionStartMaster.Text = Resources.DeployerName;
            _ActionStartMaster.Perform += new EventHandler(_ActionStartMaster_Perform);
        }

        #region Actions

        /// <summary>
        /// Shows the wizard modally; control returns only after it closes, and the using block then
        /// disposes the form.
        /// </summary>
        private void _ActionStartMaster_Perform(object sender, EventArgs e)
        {
            #region ArgChecking

            #endregion

            #region Body

            // Shows a wait cursor while the wizard form is built and for as long as the dialog
            // stays open.
            using (new SystemWaitCursor())
            {
                IWindowForm wForm = _ViewSite.ContextForm as IWindowForm;
                // The context form must also implement IBrowserForm, as the direct cast throws
                // otherwise.
                using (Form deplyer = new SchemaDeployerWizard(_CurrentObject.Session, (IBrowserForm)_ViewSite.ContextForm))
                {
                    deplyer.StartPosition = FormStartPosition.CenterParent;
                    // The owner is the window form's Form when the context form is an IWindowForm,
                    // otherwise the dialog has no owner.
                    deplyer.ShowDialog(wForm == null ? null : wForm.Form);
                }
            }

            #endregion
        }

        #endregion

        #region ICommandsExtension Members

        /// <summary>
        /// Returns false for every context except the main menu, telling the host nothing was
        /// installed there.
        /// </summary>
        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            #region ArgChecking
            if (viewContext != ViewContext.MainMenu)
                return false;

            // A repeated call for the same context returns true without adding a second menu item.
            if (_InstalledContexts.ContainsKey(viewContext))
                return true;
            #endregion

            #region Body
            _ViewSite = viewSite;
            // Recorded before the menu check, so a context without a menu still counts as
            // installed.
            _InstalledContexts[viewContext] = null;

            MenuStrip menuStrip = toolStripProvider.MainMenu;

            if (menuStrip == null)
                return true;

            // Searches nested items too and takes the first match; a menu with no Tools item makes
            // the indexing throw.
            ToolStripMenuItem itemSystem = (ToolStripMenuItem)menuStrip.Items.Find(StandardMenuNames.MenuItemTools, true)[0];
            itemSystem.DropDownItems.Add(_ActionStartMaster.CreateToolStripMenuItem());
            return true;
            #endregion
        }

        /// <summary>
        /// This extension offers no context menu items.
        /// </summary>
        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            contextMenuItems = null;
            return false;
        }

        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            // Any missing link in the selection disables the command, and the last remembered
            // object stays unused until a valid selection comes.
            if ((selectionContext == null) || (selectionContext.Count == 0) || (selectionContext[0] == null) || (selectionContext[0].Object == null))
            {
                _ActionStartMaster.Enabled = false;
                return;
            }

            _CurrentObject = selectionContext[0].Object;
            _ActionStartMaster.Enabled = true;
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

        #region private

        private IViewSite _ViewSite;
        private IObjectHolder _CurrentObject;
        private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();
        private Dravodor.FUIS.Action _ActionStartMaster = new Dravodor.FUIS.Action();

        #endregion
    }
}
