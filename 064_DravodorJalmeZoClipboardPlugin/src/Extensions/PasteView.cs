/*
 * Offers a context-menu paste that, after a copy, overwrites view-related properties of a selected
 * folder with those of the first copied folder. Initialize wires the action and builds one reused
 * menu item. GetContextMenuCommands records the selection and container attribute in fields and
 * decides whether the item appears and is enabled. On click, the handler asks for confirmation,
 * opens the clipboard folder and copies four named properties through _CopyProperty, then saves
 * the target once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DS;
using OID = DS.OID;

using Dravodor.FUIS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.Clipboard.Plugin.Extensions
{
  /// <summary>
  /// PasteView presents a menu item, which copies the view settings of a
  /// previously copied folder onto the selected folder.
  /// </summary>
  class PasteView : IClipboardExtension
  {
    private IClipboard _Clipboard;
    private JalmeZo.ObjectModel.DataRepresentation.ISelectionContext _CurrentSelectionContext;
    private JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder _ContainerAttribute;
    private ToolStripMenuItem _ItemPaste;
    private FUIS.Action _ActionPaste = new FUIS.Action();


    #region IClipboardExtension Members

    /// <summary>
    /// Method for initializing the extension with a reference to the clipboard.
    /// </summary>
    public void Initialize(IClipboard clipboard)
    {
      _Clipboard = clipboard;

      _ActionPaste.Name = ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionEditPaste;
      _ActionPaste.Image = (Image)Resources.paste;
      _ActionPaste.Text = Resources.PasteViewText;
      _ActionPaste.Description = Resources.PasteViewText;
      _ActionPaste.Perform += _ActionPaste_Perform;

      _ItemPaste = _ActionPaste.CreateToolStripMenuItem();
    }

    /// <summary>
    /// Handles the creation of the paste-menu.
    /// </summary>
    public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems, bool canIReadCurrentObject, bool canIModifyCurrentObject, IAttributeDescriptionHolder containerAttribute)
    {
      contextMenuItems = null;

      _CurrentSelectionContext = selectionContext;
      _ContainerAttribute = containerAttribute;

      // The view paste is offered only after a copy, never after a cut.
      if (_Clipboard.LastEditAction != EditAction.Copy)
        return false;

      if (_CurrentSelectionContext == null || _CurrentSelectionContext.Count == 0) return false;

      ISelectedItem selectedItem = _CurrentSelectionContext[0];

      if (selectedItem == null || selectedItem.Object == null || selectedItem.Object.Category == null)
        return false;

      OID[] oids;
      if (_Clipboard.GetClipboardOIDs(out oids)) return false;
      // The selected object, and below it the first clipboard object, must each be a folder or of
      // a category inheriting from the folder category.
      if (!selectedItem.Object.Category.IsOrInheritedFrom(Folder.Category.OID)) return false;

      contextMenuItems = new ToolStripItem[] { _ItemPaste };

      OID oid = oids[0];
      using (var o = selectedItem.Object.Session.OpenObject(oid))
      {
        if (o.Category == null || !o.Category.IsOrInheritedFrom(Folder.Category.OID))
          return false;
      }

      // Enabled only with modify rights and when the selected item carries no container attribute
      // of its own.
      _ActionPaste.Enabled = (canIModifyCurrentObject && selectedItem.ContainerAttribute == null);

      return true;
    }

    void _ActionPaste_Perform(object sender, EventArgs e)
    {
      // Nothing is changed unless the user confirms the overwrite.
      if (MessageBox.Show(Resources.Overwrite, Resources.Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
        == DialogResult.Yes)
      {
        try
        {
          using (new SystemWaitCursor())
          {
            OID[] oids;
            _Clipboard.GetClipboardOIDs(out oids);
            using (IObjectHolder src = _CurrentSelectionContext[0].Object.Session.OpenObject(oids[0]))
            {
              // The four properties are copied one after another; an exception in any of them
              // skips the SaveChanges call below.
              _CopyProperty(src, _CurrentSelectionContext[0].Object, "Views");
              _CopyProperty(src, _CurrentSelectionContext[0].Object, "Source document types message classes");
              _CopyProperty(src, _CurrentSelectionContext[0].Object, "PR_FOLDER_XVIEWINFO_E");
              _CopyProperty(src, _CurrentSelectionContext[0].Object, "Source document types names");
              _CurrentSelectionContext[0].Object.SaveChanges();
            }
          }
        }
        catch (Exception ex)
        {
          Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resources.Caption);
        }
      }
    }

    private void _CopyProperty(IObjectHolder src, IObjectHolder dst, string propName)
    {
      IObjectPropertyHolder srcProp = src[propName];
      IObjectPropertyHolder dstProp = dst[propName];

      // A property missing on either side, or not existing on the source, leaves the target
      // untouched; property types other than the three handled cases are ignored.
      if (srcProp != null && dstProp != null && srcProp.Exists)
      {
        switch (srcProp.Attribute.Tag.Type)
        {
          // Multi-valued 8-bit string properties are assigned as a whole array.
          case PropertyTag.PT_MV_STRING8:
            dstProp.StringValues = srcProp.StringValues;
            break;
          case PropertyTag.PT_BINARY:
            // When the source reports this error value, the binary is copied through streams, with
            // the destination stream opened in create mode; otherwise BinaryValue is assigned
            // directly.
            if (srcProp.ErrorValue == unchecked((int)0x80040305))
            {
              using (var srcStm = srcProp.OpenStream(BinaryStreamAccessMode.Read, true))
              using (var dstStm = dstProp.OpenStream(BinaryStreamAccessMode.CreateAndReadWrite, false))
                StreamCopy.Perform(srcStm, dstStm, 131072);
            }
            else
              dstProp.BinaryValue = srcProp.BinaryValue;
            break;
          case 7936:
            // For a property holding child objects, the source children are queried with an
            // emptied fetched-attribute list. The destination property is deleted before the
            // children are copied onto the target under its attribute, so the copies take the
            // place of its earlier content.
            using (IObjectContainer src1 = srcProp.OpenChildrenObjectsContainer())
            {
              src1.FetchedAttributes.Clear();
              src.Session.ObjectDataManager.DeleteProperties(new OID[] { dst.Id }, new TPropertyTag[][] { new TPropertyTag[] { dstProp.Attribute.Tag } });
              src.Session.CopyObjects(dst, dstProp.Attribute, src1.QueryObjects(0, false));
            }
            break;
        }
      }
    }

    #endregion
  }
}
