/*
 * Extends the plain holder for actions that have child actions. It adds a lazily built, cached
 * array of wrapped children and a split-button factory. Its Dispose disposes the cached child
 * wrappers before the base disposes the action itself.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
	/// <summary>
	/// Represent Action with children.
	/// </summary>
	internal class ActionHolder2 : ActionHolder, IAction2
	{
		public ActionHolder2(Dravodor.FUIS.Action action)
			:base(action)
		{
		}


		public IAction[] ChildActions
		{
			get
			{
				// A missing or empty child list yields a fresh empty array and leaves the cache
				// unset.
				if (_Action.ChildActions == null || _Action.ChildActions.Length == 0)
				{
					return new IAction[0];
				}
				// Children are wrapped once, so repeated reads return the same wrappers, and later
				// changes to the action's child list are not reflected.
				if (_ChildActions == null)
				{
					_ChildActions = new IAction[_Action.ChildActions.Length];
					for (int i = 0; i < _Action.ChildActions.Length; i++)
					{
						_ChildActions[i] = ActionManager.CreateCompatibleActionInterface(_Action.ChildActions[i]);
					}
				}
				return _ChildActions;
			}
		}
		private IAction[] _ChildActions;


		public System.Windows.Forms.ToolStripSplitButton CreateToolStripSplitButton()
		{
			return _Action.CreateToolStripSplitButton();
		}



		protected override void Dispose(bool disposing)
		{
			if (disposing && _ChildActions != null)
			{
				foreach (IAction actionInfo in _ChildActions)
				{
					actionInfo.Dispose();
				}
				_ChildActions = null;
			}
			base.Dispose(disposing);
		}
	}
}
