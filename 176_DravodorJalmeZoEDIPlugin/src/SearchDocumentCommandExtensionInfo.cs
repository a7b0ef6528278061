/*
 * Describes the search command extension to the host. It supplies a factory for
 * SearchDocumentCommandExtension, an icon, names, the single category it applies to, and the one
 * action the extension installs. The action's unique name is the extension's own constant, so the
 * lookup in _InstallCommand and the check in ActionPerform match this action.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.EDI.Plugin
{
  public class SearchDocumentCommandExtensionInfo : ICommandsExtensionInfo
  {

    #region IExtensionInfo Members

    public ICommandsExtension Create()
    {
      return new SearchDocumentCommandExtension();
    }


    public Image Icon
    {
      get { return global::Dravodor.JalmeZo.EDI.Plugin.Resource.find_img; }
    }


    public string UniqueName
    {
      // Fixed identifier of the extension, separate from the action's unique name.
      get { return "SearchDocumentCommandExtension"; }
    }

    public string Name
    {
      get { return Resource.ActionSearchName; }
    }

    public string Description
    {
      get { return ""; }
    }

    #endregion


    #region ICommandsExtensionInfo Members

    public string[] CategoryNames
    {
      // Builds a new one-element array on every read.
      get { return new string[] { "JalmeZo.EDI.Library" }; }
    }

    public string[] GetCategoryAttributeNames(string categoryName)
    {
      // Returns null for every category name.
      return null;
    }

    public IActionInfo[] ActionInfos
    {
      get
      {
        List<IActionInfo> actionInfos = new List<IActionInfo>();

        // The first argument is the extension's constant, and the menu argument is the standard
        // File menu name, under which _InstallCommand places the menu item.
        ActionInfo findActionInfo = new ActionInfo(
            SearchDocumentCommandExtension.ActionSearchName,
            Resource.ActionSearchName,
            Resource.ActionSearchName,
            Resource.find_img,
            -1,
            ToolStripItemDisplayStyle.ImageAndText,
            true,
            StandardMenuNames.MenuItemFile,
            null,
            false,
            Shortcut.None,
            -1);
        actionInfos.Add(findActionInfo);

        // Builds a new one-element array on every read.
        return actionInfos.ToArray();
      }
    }

    #endregion



  }
}
