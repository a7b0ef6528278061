/*
 * Offers one "run now" command for task objects, as a toolbar button and a context menu item that
 * are both created from the same action. The action stays hidden and disabled until UpdateCommands
 * finds that the first selected object is a saved task whose category is not recurrent.
 * GetContextMenuCommands stores the view site and selection that the Perform handler later reads.
 * The handler therefore relies on that call having happened before the command is run. A failure
 * is shown in an error form, and success in a message box.
 */
using System;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Schema = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using System.Windows.Forms;

using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.Tasks
{
	internal class CommandExtension : BasePropertiesControl
	{
		public static readonly string UniqueName = typeof(CommandExtension).FullName;


		#region Commands
		ToolStripMenuItem[] _ContextMenuCommands;
		#endregion

		#region OGC Quick Commands
		/// <summary>
		/// The toolbar button and the menu item both come from this single action, so its Visible,
		/// Enabled and Perform settings apply to both.
		/// </summary>
		private FUIS.Action _ActionRunNow = new FUIS.Action();

		#endregion

		protected ToolStripButton[] _ToolbarButtons;
		protected IViewSite _ViewSite;
		protected ISelectionContext _SelectionContext;
		protected Dictionary<ViewContext, object> _InstalledContexts = new Dictionary<ViewContext, object>();

		public CommandExtension()
		{
			_ActionRunNow.Name = Resources.Name;
			_ActionRunNow.Description = Resources.Desc;
			_ActionRunNow.Image = Resources.ImageRunNow;
			_ActionRunNow.Text = Resources.ActionRunNowText;
			_ActionRunNow.Perform += new EventHandler(_ActionRunNow_Perform);

			_ToolbarButtons = new ToolStripButton[]{
                _ActionRunNow.CreateToolStripButton()
            };

			_ContextMenuCommands = new ToolStripMenuItem[]{
                _ActionRunNow.CreateToolStripMenuItem()
            };

			// Context menu entries show both the image and the text of the action.
			for (int i = 0; i < _ContextMenuCommands.Length; i++)
				_ContextMenuCommands[i].DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

			// The action starts hidden; only UpdateCommands can reveal it.
			_ActionRunNow.Visible = false;
		}

		private void _ActionRunNow_Perform(object sender, EventArgs e)
		{
			// Casts the first selected object to a session holder and asks its task manager to
			// execute the task with the object's Id.
			try
			{
				((Data.ISessionHolder)_SelectionContext[0].Object).Session.Session.TaskManager.ExecuteTask(_SelectionContext[0].Object.Id);
			}
			catch (Exception exc)
			{
				ExceptionForm.ShowException(exc.Message, exc.ToString(), Resources.Name);
				// Returning here keeps the success message from appearing after an error.
				return;
			}
			MessageBox.Show(Resources.TaskStarted, Resources.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		#region ICommandsExtension Member

		public override bool InstallCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext,
			IToolStripProvider toolStripProvider)
		{
			// Adds nothing to the tool strips and reports success.
			return true;
		}

		public override bool GetContextMenuCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
		{
			_ViewSite = viewSite;
			_SelectionContext = selectionContext;
			contextMenuItems = _ContextMenuCommands;
			return true;
		}

		public override void UpdateCommands(ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
		{
			// The checks short-circuit, so each null test guards the next one. For example, a task
			// in a recurrent category leaves the action hidden and disabled.
			_ActionRunNow.Enabled = _ActionRunNow.Visible =
				selectionContext != null &&
				selectionContext.Count > 0 &&
				selectionContext[0] != null &&
				selectionContext[0].Object != null &&
				!selectionContext[0].Object.IsNew &&
				selectionContext[0].Object.Category != null &&
				selectionContext[0].Object.Category.IsOrInheritedFrom(Schema.Categories.TaskCategoryOID) &&
				!selectionContext[0].Object.Category.IsOrInheritedFrom(Schema.Categories.CategoryRecurrentOID);
		}

		public override void Shutdown()
		{
		}

		#endregion

	}
}
