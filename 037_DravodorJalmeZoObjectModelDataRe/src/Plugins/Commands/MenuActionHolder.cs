/*
 * Adds the menu-specific members, menu path and menu merge index, on top of the child-action
 * holder. It also pairs a menu action with the ToolStripItem built from it. MenuStripItemHolder
 * builds that item on first read and owns both the action and the item, disposing them together.
 */
using System;
using System.Windows.Forms;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
	/// <summary>
	/// Help with creating menu items.
	/// </summary>
	internal class MenuActionHolder : ActionHolder2, IMenuAction
	{
		public MenuActionHolder(Dravodor.FUIS.Action action)
			: base(action)
		{
		}


		#region IMenuAction Members

		public Dravodor.FUIS.ActionMenuPath MenuPath
		{
			get 
			{
			    return _Action.MenuPath; 
			}
		}

		public int MenuMergeIndex
		{
			get 
			{
			    return _Action.MenuMergeIndex;
			}
		}

		#endregion
	}

	internal class MenuStripItemHolder : IDisposable
	{
		public MenuStripItemHolder(IMenuAction menuAction)
		{
			MenuAction = menuAction;
		}

		/// <summary>
		/// Menu action.
		/// </summary>
		public IMenuAction MenuAction { get; protected set; }

		/// <summary>
		/// Cached menu item.
		/// </summary>
		public ToolStripItem MenuItem
		{
			get 
			{
				// Built once: a separator action gives a separator, and anything else goes through
				// ToolStripItemHelper.CrateToolStripSplitMenu, which adds child items when any
				// exist.
				if (_MenuItem == null)
				{
					if (MenuAction.IsSeparator)
					{
						_MenuItem = MenuAction.CreateToolStripSeparator();
					}
					else
					{
						_MenuItem = ToolStripItemHelper.CrateToolStripSplitMenu(MenuAction);
					}
				}
				return _MenuItem; 
			}
		}
		private ToolStripItem _MenuItem;

		public override string ToString()
		{
			return string.Format("{0}. {1}", MenuAction.Text, MenuAction.Name);
		}

		#region IDisposable Members

		/// <summary>
		/// The action is disposed first, then the cached item if one was built. The cache is
		/// cleared afterwards.
		/// </summary>
		public void Dispose()
		{
			MenuAction.Dispose();
			if (_MenuItem != null)
			{
				_MenuItem.Dispose();
				_MenuItem = null;
			}
		}

		#endregion
	}
}
