/*
 * Keeps a set of command extensions, each a plugin that adds toolbar actions and context-menu
 * items, in step with a selection context and the current view. Extensions come in through Append
 * or from the categories of selected objects, and are held in CommandsExtensionHolder entries in
 * _AllCommandsExtension. Each selection or context change runs _SelectionContext_ContextChanged,
 * which picks up new category plugins, installs every extension again when the view context or
 * site changed, and otherwise asks installed ones to update. Install results are stored per
 * extension and per view context, so each extension is installed at most once for a given context.
 * Dispose detaches the event handlers and shuts down every held extension.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
	public class CommandsExtSupport : ICommandsExtSupport2, ICommandsExtSupport, IDisposable
	{
		private ISelectionContext _SelectionContext;
		/// <summary>
		/// Inner context taken from ISelectionContext2.ActiveSelectionContext; its AfterSelect is
		/// hooked so that selection inside it triggers the same refresh.
		/// </summary>
		private ISelectionContext _ActiveSelectionContext;

		private IToolStripProvider _ToolStripProvider;

		private ViewContext _CurrentViewContext;
		private IViewSite _CurrentViewSite;

		/// <summary>
		/// Starts true so that the first context change installs every extension; set back to false
		/// at the end of each refresh.
		/// </summary>
		private Boolean _ChangeContext = true;

		/// <summary>
		/// Keyed by ICommandsExtensionInfo.UniqueName so that a plugin reported by several
		/// categories is created only once; only info-based extensions are entered here.
		/// </summary>
		private Dictionary<String, ICommandsExtension> _NamedCommandsExtensions = new Dictionary<String, ICommandsExtension>();
		private List<CommandsExtensionHolder> _AllCommandsExtension = new List<CommandsExtensionHolder>();

		/// <summary>
		/// For each extension, maps a view context to the result of its install attempt; a present
		/// key means the attempt was made, whether or not it succeeded.
		/// </summary>
		private Dictionary<ICommandsExtension, Dictionary<ViewContext, Boolean>> _InstalledCommandsExtensions = new Dictionary<ICommandsExtension, Dictionary<ViewContext, Boolean>>();

		/// <summary>
		/// Category names whose plugin list has already been read; each category is read at most
		/// once over this object's lifetime.
		/// </summary>
		private Dictionary<String, Object> _PluginsInstalledForCategories = new Dictionary<String, Object>();

		/// <summary>
		/// The selection context and view site are required, while toolStripProvider may be null,
		/// in which case no toolbar install is ever attempted.
		/// </summary>
		public CommandsExtSupport(ISelectionContext selectionContext, IToolStripProvider toolStripProvider, ViewContext viewContext, IViewSite viewSite)
		{
			if (selectionContext == null)
				throw new ArgumentNullException("selectionContext");

			if (viewSite == null)
				throw new ArgumentNullException("viewSite");

			_CurrentViewContext = viewContext;
			_CurrentViewSite = viewSite;
			_ToolStripProvider = toolStripProvider;

			_SelectionContext = selectionContext;

			_SelectionContext.AfterSelect += new EventHandler(_SelectionContext_AfterSelect);
			_SelectionContext.ContextChanged += new ContextEventHandler(_SelectionContext_ContextChanged);
		}

		/// <summary>
		/// Names of the items this object added to a context menu, used as a set so that
		/// UnInstallCommandsFromContextMenu can find and remove them later.
		/// </summary>
		private Dictionary<String, Object> _ContextMenuItemNames = new Dictionary<String, Object>();

		public void InstallCommandsToContextMenu(ContextMenuStrip contextMenuStrip)
		{
			// First collects the category names, parents included, of every selected object. For
			// example, one object of category Invoice whose parent is Document gives {Invoice,
			// Document}.
			Dictionary<String, Object> categoryLst = new Dictionary<String, Object>();
			if (_SelectionContext != null)
			{
				for (int i = 0; i < _SelectionContext.Count; i++)
				{
					if (_SelectionContext[i] != null)
					{
						if (_SelectionContext[i].Object != null)
						{
							categoryLst[_SelectionContext[i].Object.Category.Name] = null;
							if (_SelectionContext[i].Object.Category.ParentCategories != null)
							{
								for (int j = 0; j < _SelectionContext[i].Object.Category.ParentCategories.Length; j++)
									categoryLst[_SelectionContext[i].Object.Category.ParentCategories[j].Name] = null;
							}
						}
					}
				}
			}

			for (int i = 0; i < _AllCommandsExtension.Count; i++)
			{
				ICommandsExtensionInfo iCommandsExtensionInfo = _AllCommandsExtension[i].CommandsExtensionInfo;
				if (iCommandsExtensionInfo != null)
				{
					if (iCommandsExtensionInfo.CategoryNames != null)
					{
						// An extension whose info lists categories is offered only if one of them
						// is in that set; extensions with no info or an empty list are always
						// offered.
						if (iCommandsExtensionInfo.CategoryNames.Length != 0)
						{
							Boolean existsCategory = false;
							for (int j = 0; j < iCommandsExtensionInfo.CategoryNames.Length; j++)
							{
								existsCategory = categoryLst.ContainsKey(iCommandsExtensionInfo.CategoryNames[j]);
								if (existsCategory)
									break;
							}
							if (!existsCategory)
								continue;
						}
					}
				}

				ToolStripItem[] contextMenuItems;

				try
				{
					// A false return or any exception from the extension skips only that
					// extension, so one faulty plugin does not stop the rest of the menu from
					// being built.
					if (!_AllCommandsExtension[i].CommandsExtension.GetContextMenuCommands(_CurrentViewContext, _CurrentViewSite, _SelectionContext, out contextMenuItems))
						continue;
				}
				catch (Exception)
				{
					continue;
				}

				if (contextMenuItems != null)
				{
					if (contextMenuItems.Length != 0)
					{
						contextMenuStrip.Items.AddRange(contextMenuItems);

						for (int j = 0; j < contextMenuItems.Length; j++)
							_ContextMenuItemNames[contextMenuItems[j].Name] = null;

					}
				}
			}
		}

		public void UnInstallCommandsFromContextMenu(ContextMenuStrip contextMenuStrip)
		{
			foreach (KeyValuePair<String, Object> item in _ContextMenuItemNames)
			{
				// ToolStripItemCollection.Find rejects null or empty keys, so unnamed items are
				// skipped here.
				if (!String.IsNullOrWhiteSpace(item.Key))
				{
					// The search also covers child items, and each match is then removed through
					// the top-level Items collection.
					ToolStripItem[] items = contextMenuStrip.Items.Find(item.Key, true);
					if (items != null)
					{
						for (int i = 0; i < items.Length; i++)
							contextMenuStrip.Items.Remove(items[i]);
					}
				}
			}

			_ContextMenuItemNames.Clear();
		}

		public event CommandsExtSupportCancelEventHandler OnInstallCommands;

		private void _SelectionContext_ContextChanged(Object sender, ContextEventArgs e)
		{
			#region Проверяем ActiveSelectionContext
			ISelectionContext selectionContext = sender as ISelectionContext;
			// The same sender is cast to both interfaces: the base one is required, and the
			// extended one is only used to track the active inner context.
			ISelectionContext2 selectionContext2 = sender as ISelectionContext2;

			if (selectionContext == null)
				return;

			if (selectionContext2 != null)
			{
				if (selectionContext2.ActiveSelectionContext != null)
				{
					// Rehooking happens only when the active context object itself changes, so the
					// handler is never attached twice to the same instance.
					if (!Object.ReferenceEquals(_ActiveSelectionContext, selectionContext2.ActiveSelectionContext))
					{
						if (_ActiveSelectionContext != null)
							_ActiveSelectionContext.AfterSelect -= _ActiveSelectionContext_AfterSelect;

						_ActiveSelectionContext = selectionContext2.ActiveSelectionContext;

						if (_ActiveSelectionContext != null)
							_ActiveSelectionContext.AfterSelect += _ActiveSelectionContext_AfterSelect;
					}
				}
			}
			#endregion

			#region Проверяем, не изменился ли контест
			// If the view context or site differs from the stored one, the new pair is stored and
			// the refresh below reinstalls every extension for it.
			if (!(_CurrentViewContext.Equals(e.ViewContext) && _CurrentViewSite.Equals(e.ViewSite)))
			{
				_ChangeContext = true;
				_CurrentViewContext = e.ViewContext;
				_CurrentViewSite = e.ViewSite;

			}
			#endregion

			#region Добавляем новые плагины, которые устанавливаются по категориям документов
			for (int i = 0; i < selectionContext.Count; i++)
			{
				if (selectionContext[i] == null)
					continue;
				
				IObjectHolder objectHolder = selectionContext[i].Object;

				if (objectHolder == null)
					continue;

				ICategoryDescriptionHolder categoryDescriptionHolder = objectHolder.Category;
				if (categoryDescriptionHolder == null)
					continue;

				// The category name is marked as processed before its plugin list is read.
				if (_PluginsInstalledForCategories.ContainsKey(categoryDescriptionHolder.Name))
					continue;
				
				_PluginsInstalledForCategories[categoryDescriptionHolder.Name] = null;

				ICommandsExtensionInfo[] commandsExtensionInfos = categoryDescriptionHolder.CommandsInfoManager.GetCommandsExtensionInfos(true);

				if (commandsExtensionInfos != null)
				{
					for (int j = 0; j < commandsExtensionInfos.Length; j++)
					{
						// During a context change, new plugins are only appended here, because the
						// install loop below installs every extension anyway; otherwise they are
						// installed at once.
						if (_ChangeContext)
							_InternalAppend(commandsExtensionInfos[j], false);
						else
							_AppendWithInstall(commandsExtensionInfos[j]);
					}
				}
			}
			#endregion

			#region Обновляем плагины
			if (_ToolStripProvider != null)
			{
				for (int i = 0; i < _AllCommandsExtension.Count; i++)
				{
					if (_ChangeContext)
					{
						// Reinstalling for a changed context records a fresh result in
						// _InstalledCommandsExtensions, so the update call that follows finds the
						// key and calls UpdateCommands if that install succeeded.
						_InstallCommands(_AllCommandsExtension[i].CommandsExtension, _AllCommandsExtension[i].CommandsExtensionInfo,
							_CurrentViewContext, _CurrentViewSite, selectionContext, _ToolStripProvider, null);
					}

					_UpdateCommandsExtension(_AllCommandsExtension[i].CommandsExtension, _AllCommandsExtension[i].CommandsExtensionInfo,
						_CurrentViewContext, _CurrentViewSite, selectionContext, _ToolStripProvider);
				}
			}
			#endregion

			_ChangeContext = false;
		}

		/// <summary>
		/// Creates an action in the action manager for each info whose name is not already present.
		/// Existing actions are left untouched and keep their original Tag and handlers.
		/// </summary>
		private void _InstallActions(ICommandsExtension iCommandsExtension, IActionManager actionManager, IActionInfo[] actionInfos)
		{
			if (actionManager == null)
				return;
			if (actionInfos == null)
				return;
			if (actionInfos.Length == 0)
				return;

			ActionManager _actionManager = null;
			// Only the concrete ActionManager exposes FindFUISAction and AppendAction, so other
			// implementations receive no actions.
			if (actionManager is ActionManager)
				_actionManager = actionManager as ActionManager;

			if(_actionManager == null)
				return;

			Dictionary<String, Dravodor.FUIS.Action> actions = new Dictionary<String, Dravodor.FUIS.Action>();
			for (int i = 0; i < actionInfos.Length; i++)
			{
				FUIS.Action action = null;

				action = _actionManager.FindFUISAction(actionInfos[i].Name);
				if (action == null)
				{
					action = ActionCreator.CreateActionByActionInfo(actionInfos[i], false);

					// Child actions are linked only if they were created earlier in this same call
					// and appear in the local dictionary; children listed later in the array, or
					// already present in the manager, are not attached.
					if ((actionInfos[i].SubActions != null) && (actionInfos[i].SubActions.Length != 0))
					{
						List<Dravodor.FUIS.Action> actionsList = new List<Dravodor.FUIS.Action>();
						for (int j = 0; j < actionInfos[i].SubActions.Length; j++)
						{
							Dravodor.FUIS.Action childAction = null;
							if (actions.TryGetValue(actionInfos[i].SubActions[j].Name, out childAction))
								actionsList.Add(childAction);
						}
						if (actionsList.Count > 0)
							action.ChildActions = actionsList.ToArray();
					}

					actions[action.Name] = action;

					action.Visible = true;
					// The Tag carries the owning extension, which Action_Perform uses to route the
					// action back to it.
					action.Tag = iCommandsExtension;
					action.Perform += Action_Perform;
					_actionManager.AppendAction(action);
				}
			}

		}

		/// <summary>
		/// Every action created here is routed to ICommandsExtension2.ActionPerform by its name.
		/// Any other sender or Tag raises JalmeZoException.
		/// </summary>
		private void Action_Perform(Object sender, EventArgs e)
		{
			Dravodor.FUIS.Action action = sender as Dravodor.FUIS.Action;
			if (action == null)
				throw new JalmeZoException("CommandsExtSupport. action == null");

			if (action.Tag == null)
				throw new JalmeZoException("CommandsExtSupport. action.Tag == null");

			ICommandsExtension commandsExtension = action.Tag as ICommandsExtension;

			if (commandsExtension == null)
				throw new JalmeZoException("CommandsExtSupport. iCommandsExtension == null");

			ICommandsExtension2 commandsExtension2 = commandsExtension as ICommandsExtension2;

			if (commandsExtension2 == null)
				throw new JalmeZoException("CommandsExtSupport. iCommandsExtension2 == null");

			commandsExtension2.ActionPerform(action.Name);
		}

		/// <summary>
		/// Removes, by name, every listed action present in the concrete ActionManager; as with
		/// installing, any other manager type is ignored.
		/// </summary>
		private void _UnInstallActions(IActionManager actionManager, IActionInfo[] actionInfos)
		{
			if (actionManager == null)
				return;
			if (actionInfos == null)
				return;
			if (actionInfos.Length == 0)
				return;

			ActionManager _actionManager = null;
			if (actionManager is ActionManager)
				_actionManager = actionManager as ActionManager;

			if (_actionManager == null)
				return;

			for (int i = 0; i < actionInfos.Length; i++)
			{
				FUIS.Action action = _actionManager.FindFUISAction(actionInfos[i].Name);
				if (action != null)
					_actionManager.RemoveAction(action);

			}
		}

		#region _UpdateCommandsExtension & _InstallCommands
		private void _ActiveSelectionContext_AfterSelect(Object sender, EventArgs e)
		{
			// Passes the active inner context as the sender, so the refresh then reads that
			// context's items instead of the outer selection.
			_SelectionContext_ContextChanged(sender, new ContextEventArgs(_CurrentViewContext, _CurrentViewSite));
		}

		/// <summary>
		/// The first call for a given view context installs the extension. Because the out value is
		/// still false at that point, UpdateCommands is not called until a later refresh finds a
		/// true result.
		/// </summary>
		private void _UpdateCommandsExtension(ICommandsExtension iCommandsExtension, ICommandsExtensionInfo iCommandsExtensionInfo,
			ViewContext currentViewContext, IViewSite currentViewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
		{
			Dictionary<ViewContext, Boolean> installedExtensions = null;
			if (!_InstalledCommandsExtensions.TryGetValue(iCommandsExtension, out installedExtensions))
				installedExtensions = _InstalledCommandsExtensions[iCommandsExtension] = new Dictionary<ViewContext,Boolean>();

			Boolean install = false;
			if(!installedExtensions.TryGetValue(currentViewContext, out install))
				_InstallCommands(iCommandsExtension, iCommandsExtensionInfo, currentViewContext, currentViewSite, selectionContext, toolStripProvider, installedExtensions);

			if (install)
				iCommandsExtension.UpdateCommands(currentViewContext, currentViewSite, selectionContext);
		}

		private void _InstallCommands(ICommandsExtension iCommandsExtension, ICommandsExtensionInfo iCommandsExtensionInfo,
			ViewContext currentViewContext, IViewSite currentViewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider,
			Dictionary<ViewContext, Boolean> installedExtensions)
		{
			// A null dictionary means the caller did not look up the per-context map, so it is
			// looked up or created here.
			if(installedExtensions == null)
				if(!_InstalledCommandsExtensions.TryGetValue(iCommandsExtension, out installedExtensions))
					installedExtensions = _InstalledCommandsExtensions[iCommandsExtension] = new Dictionary<ViewContext, Boolean>();

			// Actions are added before InstallCommands runs, so they exist while the extension
			// sets up its commands; if the extension then returns false, they are removed again.
			if (iCommandsExtensionInfo != null)
				_InstallActions(iCommandsExtension, toolStripProvider.ActionManager, iCommandsExtensionInfo.ActionInfos);
			try
			{
				CommandsExtSupportCancelEventArgs commandsExtSupportCancelEventArgs = new CommandsExtSupportCancelEventArgs(iCommandsExtension);
				// Subscribers to OnInstallCommands can cancel through the event args; a cancelled
				// install is stored as false.
				if (OnInstallCommands != null)
					OnInstallCommands(this, commandsExtSupportCancelEventArgs);

				Boolean install = false;
				if (!commandsExtSupportCancelEventArgs.Cancel)
				{
					install = iCommandsExtension.InstallCommands(currentViewContext, currentViewSite, selectionContext, toolStripProvider);
					if (!install && iCommandsExtensionInfo != null)
						_UnInstallActions(toolStripProvider.ActionManager, iCommandsExtensionInfo.ActionInfos);
				}
				installedExtensions[currentViewContext] = install;
			}
			catch
				(NotSupportedException)
			{
				// Both catch blocks store false, so the failure counts as an attempt and
				// _UpdateCommandsExtension does not retry in this view context; only the general
				// case writes a trace.
				installedExtensions[currentViewContext] = false;
				return;
			}
			catch (Exception ex)
			{
				installedExtensions[currentViewContext] = false;
				Trace.WriteLine(ex.ToString());
			}
		}

		#endregion

		#region _Append & _InternalAppend
		private void _AppendWithInstall(ICommandsExtensionInfo commandsExtensionInfo)
		{
			_InternalAppend(commandsExtensionInfo, true);
		}

		/// <summary>
		/// An extension passed in directly has no info, so it gets no actions, no category filter
		/// and no duplicate check by name.
		/// </summary>
		private void _AppendWithInstall(ICommandsExtension commandsExtension)
		{
			CommandsExtensionHolder commandsExtensionHolder = new CommandsExtensionHolder(commandsExtension);
			if (_ToolStripProvider != null)
			{
				_InstallCommands(commandsExtensionHolder.CommandsExtension, commandsExtensionHolder.CommandsExtensionInfo,
					_CurrentViewContext, _CurrentViewSite, _SelectionContext, _ToolStripProvider, null);
			}

			_AllCommandsExtension.Add(commandsExtensionHolder);
		}

		private void _InternalAppend(ICommandsExtensionInfo commandsExtensionInfo, Boolean install)
		{
			// Returns early if the unique name is already known, so the same info reported by
			// several categories creates only one instance.
			String name = commandsExtensionInfo.UniqueName;

			if (_NamedCommandsExtensions.ContainsKey(name))
				return;

			// The holder constructor calls Create on the info, so the extension instance exists
			// before any install attempt.
			CommandsExtensionHolder commandsExtensionHolder = new CommandsExtensionHolder(commandsExtensionInfo);

			if (install)
			{
				if (_ToolStripProvider != null)
				{
					_InstallCommands(commandsExtensionHolder.CommandsExtension, commandsExtensionHolder.CommandsExtensionInfo,
						_CurrentViewContext, _CurrentViewSite, _SelectionContext, _ToolStripProvider, null);
				}
			}

			_AllCommandsExtension.Add(commandsExtensionHolder);
			_NamedCommandsExtensions[name] = commandsExtensionHolder.CommandsExtension;
		}
		#endregion

		#region интерфейсные методы
		private void _SelectionContext_AfterSelect(Object sender, EventArgs e)
		{
			_SelectionContext_ContextChanged(sender, new ContextEventArgs(_CurrentViewContext, _CurrentViewSite));
		}

		public void Append(ICommandsExtension commandsExtension)
		{
			if (commandsExtension == null)
				throw new ArgumentNullException("commandsExtension");

			_AppendWithInstall(commandsExtension);
		}

		public void Remove(ICommandsExtension commandsExtension)
		{
			if (commandsExtension == null)
				throw new ArgumentNullException("commandsExtension");

			for (int i = 0; i < _AllCommandsExtension.Count; i++)
			{
				// Only the first match found through Equals is removed. Its stored install results
				// are dropped, and any exception from Shutdown is swallowed.
				if (_AllCommandsExtension[i].CommandsExtension.Equals(commandsExtension))
				{
					_InstalledCommandsExtensions.Remove(_AllCommandsExtension[i].CommandsExtension);
					_AllCommandsExtension.RemoveAt(i);

					try
					{
						commandsExtension.Shutdown();
					}
					catch (Exception)
					{
					}
					break;
				}
			}
		}
		#endregion

		#region класстомпоратор
		/// <summary>
		/// Pairs an extension with the info it was created from, if any; the info is null for
		/// extensions added through Append.
		/// </summary>
		private class CommandsExtensionHolder : IDisposable
		{
			private ICommandsExtension _CommandsExtension;
			public ICommandsExtensionInfo CommandsExtensionInfo
			{
				get
				{
					return _CommandsExtensionInfo;
				}
			}
			private ICommandsExtensionInfo _CommandsExtensionInfo;

			public ICommandsExtension CommandsExtension
			{
				get
				{
					return _CommandsExtension;
				}
			}


			public CommandsExtensionHolder(ICommandsExtensionInfo commandsExtensionInfo)
			{
				_CommandsExtensionInfo = commandsExtensionInfo;
				_CommandsExtension = commandsExtensionInfo.Create();
			}

			public CommandsExtensionHolder(ICommandsExtension commandsExtension)
			{
				_CommandsExtension = commandsExtension;
			}

			/// <summary>
			/// Gives a readable label for diagnostics: the info name if present, or else the
			/// extension type name.
			/// </summary>
			public override String ToString()
			{
				if (_CommandsExtensionInfo == null)
				{
					if (_CommandsExtension == null)
						return "Is empty";
					
					return String.Format("{0} : {1}", _CommandsExtension.GetType().ToString(), "without ext. info");
				}

				return _CommandsExtensionInfo.Name;
			}

			/// <summary>
			/// Shuts the extension down once and clears the reference, so a second Dispose does
			/// nothing.
			/// </summary>
			public void Dispose()
			{
				if (_CommandsExtension != null)
				{
					_CommandsExtension.Shutdown();
					_CommandsExtension = null;
				}
			}
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			// Handlers are detached before the fields are cleared, so later selection events no
			// longer reach this object.
			if (_SelectionContext != null)
			{
				_SelectionContext.AfterSelect -= new EventHandler(_SelectionContext_AfterSelect);
				_SelectionContext.ContextChanged -= new ContextEventHandler(_SelectionContext_ContextChanged);
				_SelectionContext = null;

			}

			if (_ActiveSelectionContext != null)
			{
				_ActiveSelectionContext.AfterSelect -= new EventHandler(_ActiveSelectionContext_AfterSelect);
				_ActiveSelectionContext = null;
			}

			if (_AllCommandsExtension != null)
			{
				// Each holder is disposed in its own try block, so one failing Shutdown does not
				// stop the others.
				for (int i = 0; i < _AllCommandsExtension.Count; i++)
				{
					try
					{
						_AllCommandsExtension[i].Dispose();
					}
					catch (Exception)
					{

					}
				}
			}
			_NamedCommandsExtensions = null;
			_AllCommandsExtension = null;
		}
		#endregion
	}

}
