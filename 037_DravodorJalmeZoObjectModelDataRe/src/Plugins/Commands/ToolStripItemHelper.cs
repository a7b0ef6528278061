using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
	/// <summary>
	/// Helper for converting items in ToolStripItem or descent implementations.
	/// </summary>
	public class ToolStripItemHelper
	{
		/// <summary>
		/// Create ToolStripItem based on action settings.
		/// </summary>
		/// <param name="action">Action with settings.</param>
		/// <returns>ToolStripItem based on action settings, or <c>null</c> if <paramref name="action"/> is <c>null</c>.</returns>
		public static ToolStripItem CrateToolStripSplitButton(IAction action)
		{
			// A null action gives null. Separators are checked first. Only an IAction2 with at
			// least one child gets a split button; everything else gets a plain button.
			if (action == null)
			{
				return null;
			}
			if (action.IsSeparator)
			{
				return action.CreateToolStripSeparator();
			}
			IAction2 action2 = action as IAction2;
			if (action2 == null || action2.ChildActions == null || action2.ChildActions.Length == 0)
			{
				return action.CreateToolStripButton();
			}
			else
			{
				return _FillToolStripDropDownItem(action2.CreateToolStripSplitButton(), action2);
			}
		}

		/// <summary>
		/// Create ToolStripMenuItem based on action settings.
		/// </summary>
		/// <param name="action">Action with settings.</param>
		/// <returns>ToolStripMenuItem based on action settings, or <c>null</c> if <paramref name="action"/> is <c>null</c>.</returns>
		public static ToolStripItem CrateToolStripSplitMenu(IAction action)
		{
			// Same rule for menus: only an IMenuAction with children gets a drop-down. An IAction2
			// that is not a menu action gets a plain menu item.
			if (action == null)
			{
				return null;
			}
			if (action.IsSeparator)
			{
				return action.CreateToolStripSeparator();
			}
			IMenuAction menuAction = action as IMenuAction;
			if (menuAction == null || menuAction.ChildActions == null || menuAction.ChildActions.Length == 0)
			{
				return action.CreateToolStripMenuItem();
			}
			else
			{
				return _FillToolStripDropDownItem(menuAction.CreateToolStripMenuItem(), menuAction);
			}
		}
		/// <summary>
		/// Fill top level ToolStripDropDownItem items by data from IAction2.
		/// </summary>
		/// <param name="toolStripDropDownItem">Parent ToolStripDropDownItem item.</param>
		/// <param name="action">Child action info.</param>
		/// <returns><paramref name="toolStripDropDownItem">ToolStripDropDownItem item</paramref>.</returns>
		private static ToolStripDropDownItem _FillToolStripDropDownItem(ToolStripDropDownItem toolStripDropDownItem, IAction2 action)
		{
			// Name, text and image are set from the parent action after the item is created, so
			// they replace whatever the create call set.
			toolStripDropDownItem.Name = action.Name;
			toolStripDropDownItem.Text = action.Text;
			toolStripDropDownItem.Image = action.Image;
			// Only one level is filled: this loop does not descend into a child's own
			// ChildActions.
			foreach (IAction action2 in action.ChildActions)
			{
				ToolStripItem tsi = null;
				if (action2.IsSeparator)
				{
					tsi = new ToolStripSeparator();
				}
				else
				{
					tsi = action2.CreateToolStripMenuItem();
				}
				IMenuAction imenuAction = action2 as IMenuAction;
				if (imenuAction == null)
				{
					// -1, or an index past the current count, appends. For example, MergeIndex 5
					// with 3 items already present puts the item fourth.
					if (action2.MergeIndex == -1 || action2.MergeIndex > toolStripDropDownItem.DropDownItems.Count)
					{
						toolStripDropDownItem.DropDownItems.Add(tsi);
					}
					else
					{
						toolStripDropDownItem.DropDownItems.Insert(action2.MergeIndex, tsi);
					}
				}
				else
				{
					// Children that are menu actions are placed by MenuMergeIndex instead of
					// MergeIndex. -1, or an index past the current count, appends.
					if (imenuAction.MenuMergeIndex == -1 || imenuAction.MenuMergeIndex > toolStripDropDownItem.DropDownItems.Count)
					{
						toolStripDropDownItem.DropDownItems.Add(tsi);
					}
					else
					{
						toolStripDropDownItem.DropDownItems.Insert(imenuAction.MenuMergeIndex, tsi);
					}
				}
			}
			return toolStripDropDownItem;
		}

		/// <summary>
		/// Walks the ActionMenuPath chain through Child. At each level it reuses the first item
		/// with the same Name or creates one with DisplayName. Returns the deepest item, or null
		/// when the path is null.
		/// </summary>
		public static ToolStripMenuItem FindOrCreateMenuPath(MenuStrip menuStrip, Dravodor.FUIS.ActionMenuPath menuPathItem)
		{
			object parent = menuStrip;
			Dravodor.FUIS.ActionMenuPath currParent = menuPathItem;
			while (currParent != null)
			{
				ToolStripItem[] itemFounds = null;
				if (parent is MenuStrip)
				{
					// Passing false searches only this level, so a same-named item deeper in the
					// menu is never matched.
					itemFounds = menuStrip.Items.Find(currParent.Name, false);
				}
				else
				{
					ToolStripMenuItem tsmi = parent as ToolStripMenuItem;
					if (tsmi == null)
					{
						// If the item found by name is not a menu item, the walk stops and the
						// method returns null.
						break;
					}
					itemFounds = tsmi.DropDownItems.Find(currParent.Name, false);
				}

				ToolStripMenuItem parentMenuItem = null;
				if (itemFounds == null || itemFounds.Length == 0)
				{
					parentMenuItem = new ToolStripMenuItem(currParent.DisplayName);
					parentMenuItem.Name = currParent.Name;

					if (parent is MenuStrip)
					{
						// Same placement rule as for children: -1 or an index past the count
						// appends.
						if (currParent.MergeIndex == -1 || currParent.MergeIndex > menuStrip.Items.Count)
						{
						menuStrip.Items.Add(parentMenuItem);
						}
						else
						{
							menuStrip.Items.Insert(currParent.MergeIndex, parentMenuItem);
						}
					}
					else
					{
						ToolStripMenuItem tsmi = parent as ToolStripMenuItem;
						if (tsmi == null)
						{
							break;
						}
						if (currParent.MergeIndex == -1 || currParent.MergeIndex > tsmi.DropDownItems.Count)
						{
						tsmi.DropDownItems.Add(parentMenuItem);
						}
						else
						{
							tsmi.DropDownItems.Insert(currParent.MergeIndex, parentMenuItem);
						}
					}
					parent = parentMenuItem;
				}
				else
				{
					parent = itemFounds[0];
				}
				currParent = currParent.Child;
			}
			return parent as ToolStripMenuItem;
		}
	}
}
