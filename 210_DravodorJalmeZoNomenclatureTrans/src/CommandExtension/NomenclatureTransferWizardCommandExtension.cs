using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.FUIS;

using Dravodor.JalmeZo.NomenclatureTransfer.Plugin.Wizard;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.NomenclatureTransfer.Plugin.CommandExtension
{
	/// <summary> 
	/// Defines the command extension for the JalmeZo desktop client, used to
	/// launch the wizard.
	/// </summary>
	internal class NomenclatureTransferWizardCommandExtension : ICommandsExtension, IDisposable
	{
		private ISelectionContext _Context;
		private IViewSite _ViewSite;
		/// <summary>
		/// Used only as a set of installed view contexts. The stored values are always null.
		/// </summary>
		private Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();
		private IJalmeZoSession          _JalmeZoSession = null;
		/// <summary>
		/// One action instance backs the menu item. UpdateCommands toggles its Enabled state.
		/// </summary>
		private Dravodor.FUIS.Action _ActionNomenclatureTransfer = new Dravodor.FUIS.Action();

		public NomenclatureTransferWizardCommandExtension()
		{
			this._ActionNomenclatureTransfer.Name = "NomenclatureTransfer";
			this._ActionNomenclatureTransfer.Image = Resources.image_NomenclatureTransfer;
			this._ActionNomenclatureTransfer.Description = Resources.NomenclatureTransferWizardName;
			this._ActionNomenclatureTransfer.Text = Resources.NomenclatureTransferWizardName;
			this._ActionNomenclatureTransfer.Perform += new EventHandler(_ActionNomenclatureTransfer_Perform);
		}
		/// <summary>
		/// The session here is the last one taken from a selection. UpdateCommands disables this
		/// action when nothing is selected. If no session was ever taken, the wizard constructor
		/// throws ArgumentNullException.
		/// </summary>
		private void _ActionNomenclatureTransfer_Perform(object sender, EventArgs e)
		{
			using (SystemWaitCursor waitCursor = new SystemWaitCursor())
			{
				// Create and show the NomenclatureTransfer wizard dialog
				Wizard.NomenclatureTransferWizard wizard = new Wizard.NomenclatureTransferWizard(this._JalmeZoSession);

				
				// Show the form in the center of the parent window
				wizard.StartPosition = FormStartPosition.CenterParent;

				// Show the wizard
				IWindowForm form = _ViewSite.ContextForm as IWindowForm;
				
				// ShowDialog blocks until the wizard closes, so the wait cursor scope lasts for
				// the whole dialog. If the context form is not an IWindowForm, the owner is null
				// and Windows Forms uses the active window.
				wizard.ShowDialog(form != null ? form.Form : null);
				wizard.Dispose();
			}
		}

		#region ICommandsExtension Members

		/// <summary>
		/// Installs the commands into supplied toolstrip provider.
		/// </summary>
		/// <param name="viewContext">Supplies a information about view where command extension used.</param>
		/// <param name="viewSite">Supplies the view site where command extension used.</param>
		/// <param name="selectionContext">Supplies curent context selection object.</param>
		/// <param name="toolStripProvider">Supplies toolstrip into which plugg-in needs to add their own commands.</param>
		/// <returns>True in case when comamnd extension succesfuly inserted command definitions to the provider.</returns>
		public bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
		{
			// The command belongs in the main form only. Every other view reports that nothing was
			// installed.
			if (viewContext != ViewContext.ObjectBrowser )
			{
				return false;
			}

			// Ensure the extension is not installed in child forms
			if (this._InstalledContexts.ContainsKey(viewContext))
			{
				// A repeated call for the main form reports success without adding a second menu
				// item.
				return true;
			}

			// When the main form is opened, context view is null
			this._InstalledContexts[viewContext] = null;


			this._ViewSite = viewSite;			
			// The first selected object must implement ISessionHolder, or the cast throws
			// InvalidCastException.
			if (selectionContext.Count > 0 && selectionContext[0].Object != null)
			{
				this._JalmeZoSession = ((ISessionHolder)selectionContext[0].Object).Session;
			}

			// Install the NomenclatureTransfer wizard to the main menu
			MenuStrip mainMenu = toolStripProvider.MainMenu;
			if (mainMenu == null)
			{
				// Apparently plugin was installed into param or document form - but we want it to be installed into main menu only
				// indecate sucess otherwise ddc will consider, nomenclaturetransfer extension not installed and will try to install
				// it into the main window during plugin finish
				return true;
			}


			// Find searches nested items, and [0] throws if no Tools item exists. The context is
			// already marked as installed, so a later call returns true without retrying the menu
			// insertion.
			ToolStripMenuItem itemTools = (ToolStripMenuItem)mainMenu.Items.Find(StandardMenuNames.MenuItemTools, true)[0];
			itemTools.DropDownItems.Add(this._ActionNomenclatureTransfer.CreateToolStripMenuItem());

			return true;
		}

		/// <summary>
		/// Adds command items into supplied power context object.
		/// </summary>
		/// <param name="viewContext">Supplies a information about view where command extension used.</param>
		/// <param name="viewSite">Supplies the view site where command extension used.</param>
		/// <param name="selectionContext">Specifies the context object</param>
		/// <param name="contextMenuItems">Specifies the menu items array whci to be appended to context menu items.</param>
		/// <returns>True in case when plugin added commands into power context menu.</returns>
		public bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
		{
			contextMenuItems = null;
			return false;
		}

		/// <summary>
		/// Is invoked by the presentation site to give the extension the ability to update command states prior to their display in the user interface.
		/// </summary>
		/// <param name="viewContext">Supplies a information about view where command extension used.</param>
		/// <param name="viewSite">Supplies the view site where command extension used.</param>
		/// <param name="selectionContext">Specifies the context object</param>
		public void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
		{
			// The stored session keeps its previous value when the selection is empty.
			if (selectionContext == null || selectionContext.Count == 0 || selectionContext[0] == null || selectionContext[0].Object == null)
			{
				this._ActionNomenclatureTransfer.Enabled = false;
				return;
			}

            this._Context = selectionContext;
			this._ActionNomenclatureTransfer.Enabled = true;
			// The session is refreshed on every update, so the wizard opens with the session of
			// the current selection.
			this._JalmeZoSession = ((ISessionHolder)selectionContext[0].Object).Session;
		}

		/// <summary>
		/// Releases all the resources used by the view extension..
		/// </summary>
		public void Shutdown()
		{
		}
		public void Dispose()
		{
		}

		#endregion
	}
}
