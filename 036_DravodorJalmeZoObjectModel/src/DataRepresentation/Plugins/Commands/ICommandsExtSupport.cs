/*
 * Holds command extensions, appended or removed one at a time, and installs their commands on a
 * context menu strip or removes them from it.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
  public delegate void CommandsExtSupportCancelEventHandler(object sender, CommandsExtSupportCancelEventArgs e);

  public interface ICommandsExtSupport
  {
    void Append(ICommandsExtension commandsExtension);
    void Remove(ICommandsExtension commandsExtension);
    void InstallCommandsToContextMenu(ContextMenuStrip contextMenuStrip);
    void UnInstallCommandsFromContextMenu(ContextMenuStrip contextMenuStrip);
  }

  public interface ICommandsExtSupport2 : ICommandsExtSupport
  {
    /// <summary>
    /// Handlers receive CommandsExtSupportCancelEventArgs.
    /// </summary>
    event CommandsExtSupportCancelEventHandler OnInstallCommands;
  }
}
