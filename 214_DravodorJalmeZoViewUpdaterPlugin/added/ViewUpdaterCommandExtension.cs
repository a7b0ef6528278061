using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ViewUpdater.Plugin.Wizard.Pages;

namespace Dravodor.JalmeZo.ViewUpdater.Plugin
{
    /// <summary>
    /// Adds the employees update wizard to the Tools menu of the object browser and opens it with the session of the
    /// selected object (as 207's command opens its wizard).
    /// </summary>
    public class ViewUpdaterCommandExtension : ICommandsExtension
    {
        private readonly Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();
        private readonly FUIS.Action _ActionUpdate = new FUIS.Action();
        private IViewSite _ViewSite;
        private IJalmeZoSession _JalmeZoSession;

        public ViewUpdaterCommandExtension()
        {
            _ActionUpdate.Name = "ActionViewUpdater";
            _ActionUpdate.Text = Resource.DescriptionAction;
            _ActionUpdate.Perform += _ActionUpdate_Perform;
        }

        private void _ActionUpdate_Perform(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            using (var wizard = new Wizard.ViewUpdater(_JalmeZoSession, _ViewSite))
            {
                wizard.Form.StartPosition = FormStartPosition.CenterParent;
                var f = _ViewSite.ContextForm as IWindowForm;
                wizard.Form.ShowDialog(f == null ? null : f.Form);
            }
        }

        public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            if (viewContext != ViewContext.ObjectBrowser)
                return false;
            if (_InstalledContexts.ContainsKey(viewContext))
                return true;

            _InstalledContexts[viewContext] = null;
            _ViewSite = viewSite;

            var menuItem = (ToolStripMenuItem)toolStripProvider.MainMenu.Items.Find(StandardMenuNames.MenuItemTools, true)[0];
            menuItem.DropDownItems.Add(_ActionUpdate.CreateToolStripMenuItem());
            if (selectionContext.Count > 0 && selectionContext[0].Object != null)
                _JalmeZoSession = selectionContext[0].Object.Session;
            return true;
        }

        public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
        {
            contextMenuItems = null;
            return false;
        }

        public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
        {
            if (selectionContext == null || selectionContext.Count == 0 || selectionContext[0] == null || selectionContext[0].Object == null)
            {
                _ActionUpdate.Enabled = false;
                return;
            }
            _ActionUpdate.Enabled = true;
            _JalmeZoSession = selectionContext[0].Object.Session;
        }

        public void ActionPerform(string actionUniqueName)
        {
        }

        public void Shutdown()
        {
        }

        public void Dispose()
        {
        }
    }
}
