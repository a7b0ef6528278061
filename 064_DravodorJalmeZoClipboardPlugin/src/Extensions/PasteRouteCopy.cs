/*
 * Offers a context-menu paste that, after a copy, turns the first clipboard object into a route
 * template under the selected object. Initialize must run first: it wires the action and builds
 * the single menu item that every later menu reuses. GetContextMenuCommands stores the selection
 * and container attribute in fields. The click handler reads them back, so it acts on whatever
 * selection the latest menu was built for.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DS;

using Dravodor.FUIS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.Clipboard.Plugin.Extensions
{
  /// <summary>
  /// PasteRouteCopy presents a menu item, which creates a route template
  /// from a previously copied route.
  /// </summary>
  class PasteRouteCopy : IClipboardExtension
  {
    private IClipboard _Clipboard;
    /// <summary>
    /// Set on every GetContextMenuCommands call, including calls that return false; the paste
    /// handler reads element 0 and the container tag from here.
    /// </summary>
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
      _ActionPaste.Text = Resources.PasteRouteCopyText;
      _ActionPaste.Description = Resources.PasteRouteCopyText;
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

      // Only a copy qualifies; after a cut no item is offered.
      if (_Clipboard.LastEditAction != EditAction.Copy)
        return false;

      if (_CurrentSelectionContext == null)
        return false;
      if (_CurrentSelectionContext.Count == 0)
        return false;
      if (_CurrentSelectionContext[0] == null)
        return false;
      if (_CurrentSelectionContext[0].Object == null)
        return false;

      OID[] oids;
      // A true result from GetClipboardOIDs is treated as nothing to paste; only the false case
      // goes on to use the array.
      if (_Clipboard.GetClipboardOIDs(out oids)) return false;

      OID oid = oids[0];
      // The first clipboard object is opened only to test its category, which must be the route
      // category or inherit from it; the holder is disposed right after.
      using (var o = _CurrentSelectionContext[0].Object.Session.OpenObject(oid))
      {
        if (o.Category == null || !o.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Category.OID))
          return false;
      }

      contextMenuItems = new ToolStripItem[] { _ItemPaste };

      bool tmp = _Clipboard.GetClipboardOIDs(out oids);
      // The item is shown but stays disabled unless a container attribute exists and both read and
      // modify rights are granted.
      _ActionPaste.Enabled = (!tmp
        && containerAttribute != null
        && canIModifyCurrentObject
        && canIReadCurrentObject);

      return true;
    }

    void _ActionPaste_Perform(object sender, EventArgs e)
    {
      using (new SystemWaitCursor())
      {
        if (_Clipboard.LastEditAction == EditAction.Copy)
        {
          try
          {
            OID[] oids;
            // The clipboard is read again at click time rather than reusing the result from menu
            // building.
            if (_Clipboard.GetClipboardOIDs(out oids)) return;
            // The route manager comes from the business-logic module and is disposed after use;
            // the template goes into the selected object's container tag, built from the first
            // clipboard object.
            using (var routeManager = (IRouteManager)_CurrentSelectionContext[0].Object.Session.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName))
            {
              var rm3 = routeManager as IRouteManager3;
              rm3.CreateTemplateFromExistingRoute(_CurrentSelectionContext[0].Object.Id, _ContainerAttribute.Tag, oids[0]);
            }
          }
          catch (Exception ex)
          {
            // Any failure is shown in an error form instead of escaping the click handler.
            Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, "JalmeZo");
          }
        }
      }
    }

    #endregion
  }
}
