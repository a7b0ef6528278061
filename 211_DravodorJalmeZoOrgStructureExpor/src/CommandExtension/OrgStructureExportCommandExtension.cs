/*
 * Adds an org-structure export command to the object browser's Tools menu and opens the export
 * wizard when that command is performed. InstallCommands adds the menu item once per view context
 * and stores the view site. UpdateCommands enables or disables the action based on the current
 * selection and refreshes the session taken from the first selected object. The wizard is built
 * with the last stored session and shown modally over the view site's form when one is available.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.OrgStructureExport.Plugin.CommandExtension
{
    public class OrgStructureExportCommandExtension : ICommandsExtension, IDisposable
    {
        #region Fields

        private ISelectionContext _Context;
        private IViewSite _ViewSite;
        private IJalmeZoSession _JalmeZoSession;
        /// <summary>
        /// Used as a set of contexts that already have the menu item; the values are always null.
        /// </summary>
        private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();

        /// <summary>
        /// The single action that the constructor configures and whose Enabled flag UpdateCommands
        /// sets.
        /// </summary>
        private Dravodor.FUIS.Action _ActionOrgStructureExport = new Dravodor.FUIS.Action();

        #endregion
        #region Creation and destruction


        public OrgStructureExportCommandExtension()
        {
            _ActionOrgStructureExport.Name = Resource.Name;
            _ActionOrgStructureExport.Image = Resource.exchange;
            _ActionOrgStructureExport.Text = Resource.Name;
            _ActionOrgStructureExport.Perform += new EventHandler(_ActionOrgStructureExport_Perform);

        }


        #endregion
        #region Action eventhandler

        /// <summary>
        /// Event handler for _ActionOrgStructureExport.Perform event
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event data.</param>
        void _ActionOrgStructureExport_Perform(object sender, EventArgs e)
        {

            // The wait cursor covers creating and showing the wizard and is released when the
            // using block ends.
            using (SystemWaitCursor waitCursor = new SystemWaitCursor())
            {

                OrgStructureExportWizard orgStructureExportWizard = new OrgStructureExportWizard(_JalmeZoSession);
                orgStructureExportWizard.StartPosition = FormStartPosition.CenterParent;

                IWindowForm windowFrom = null;

                // The owner stays null if there is no view site, no context form, or a context
                // form that is not an IWindowForm.
                if (_ViewSite != null && _ViewSite.ContextForm != null)
                {
                    windowFrom = _ViewSite.ContextForm as IWindowForm;
                }
                orgStructureExportWizard.ShowDialog(windowFrom != null ? windowFrom.Form : null);
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here after the dialog returns.
                orgStructureExportWizard.Dispose();

            }
        }
        #endregion



        #region Implementation of ICommandsExtension

        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext,
            IToolStripProvider toolStripProvider)
        {
            // Only the object browser gets the command, so other contexts report that nothing was
            // installed.
            if (viewContext != ViewContext.ObjectBrowser)
            { 
                return false;
            }

            // Repeated installs for the same context return true without adding a second menu
            // item.
            if (_InstalledContexts.ContainsKey(viewContext))
            {
                // we are already installed
                return true;
            }
            else
            {
                _InstalledContexts[viewContext] = null;
            }

            _ViewSite = viewSite;

            //
            // Tools Menu
            //
            MenuStrip menu = toolStripProvider.MainMenu;
            // Find searches nested items, and indexing with [0] throws if no item with that name
            // exists.
            ToolStripMenuItem itemTools = (ToolStripMenuItem)menu.Items.Find(StandardMenuNames.MenuItemTools, true)[0];
            itemTools.DropDownItems.Add(_ActionOrgStructureExport.CreateToolStripMenuItem());

            // The selected object must implement ISessionHolder, or the cast throws
            // InvalidCastException.
            if (selectionContext.Count != 0 && selectionContext[0].Object != null)
            {
                _JalmeZoSession = ((ISessionHolder)selectionContext[0].Object).Session;
            }
            return true;

        }

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext,
            out ToolStripItem[] contextMenuItems)
        {
            // The out parameter must be assigned even though this extension offers no context menu
            // items.
            contextMenuItems = null;

            return false;
        }


        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {

            //
            // See if we are disabled
            //
            if (selectionContext == null 
                || selectionContext.Count == 0
                || selectionContext[0] == null
                || selectionContext[0].Object == null)
            {
                // An empty or missing selection only disables the action, so the stored context
                // and session from the last valid selection remain.
                _ActionOrgStructureExport.Enabled = false;
                return;
            }

            _Context = selectionContext;
            _ActionOrgStructureExport.Enabled = true;

            // With three objects selected, only the first one's session is kept.
            _JalmeZoSession = ((ISessionHolder)selectionContext[0].Object).Session;
        }

        public void Shutdown()
        {
        }

        #endregion


        #region Implementation of IDisposable

        public void Dispose()
        {
        }

        #endregion
    }
}
