/*
 * Defines actions that can be rendered as tool strip buttons, menu items or separators, with text,
 * image, shortcut, visibility and merge order. IAction2 adds child actions and a split button,
 * IMenuAction adds a menu path and a menu merge index, and IActionManager finds both IAction and
 * FUIS actions by name.
 */
using System;
using System.Windows.Forms;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
  /// <summary>
  /// The view in which a command runs: no context, the object browser, an inplace form or a window
  /// form.
  /// </summary>
  public enum ViewContext
  {
    NoContext,
    ObjectBrowser,
    InplaceForm,
    WindowForm
  }

  //Main Interface for Action
  public interface IAction : IDisposable
  {
    string Text { get; set; }
    string Name { get; set; }
    string Description { get; set; }
    System.Drawing.Image Image { get; set; }
    System.Drawing.Color ImageTransparentColor { get; set; }
    Shortcut Shortcut { get; set; }
    bool Visible { get; set; }
    bool Enabled { get; set; }
    bool IsSeparator { get; set; }
    int MergeIndex { get; set; }
    ToolStripItemDisplayStyle DisplayStyle { get; set; }

    ToolStripButton CreateToolStripButton();
    ToolStripMenuItem CreateToolStripMenuItem();
    ToolStripSeparator CreateToolStripSeparator();

    bool VisibleInToolbar { get; set;}
  }

  public interface IAction2 : IAction
  {
    IAction[] ChildActions { get; }
    ToolStripSplitButton CreateToolStripSplitButton();
  }

  public interface IMenuAction : IAction2
  {
    ActionMenuPath MenuPath { get; }
    int MenuMergeIndex { get; }
  }

  public interface IActionManager
  {
    IAction[] Actions { get; }
    IAction FindAction(string name);

    Dravodor.FUIS.Action[] FUISActions { get; }
    Dravodor.FUIS.Action FindFUISAction(string name);
  }

  public interface IActionManagerHost
  {
    IActionManager ActionManager { get;}
  }
}
