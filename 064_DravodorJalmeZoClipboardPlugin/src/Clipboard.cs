using System;
using System.Windows.Forms;

using DS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.Clipboard.Plugin
{
  /// <summary>
  /// Copy is the first member and so the default value of an EditAction.
  /// </summary>
  public enum EditAction { Copy, Cut };

  /// <summary>
  /// Interface for a Clipboard
  /// </summary>
  public interface IClipboard
  {
    /// <summary>
    /// Returns the last operation performed with the clipboard.
    /// </summary>
    EditAction LastEditAction { get; }

    /// <summary>
    /// Returns the Object Identificators of the clipboard.
    /// </summary>
    bool GetClipboardOIDs(out OID[] objectIds);
  }

  /// <summary>
  /// Interface used by Clipboard extensions.
  /// </summary>
  public interface IClipboardExtension
  {
    /// <summary>
    /// Called initially upon first instantiation.
    /// </summary>
    void Initialize(IClipboard clipboard);

    /// <summary>
    /// Returns whether this extension contributes items to the menu, with the items passed back
    /// through contextMenuItems.
    /// </summary>
    bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems, bool canIReadCurrentObject, bool canIModifyCurrentObject, IAttributeDescriptionHolder containerAttribute);
  }

  /// <summary>
  /// Extensions that also need to know when a copy or cut starts implement this interface.
  /// </summary>
  public interface IClipboardExtension2 : IClipboardExtension
  {
    /// <summary>
    /// Method to be called when user sets selection context to copy.
    /// </summary>
    void NotifyCopy(ISelectionContext selectionContext);

    /// <summary>
    /// Method to be called when user sets selection context to cut.
    /// </summary>
    void NotifyCut(ISelectionContext selectionContext);
  }
}
