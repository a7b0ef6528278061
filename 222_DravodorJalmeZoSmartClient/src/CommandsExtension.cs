/*
 * Adds object-browser commands for reconnecting a server session, registering a new server and
 * removing a registered one. The constructor builds three actions and creates from them separate
 * item arrays for the File menu, the main tool strip and the context menu, so each action drives
 * several controls. InstallCommands places the menu and toolbar items once. GetContextMenuCommands
 * offers the context items only while a root server node is selected, and UpdateCommands enables
 * reconnect and remove under the same condition. Each handler works on the browser form's object
 * tree, adding or removing root nodes keyed by their session.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI;
using FUIS = Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;

namespace Dravodor.JalmeZo.SmartClient {
  internal class CommandsExtension : ICommandsExtension {
    private BrowserForm _BrowserForm;
    private FUIS.Action _RemoveServerRegistrationAction = new FUIS.Action();
    private FUIS.Action _AppendServerRegistrationAction = new FUIS.Action();
    private FUIS.Action _SessionReconnectAction = new FUIS.Action();
    /// <summary>
    /// Each surface gets its own item instances from the same actions, because a WinForms
    /// ToolStripItem belongs to only one strip at a time.
    /// </summary>
    private ToolStripMenuItem[] _MainMenuItems;
    private ToolStripButton[] _MainToolBarItems;

    private ToolStripMenuItem[] _ContextMenuItems;
    /// <summary>
    /// Guards InstallCommands so the items are added to the menu and toolbar only on the first
    /// object-browser call.
    /// </summary>
    private bool _CommandsInstalled;

    public CommandsExtension(BrowserForm browserForm) {
      _BrowserForm = browserForm;
      _SessionReconnectAction.Image = Properties.Resources.ReConnect;
      _SessionReconnectAction.ImageTransparentColor = Color.Magenta;
      _SessionReconnectAction.Name = "_SessionReconnectAction";
      _SessionReconnectAction.Text = Resource.Reconnect;
      _SessionReconnectAction.Description =
        _SessionReconnectAction.Text;
      _SessionReconnectAction.Perform +=
        _SessionReconnectAction_Perform;
      _AppendServerRegistrationAction.Image =
        Properties.Resources.RegisterServer;
      _AppendServerRegistrationAction.ImageTransparentColor = Color.Magenta;
      _AppendServerRegistrationAction.Name =
        "_AppendServerRegistrationToolStripButton";
      _AppendServerRegistrationAction.Text =
        Resource.AppEndServerRegistration;
      _AppendServerRegistrationAction.Description =
        _AppendServerRegistrationAction.Text;
      _AppendServerRegistrationAction.Perform +=
        _AppendServerRegistrationToolStripButton_Click;
      _RemoveServerRegistrationAction.Image =
        Properties.Resources.UnRegisterServer;
      _RemoveServerRegistrationAction.ImageTransparentColor = Color.Magenta;
      _RemoveServerRegistrationAction.Name = "_RemoveServerRegistrationToolStripButton";
      _RemoveServerRegistrationAction.Text =
        Resource.RemoveServerRegistration;
      _RemoveServerRegistrationAction.Description =
        _RemoveServerRegistrationAction.Text;
      _RemoveServerRegistrationAction.Perform +=
        _RemoveServerRegistrationToolStripButton_Click;
      // The toolbar array lists reconnect, remove, append; InstallCommands inserts each at index
      // 0, which reverses this order on screen.
      _MainToolBarItems = new ToolStripButton[] {
        _SessionReconnectAction.CreateToolStripButton(),
        _RemoveServerRegistrationAction.CreateToolStripButton(),
        _AppendServerRegistrationAction.CreateToolStripButton()
      };
      _MainMenuItems = new ToolStripMenuItem[] {
        _AppendServerRegistrationAction.CreateToolStripMenuItem(),
        _RemoveServerRegistrationAction.CreateToolStripMenuItem(),
        _SessionReconnectAction.CreateToolStripMenuItem()
      };
      _ContextMenuItems = new ToolStripMenuItem[] {
        _RemoveServerRegistrationAction.CreateToolStripMenuItem(),
        _SessionReconnectAction.CreateToolStripMenuItem()
      };
      // Menu and context entries show icon and caption, while toolbar buttons show only the icon.
      for (int i = 0; i < _MainMenuItems.Length; i++) {
        _MainMenuItems[i].DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
      }
      for (int i = 0; i < _MainToolBarItems.Length; i++) {
        _MainToolBarItems[i].DisplayStyle = ToolStripItemDisplayStyle.Image;
      }
      for (int i = 0; i < _ContextMenuItems.Length; i++) {
        _ContextMenuItems[i].DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
      }
    }

    /// <summary>
    /// Replaces the selected root node with a fresh session built from the old one's unique name,
    /// connection string and profile resolver. The new session is built before the old node is
    /// removed and disposed, because its values are read from the old session.
    /// </summary>
    private void _SessionReconnectAction_Perform(object sender, EventArgs e) {
      IRootObjectTreeNode node = _BrowserForm.ObjectsTree.SelectedNode as IRootObjectTreeNode;
      if (node == null) return;
      string oldConnectionString = node.JalmeZoSession.ConnectionString;
      string uniqueName = node.JalmeZoSession.UniqueName;
      IJalmeZoSession session = new JalmeZoSession(uniqueName, oldConnectionString);
      session.ProfileResolver = node.JalmeZoSession.ProfileResolver;
      // Passing false skips the confirmation prompt, so the node is removed without asking.
      _RemoveRegisteredServer(node, false);
      // Errors while disposing the old session are swallowed so that the new root is still
      // appended.
      try {
        node.JalmeZoSession.Dispose();
      }
      catch { }
      _BrowserForm.ObjectsTree.AppendRoot(session, null);
    }

    /// <summary>
    /// The session is disposed only if the node was actually removed; answering No leaves both the
    /// node and its session untouched.
    /// </summary>
    private void _RemoveServerRegistrationToolStripButton_Click(object sender, EventArgs e) {
      IRootObjectTreeNode selectedNode = _BrowserForm.ObjectsTree.SelectedNode as IRootObjectTreeNode;
      if (selectedNode == null) return;
      try {
        if (_RemoveRegisteredServer(selectedNode, true))
          selectedNode.JalmeZoSession.Dispose();
      }
      catch { }
    }

    /// <summary>
    /// Returns false only when the prompt was shown and not answered Yes; otherwise removes the
    /// root for the node's session and returns true.
    /// </summary>
    private bool _RemoveRegisteredServer(IRootObjectTreeNode rootNode,bool getQuestion) {
      if (getQuestion && MessageBox.Show(String.Format(Resource.RemoveRegisteredServer_question, rootNode.JalmeZoSession.UniqueName),
                          Resource.AbortServerRegistration, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)!=DialogResult.Yes) return false;
      _BrowserForm.ObjectsTree.RemoveRoot(rootNode.JalmeZoSession);
      return true;
    }

    /// <summary>
    /// After OK in the connection dialog, a connection string already used by a registered session
    /// is rejected and the session the dialog opened is disposed. Otherwise that session is wrapped
    /// in a new root labelled as server and login, e.g. "srv (admin)", with a fresh
    /// ProfileResolver.
    /// </summary>
    public void _AppendServerRegistrationToolStripButton_Click(object sender, EventArgs e) {
      try {
        using (Dialog dialog = new Dialog()) {
          if (dialog.ShowDialog() != DialogResult.OK) return;
          // String.Equals compares ordinally, so two connection strings differing only in letter
          // case count as different servers.
          foreach (IJalmeZoSession wp in _BrowserForm.ObjectsTree.JalmeZoSessions) 
            if (wp.ConnectionString.Equals(dialog.Control.ConnectionString)) {
              MessageBox.Show(_BrowserForm,      
                              String.Format(Resource.ServerRegistered, dialog.Control.Server),
                              Resource.ServerRegisteration, MessageBoxButtons.OK,
                              MessageBoxIcon.Exclamation);
              object userSession = dialog.UserSession;
              if (userSession is IDisposable) ((IDisposable)userSession).Dispose();
              return;
            }
          ISession appserverSession = (ISession)dialog.UserSession;
          IJalmeZoSession jalmezoSession = new JalmeZoSession(appserverSession,
                string.Format("{0} ({1})", dialog.Control.ServerDisplayNameNormalized, dialog.Control.Login),
                dialog.Control.ConnectionString, new ProfileResolver());
          _BrowserForm.ObjectsTree.AppendRoot(jalmezoSession, null);
        }
      }
      catch (Exception err) {
        MessageBox.Show(err.Message,
                        Resource.ServerRegisteration, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }
    }

    /// <summary>
    /// Acts only in the object browser and returns false elsewhere; repeated calls return true
    /// without adding the items again.
    /// </summary>
    public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider) {
      if (viewContext != ViewContext.ObjectBrowser)
        return false;
      if (_CommandsInstalled)
        return true;
      _CommandsInstalled = true;
      MenuStrip menu = toolStripProvider.MainMenu;
      if (menu != null) {
        ToolStripItem[] menuFiles = menu.Items.
          Find(StandardMenuNames.MenuItemFile, false);
        if (menuFiles != null && menuFiles.Length != 0) {
          ToolStripMenuItem menuFile = menuFiles[0] as ToolStripMenuItem;
          if (menuFile != null) {
            // A separator is added only when File already has entries, so the commands never start
            // with a leading divider.
            if (menuFile.DropDownItems.Count != 0)
              menuFile.DropDownItems.Add(new ToolStripSeparator());
            menuFile.DropDownItems.AddRange(_MainMenuItems);
          }
        }
      }
      ToolStrip toolStrip = toolStripProvider.MainToolStrip;
      if (toolStrip != null) {
        // Inserting each button at index 0 puts the last array element first: with three buttons
        // the strip starts Append, Remove, Reconnect, and the separator then lands at index 3
        // right after them.
        for (int i = 0; i < _MainToolBarItems.Length; i++)
          toolStrip.Items.Insert(0, _MainToolBarItems[i]);
        toolStrip.Items.Insert(_MainToolBarItems.Length, new ToolStripSeparator());
      }
      return true;
    }

    /// <summary>
    /// Supplies the shared context items only in the object browser with a root server node
    /// selected; the return value tells whether any were supplied.
    /// </summary>
    public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems) {
      contextMenuItems = null;
      if (viewContext != ViewContext.ObjectBrowser) return false;
      if (_BrowserForm.ObjectsTree.SelectedNode is IRootObjectTreeNode)
        contextMenuItems = _ContextMenuItems;
      return (contextMenuItems != null);
    }

    public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext) {
      if (viewContext != ViewContext.ObjectBrowser)
        return;
      // The append action is not touched here; reconnect and remove require a selected root node.
      _SessionReconnectAction.Enabled = _RemoveServerRegistrationAction.Enabled = (_BrowserForm.ObjectsTree.SelectedNode as IRootObjectTreeNode) != null;
    }

    public void Shutdown() {
    }

    /// <summary>
    /// Disposes the three actions and clears their fields; the item arrays created from them are
    /// left as they are.
    /// </summary>
    public void Dispose() {
      _RemoveServerRegistrationAction.Dispose();
      _RemoveServerRegistrationAction = null;
      _AppendServerRegistrationAction.Dispose();
      _AppendServerRegistrationAction = null;
      _SessionReconnectAction.Dispose();
      _SessionReconnectAction = null;
    }
  }
}
