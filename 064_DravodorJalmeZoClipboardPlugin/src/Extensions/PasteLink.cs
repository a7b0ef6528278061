using System;
using System.Drawing;
using System.Windows.Forms;

using DS;

using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.Clipboard.Plugin.Extensions
{
  /// <summary>
  /// PasteLink presents a menu item, which enables the paste of a
  /// copy of previously cut (not copied) object.
  /// </summary>
  class PasteLink : IClipboardExtension2
  {
    private IClipboard _Clipboard;
    private JalmeZo.ObjectModel.DataRepresentation.ISelectionContext _CurrentSelectionContext;
    private JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder _ContainerAttribute;
    /// <summary>
    /// Parent container tag and parent id are captured in NotifyCut and stay until the next cut, so
    /// a later Cut paste moves the items out of this recorded container.
    /// </summary>
    private TPropertyTag _ParentContainerTag;
    private FUIS.Action _ActionPaste = new FUIS.Action();
    /// <summary>
    /// Starts as the unspecified object until a cut with a non-empty selection has been seen.
    /// </summary>
    private OID _ParentOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;

    #region IClipboardExtension Members

    /// <summary>
    /// Method for initializing the extension with a reference to the clipboard.
    /// </summary>
    public void Initialize(IClipboard clipboard)
    {
      _Clipboard = clipboard;

      _ActionPaste.Name = ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionEditPaste;
      _ActionPaste.Image = (Image)Resources.paste;
      _ActionPaste.Text = Resources.PasteLinkText;
      _ActionPaste.Description = Resources.PasteLinkText;
      _ActionPaste.Perform += _ActionPaste_Perform;
    }

    #endregion

    #region IClipboardExtension2 Members

    /// <summary>
    /// Method called, if the user selects a Copy operation.
    /// </summary>
    public void NotifyCopy(ISelectionContext selectionContext)
    {
      // At this point it is irrelevant what we do with respect to paste Link.
      // The available/enabled state of it will be handled later when the GetContextMenuCommands
      // method is called.
    }

    /// <summary>
    /// Method called, if the user selects a Cut operation.
    /// </summary>
    public void NotifyCut(ISelectionContext selectionContext)
    {
      // Keep the information required for the resume of the work, if paste was selected afterwards.
      if (selectionContext == null || selectionContext.Count == 0 || selectionContext[0] == null)
        return;

      // Only the first selected item's parent is recorded, so a cut spanning items from different
      // containers moves them all as if they came from this one.
      _ParentContainerTag = selectionContext[0].Object.ParentContainerAttribute.Tag;
      _ParentOID = selectionContext[0].Object.Parent.Id;
    }

    #endregion

    /// <summary>
    /// Uses the selection and container attribute stored by the last GetContextMenuCommands call,
    /// so it acts on the item the menu was built for.
    /// </summary>
    void _ActionPaste_Perform(object sender, EventArgs e)
    {
      using (new SystemWaitCursor())
      {
        try
        {
          OID[] oids;
          // The return value is ignored here, although GetContextMenuCommands disables the action
          // whenever this call returns true.
          _Clipboard.GetClipboardOIDs(out oids);
          switch (_Clipboard.LastEditAction)
          {
            // A Copy adds the same object ids as further children of the target, so no new objects
            // are created.
            case EditAction.Copy:  // Add the preserved copy of the object to the container of the selected object.
              _CurrentSelectionContext[0].Object.Session.ObjectDataManager.AddChildren(
                _CurrentSelectionContext[0].Object.Id,
                _ContainerAttribute.Tag,
                oids);
              break;
            case EditAction.Cut:  // Move children - good old paste.
              // The source and target arrays are parallel: one source container and tag, one
              // target container and tag, and one set of ids moved between them.
              _CurrentSelectionContext[0].Object.Session.ObjectDataManager.MoveChildren(
                new OID[] { _ParentOID },
                new TPropertyTag[] { _ParentContainerTag },
                new OID[] { _CurrentSelectionContext[0].Object.Id },
                new TPropertyTag[] { _ContainerAttribute.Tag },
                new OID[][] { oids });
              // Clear the clipboard for this paste.
              System.Windows.Forms.Clipboard.Clear();
              break;
          }
        }
        catch (Exception ex)
        {
          // Any failure from the server call is shown in a dialog rather than thrown to the menu
          // host.
          Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ExceptionHelper.GetExceptionMessage(ex, null), ex.ToString(), Resources.Caption);
        }
      }
    }

    #region IClipboardExtension Members

    /// <summary>
    /// The GetContextMenuCommands method created the menu-item that represents this
    /// paste link, which can be used to paste a link to the object, previously cut.
    /// </summary>
    public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems, bool canIReadCurrentObject, bool canIModifyCurrentObject, IAttributeDescriptionHolder containerAttribute)
    {
      // A new menu item is created on every call, but all of them share one action, so its Enabled
      // state applies to each.
      ToolStripMenuItem itemPaste = _ActionPaste.CreateToolStripMenuItem();
      contextMenuItems = new ToolStripItem[] { itemPaste };

      _CurrentSelectionContext = selectionContext;
      _ContainerAttribute = containerAttribute;

      // An empty or null selection yields the unspecified object.
      OID currentOID = (_CurrentSelectionContext != null && _CurrentSelectionContext.Count > 0 && _CurrentSelectionContext[0] != null)
        ? _CurrentSelectionContext[0].Object.Id
        : Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
      OID[] clipboardOids = null;
      bool tmp = _Clipboard.GetClipboardOIDs(out clipboardOids);
      // A true result from GetClipboardOIDs is treated as "no usable ids", so the action is
      // enabled only when it returns false and exactly one item is selected.
      _ActionPaste.Enabled = (!tmp
        && _CurrentSelectionContext != null
        && _CurrentSelectionContext.Count == 1
        && _CurrentSelectionContext[0] != null
        && _ContainerAttribute != null
        && canIModifyCurrentObject
        && canIReadCurrentObject
        && PasteCopy.ValidatePaste(_CurrentSelectionContext[0].Object, containerAttribute, false));

      // Always returns true, so the item is always shown and only its enabled state changes.
      return true;
    }

    #endregion
  }
}
