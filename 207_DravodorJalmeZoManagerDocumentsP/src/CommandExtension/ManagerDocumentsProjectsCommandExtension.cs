using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ManagerDocumentsProjects.Plugin.CommandExtension
{
    /// <summary>
    /// Adds the participants' document projects wizard to the Tools menu of the object browser and opens it with the
    /// session of the selected object.
    /// </summary>
    public class ManagerDocumentsProjectsCommandExtension : ICommandsExtension
    {
        private readonly Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();
        private readonly FUIS.Action _ActionManage = new FUIS.Action();
        private IViewSite _ViewSite;
        private IJalmeZoSession _JalmeZoSession;

        public ManagerDocumentsProjectsCommandExtension()
        {
            _ActionManage.Name = Resource._ActionManagerDocumentsProjects_Text;
            _ActionManage.Text = Resource._ActionManagerDocumentsProjects_Text;
            _ActionManage.Perform += _ActionManage_Perform;
        }

        private void _ActionManage_Perform(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            using (var wizard = new ManagerDocumentsProjects(_JalmeZoSession, _ViewSite))
            {
                wizard.StartPosition = FormStartPosition.CenterParent;
                var f = _ViewSite.ContextForm as IWindowForm;
                wizard.ShowDialog(f == null ? null : f.Form);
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
            menuItem.DropDownItems.Add(_ActionManage.CreateToolStripMenuItem());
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
                _ActionManage.Enabled = false;
                return;
            }
            _ActionManage.Enabled = true;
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
