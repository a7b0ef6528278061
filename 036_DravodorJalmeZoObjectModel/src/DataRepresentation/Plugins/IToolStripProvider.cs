/*
 * Supplies the main menu, main tool strip, status strip, their container and the action manager;
 * ICommandsExtension.InstallCommands receives it to place commands.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins
{
  public interface IToolStripProvider
  {
    MenuStrip MainMenu { get;}
    ToolStrip MainToolStrip { get;}
    StatusStrip MainStatusStrip { get; }
    ToolStripContainer ToolStripContainer { get; }
    IActionManager ActionManager { get; }
  }

  /// <summary>
  /// Adds settable status text and the text and URL of a help link.
  /// </summary>
  public interface IToolStripProvider2 : IToolStripProvider
  {
    string StatusText { get;set;}
    string HelpLinkText { get; set;}
    string HelpLinkURL { get; set; }
  }
}
