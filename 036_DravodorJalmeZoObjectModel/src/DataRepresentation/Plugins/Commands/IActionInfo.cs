/*
 * A plain description of an action: text, name, image, merge indexes, display style, a menu path
 * held as a string, nested sub-actions, a can-hide flag and a shortcut.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
  public interface IActionInfo
  {
    string Text { get; set; }
    string Name { get; set; }
    string Description { get; set; }
    System.Drawing.Image Image { get; set; }
    int MergeIndex { get; set; }
    ToolStripItemDisplayStyle DisplayStyle { get; set; }
    bool VisibleInToolbar { get; set; }

    string ActionMenuPath { get; set;}
    IActionInfo[] SubActions { get; set;}
    bool CanHideCommand { get; set; }
    Shortcut ActionShortcut { get; set; }
    int MenuMergeIndex { get; set; }
  }
}
