/*
 * A disposable plugin that installs commands into tool strips for a view context, supplies context
 * menu items, updates its commands against the current selection and shuts down.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
  public interface ICommandsExtension : IDisposable
  {
    bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider);
    /// <summary>
    /// Returns a bool and passes the menu items back through the out array.
    /// </summary>
    bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems);
    void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext);
    void Shutdown();
  }

  public interface ICommandsExtension2 : ICommandsExtension
  {
    void ActionPerform(string actionUniqueName);
  }
}
