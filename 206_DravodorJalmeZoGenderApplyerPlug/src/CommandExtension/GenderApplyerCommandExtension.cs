using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.GenderApplyer.Plugin.CommandExtension
{
    /// <summary>
    /// Adds the gender applyer to the Tools menu of the object browser and opens its wizard with the
    /// session of the selected object.
    /// </summary>
    public class GenderApplyerCommandExtension : ICommandsExtension
    {
        private readonly Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();
        private readonly FUIS.Action _ActionApply = new FUIS.Action();
        private IViewSite _ViewSite;
        private IJalmeZoSession _JalmeZoSession;

        public GenderApplyerCommandExtension()
        {
            _ActionApply.Name = Resource.Name;
            _ActionApply.Text = Resource.Name;
            _ActionApply.Image = Resource.exchange;
            _ActionApply.Perform += _ActionApply_Perform;
        }

        private void _ActionApply_Perform(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            using (var wizard = new GenderApplyerWizard(_JalmeZoSession))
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
            menuItem.DropDownItems.Add(_ActionApply.CreateToolStripMenuItem());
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
                _ActionApply.Enabled = false;
                return;
            }
            _ActionApply.Enabled = true;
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
