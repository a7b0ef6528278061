/*
 * Adds one search command to the object browser's toolbar and menu, and opens a search dialog when
 * that command runs. InstallCommands runs once per context and stores the view site, action
 * manager and session. It then calls _InstallCommand, which looks up the action by name, reuses or
 * creates the toolbar button and menu item, and keeps them in fields. UpdateCommands reads the
 * first selected object and, from its category and IsNew flag, decides whether those items are
 * visible and enabled. ActionPerform sends the action name to a method that shows
 * SearchDocumentForm modally with the stored session and view site.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;



using Action = Dravodor.FUIS.Action;


namespace Dravodor.JalmeZo.EDI.Plugin
{
  public class SearchDocumentCommandExtension : ICommandsExtension2
  {

    /// <summary>
    /// Used as the item name looked up on the toolbar and menu and as the key checked in
    /// ActionPerform.
    /// </summary>
    public const string ActionSearchName = "ActionSearch";

    /// <summary>
    /// Taken from the first selected object's Session; stays null until a selection with an object
    /// arrives, and is passed to the search form as it stands.
    /// </summary>
    private IJalmeZoSession _JalmeZoSession;
    private IViewSite _ViewSite;

    private ToolStripButton _SearchButton;
    private ToolStripMenuItem _SearchMenuItem;

    private IActionManager _ActionManager;
    /// <summary>
    /// Used as a set: only the keys matter and every stored value is null.
    /// </summary>
    private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();

    public SearchDocumentCommandExtension()
    {
    }

    // Install a single button and menu item for a command given by its //
    // unique name.  Any command can have one and only one button and   //
    // one and only one menu item for each installation context.        //
    private bool _InstallCommand(IToolStripProvider toolStripProvider, string actionName, out ToolStripButton toolStripButton, out ToolStripMenuItem toolStripMenuItem)
    {
      // Set first so that every early return hands back nulls, which InstallCommands then ignores
      // and so keeps its earlier fields.
      toolStripButton = null;
      toolStripMenuItem = null;


      // With no action manager, or no action of that name, nothing is installed and the method
      // still returns true.
      Action action = _FindFUISActionByName(actionName);
      if (action == null)
        return true;

      ToolStrip toolStrip = toolStripProvider.MainToolStrip;

      // avoid adding more than one button to the same toolstrip
      if (toolStrip.Items.ContainsKey(actionName))
      {
        // Reuses the button already on the toolbar so that repeated installs add no duplicate; the
        // cast expects the item with that name to be a ToolStripButton.
        toolStripButton = (ToolStripButton)toolStrip.Items[actionName];
      }
      else if (action.VisibleInToolbar)
      {
        toolStripButton = action.CreateToolStripButton();

        // insert newly created button to the tool strip
        if (action.MergeIndex == -1 || action.MergeIndex > toolStrip.Items.Count)
          toolStrip.Items.Add(toolStripButton);
        else
          toolStrip.Items.Insert(action.MergeIndex, toolStripButton);
      }



      // install the standard menu item to the menu
      if (action.MenuPath == null)
        return true;

      MenuStrip menuStrip = toolStripProvider.MainMenu;
      if (menuStrip != null)
      {
        // Find returns an empty array when no item has that name; a missing menu gives null here.
        ToolStripItem[] found = menuStrip.Items.Find(action.MenuPath.Name, true);
        // Searches all nested items and uses only the first match.
        ToolStripMenuItem mainMenu = found.Length > 0 ? (ToolStripMenuItem)found[0] : null;

        if (mainMenu == null)
          return true;

        // Same reuse rule as the toolbar: an existing menu item with that name is returned rather
        // than created again.
        if (!mainMenu.DropDownItems.ContainsKey(actionName))
        {
          toolStripMenuItem = action.CreateToolStripMenuItem();

          if (action.MenuMergeIndex == -1 || action.MenuMergeIndex > mainMenu.DropDownItems.Count)
            mainMenu.DropDownItems.Add(toolStripMenuItem);
          else
            mainMenu.DropDownItems.Insert(action.MenuMergeIndex, toolStripMenuItem);
        }
        else
          toolStripMenuItem = (ToolStripMenuItem)mainMenu.DropDownItems[actionName];
      }

      return true;
    }


    // install commands per context //////////////////////////////////

    public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
    {
      // Other contexts get no command and report false.
      if (viewContext != ViewContext.ObjectBrowser)
        return false;

      if (_InstalledContexts.ContainsKey(viewContext))
        return true;
      // Marked before anything is installed, so a second call for the object browser returns true
      // at once.
      _InstalledContexts[viewContext] = null;



      _ViewSite = viewSite;

      _ActionManager = toolStripProvider.ActionManager;

      // UpdateCommands overwrites this session on every selection that has an object.
      if (selectionContext.Count > 0 && selectionContext[0].Object != null)
        _JalmeZoSession = selectionContext[0].Object.Session;

      ToolStripButton toolStripButton;
      ToolStripMenuItem toolStripMenuItem;




      _InstallCommand(toolStripProvider, ActionSearchName, out toolStripButton, out toolStripMenuItem);
      // Only non-null results replace the stored items, so a failed lookup keeps the earlier ones.
      if (toolStripButton != null)
        _SearchButton = toolStripButton;
      if (toolStripMenuItem != null)
        _SearchMenuItem = toolStripMenuItem;

      return true;
    }

    private Action _FindFUISActionByName(string name)
    {
      if (_ActionManager == null)
        return null;

      return _ActionManager.FindFUISAction(name);
    }



    public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
    {
      // No context menu entries for any selection.
      contextMenuItems = null;
      return false;
    }

    public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
    {
      // An empty or objectless selection leaves the items' visibility and enabled state unchanged.
      if (selectionContext == null || selectionContext.Count == 0 ||
          selectionContext[0] == null || selectionContext[0].Object == null)
        return;


      _JalmeZoSession = selectionContext[0].Object.Session;


      bool showButton = false;
      bool enableButton = false;

      IObjectHolder objectHolder = selectionContext[0].Object;
      ICategoryDescriptionHolder category = objectHolder.Category;
      if (category != null)
      {
        // Example: an object in a category derived from the one with this OID is shown, but it
        // stays disabled while IsNew is true; any other category hides both items.
        if (category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.EDI.Schema.Library.Category.OID))
        {
          showButton = true;
          enableButton = !objectHolder.IsNew;
        }
      }

      // Each item can be null when install found no action or no menu, so each is checked on its
      // own.
      if (_SearchButton != null)
      {
        _SearchButton.Visible = showButton;
        _SearchButton.Enabled = enableButton;
      }

      if (_SearchMenuItem != null)
      {
        _SearchMenuItem.Visible = showButton;
        _SearchMenuItem.Enabled = enableButton;
      }
    }

    public void Shutdown()
    {
      // After shutdown the dictionary is empty, so a later InstallCommands call installs again;
      // the button and menu item are hidden here.
      _InstalledContexts.Clear();
      if (_SearchButton != null)
      {
        _SearchButton.Visible = false;
        _SearchButton = null;
      }
      if (_SearchMenuItem != null)
      {
        _SearchMenuItem.Visible = false;
        _SearchMenuItem = null;
      }

    }

    public void Dispose()
    {
    }

    #region Custom interface implementation for top-level menu (extension group JalmeZo.EDI.Library)

    /// <summary>
    /// Modal; the using block disposes the form after ShowDialog returns.
    /// </summary>
    private void _ActionSearch_Perform()
    {
      using (SearchDocumentForm form = new SearchDocumentForm(_JalmeZoSession, _ViewSite))
      {
        FontApplier.ApplyFont(form);

        form.ShowDialog();
      }

    }

    #endregion

    #region ICommandsExtension2 Members

    public void ActionPerform(string actionUniqueName)
    {
      // Any other action name is ignored.
      if (actionUniqueName == ActionSearchName)
      {
        _ActionSearch_Perform();
        return;
      }
    }

    #endregion

  }

}
