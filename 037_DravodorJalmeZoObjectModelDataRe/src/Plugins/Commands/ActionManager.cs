/*
 * Keeps a registry of FUIS actions keyed by their Name, holding each one twice: the raw action in
 * one dictionary, and an IAction wrapper chosen by CreateCompatibleActionInterface in the other.
 * AppendAction and RemoveAction update both dictionaries with the same key. Clear, which Dispose
 * also runs, disposes every entry in both dictionaries and empties them.
 */
using System;
using System.Collections.Generic;
using Dravodor.FUIS;
using System.Xml.Serialization;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
	/// <summary>
	/// Allowing append FUIS actions.
	/// </summary>
	public class ActionManager : IActionManager, IDisposable
	{
		/// <summary>
		/// List action for Extension.
		/// </summary>
		[XmlIgnore]
		public IAction[] Actions
		{
			get
			{
				// When nothing is registered, a new zero-length array is returned without calling
				// Sets.GetValueArray.
				if (_Actions.Count == 0)
				{
					return new IAction[0];
				}
				return Sets.GetValueArray(_Actions);
			}
		}
		private Dictionary<string, IAction> _Actions = new Dictionary<string, IAction>();

		[XmlIgnore]
		public Dravodor.FUIS.Action[] FUISActions
		{
			get
			{
				if (_FUISActions.Count == 0)
				{
					return new Dravodor.FUIS.Action[0];
				}
				return Sets.GetValueArray(_FUISActions);
			}
		}
		Dictionary<string, Dravodor.FUIS.Action> _FUISActions = new Dictionary<string, Dravodor.FUIS.Action>();

		public IAction FindAction(string name)
		{
			IAction action;
			// An unknown name leaves action at null, so the caller gets null rather than an
			// exception. A null name would throw from the dictionary.
			_Actions.TryGetValue(name, out action);
			return action;
		}

		public Dravodor.FUIS.Action FindFUISAction(string name)
		{
			Dravodor.FUIS.Action action;
			_FUISActions.TryGetValue(name, out action);
			return action;
		}


		/// <summary>
		/// Append action plugin to command info extension.
		/// </summary>
		public void AppendAction(Dravodor.FUIS.Action action)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}
			if (string.IsNullOrEmpty(action.Name))
			{
				throw new ArgumentNullException("action.Name");
			}
			// Duplicate names are rejected, so each name maps to exactly one wrapper and one raw
			// action.
			if (_Actions.ContainsKey(action.Name))
			{
				throw new ArgumentException(string.Format(Resource.ActionWithSameNameAlredyExists, action.Name), "action");
			}
			_Actions[action.Name] = ActionManager.CreateCompatibleActionInterface(action);
			_AppendFUISAction(action);
		}

		private void _AppendFUISAction(Dravodor.FUIS.Action action)
		{
			_FUISActions[action.Name] = action;
		}
		private void _RemoveFUISAction(Dravodor.FUIS.Action action)
		{
			_FUISActions.Remove(action.Name);
		}

		/// <summary>
		/// Choice order: no menu path and a null child list gives ActionHolder. A child list but no
		/// menu path gives ActionHolder2, even when that list is empty. Any menu path gives
		/// MenuActionHolder. Example: MenuPath set with ChildActions null still yields a
		/// MenuActionHolder.
		/// </summary>
		public static IAction CreateCompatibleActionInterface(Dravodor.FUIS.Action action)
		{
			if (action.MenuPath == null && action.ChildActions == null)
			{
				return new ActionHolder(action);
			}
			else if (action.MenuPath == null)
			{
				return new ActionHolder2(action);
			}
			else
			{
				return new MenuActionHolder(action);
			}
		}

		public void RemoveAction(Dravodor.FUIS.Action action)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}
			// An unnamed action cannot have been appended, so removal returns quietly. Removal
			// disposes neither the wrapper nor the action.
			if (string.IsNullOrEmpty(action.Name))
			{
				return;
			}
			_Actions.Remove(action.Name);
			_RemoveFUISAction(action);
		}

		/// <summary>
		/// Wrappers are disposed before the raw FUIS actions, and both dictionaries end empty.
		/// </summary>
		internal void Clear()
		{
			foreach (KeyValuePair<string, IAction > key in _Actions)
			{
				Disposable.TryDispose(key.Value);
			}
			_Actions.Clear();
			_ClearFUISActions();
		}
		private void _ClearFUISActions()
		{
			foreach (KeyValuePair<string, Dravodor.FUIS.Action > key in _FUISActions)
			{
				Disposable.TryDispose(key.Value);
			}
			_FUISActions.Clear();
		}

		#region IDisposable Members

		public void Dispose()
		{
			this.Clear();
		}

		#endregion
	}
}
