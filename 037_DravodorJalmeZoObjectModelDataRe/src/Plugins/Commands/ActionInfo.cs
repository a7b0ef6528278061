using Dravodor.FUIS;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
	/// <summary>
	/// Represent one action for CommandsExtension
	/// </summary>
	public class ActionInfo : IActionInfo
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public ActionInfo()
		{
		}
		/// <summary>
		/// Like default constructor, but with specifying action properties.
		/// </summary>
		public ActionInfo(string name, string text, string description, Image image, int mergeIndex = -1, ToolStripItemDisplayStyle displayStyle = ToolStripItemDisplayStyle.ImageAndText, bool visibleInToolbar = true, string actionMenuPath = null, IActionInfo[] subActions = null, bool canHideCommand = false, Shortcut actionShortcut = Shortcut.None, int menuMergeIndex = -1)
		{
			// Copies each argument into its property unchanged. Nothing is checked, so a null
			// name, text or sub-action array is stored as null.
			Name = name;
			Text = text;
			Description = description;
			// Only the image reference is kept, so disposing the image elsewhere also affects this
			// action info.
			Image = image;
			MergeIndex = mergeIndex;
			DisplayStyle = displayStyle;
			VisibleInToolbar = visibleInToolbar;
			ActionMenuPath = actionMenuPath;
			// The array reference is stored, not copied, so later changes to the caller's array
			// show through here.
			SubActions = subActions;
			CanHideCommand = canHideCommand;
			ActionShortcut = actionShortcut;
			// MenuMergeIndex is kept apart from MergeIndex, so the menu position and the toolstrip
			// position can be set independently.
			MenuMergeIndex = menuMergeIndex;
		}




		#region ActionInfo Members

		/// <summary>
		/// Name of the action. This name is not display for the user.
		/// You can find action by this name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Represent name of the action. This text is displayed for the user.
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// Represent description of the action.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Image associated with item
		/// </summary>
		/// <returns></returns>
		/// <example>this is enhacned example with colorize image:
		/// <code lang="CS">
		/// IconHolder.GetIcon(@"Dravodor.JalmeZo.ObjectModel.DataRepresentation.Icons.ic_deleteall.png").ToBitmap();
		/// </code></example>
		public Image Image { get; set; }

		/// <summary>
		/// Menu item index for merge. 
		/// </summary>
		public int MergeIndex { get; set; }

		/// <summary>
		/// Represent display property of the action for the toolstrip.
		/// </summary>
		public ToolStripItemDisplayStyle DisplayStyle { get; set; }

		/// <summary>
		/// Is action will be visible in the toolbar
		/// </summary>
		public bool VisibleInToolbar { get; set; }

		/// <summary>
		/// Short info about path of the action.
		/// Example is:
		/// "Opis\\Istorija" - if item will be inside submenu.
		/// null - if item will be in the plain menu.
		/// </summary>
		/// <seealso cref="Dravodor.FUIS.ActionMenuPath"/>
		public string ActionMenuPath { get; set; }

		/// <summary>
		/// Represent child actions for the current action.
		/// </summary>
		public IActionInfo[] SubActions { get; set; }

		/// <summary>
		/// Some commands can not be hidden, because they are associated with some menu items,
		/// such as File menu in main menu.
		/// </summary>
		public bool CanHideCommand { get; set; }

		/// <summary>
		/// Represent the action menu shortcut.
		/// </summary>
		public Shortcut ActionShortcut { get; set; }

		/// <summary>
		/// Merge index for the item in the menu.
		/// </summary>
		public int MenuMergeIndex { get; set; }

		#endregion


		/// <summary>
		/// Name "Delete" with Text "Delete all" gives "Delete (Delete all)". A null part prints as
		/// empty.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} ({1})", Name, Text);
		}
	}
}
