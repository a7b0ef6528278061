/*
 * Base WinForms user control for an inplace property form that edits one object holder; the form
 * is initialized through InitNewObject or LoadObject, activated and deactivated by its container,
 * and torn down through Shutdown. Edits from child controls go through the ProcessValueChanged,
 * ProcessValueDeleted and Process...ValueChanged helpers into ModifiedProperties, where each is
 * compared with the stored value or with DefaultProperties. Save writes DefaultProperties and then
 * ModifiedProperties onto the object holder. Actions live in a lazily created ActionManager; the
 * first activation turns them into toolbar buttons and menu holders, each activation merges these
 * into the container's tool strip and main menu, and Deactivate removes them again. The control
 * also acts as a one-item selection context, builds a context menu from its actions, picks the
 * form icon from the form's categories, asks about unsaved changes on shutdown, and lets the user
 * choose and print report templates.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Resources;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TypicalTexts;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.WordTemplates;
using FolderSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using ObjectSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using SortOrder = DS.SortOrder;
using PropertySort = DS.PropertySort;
using Resources = Dravodor.JalmeZo.ObjectModel.Properties.Resources;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Folder;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
	public class BasePropertiesControl : UserControl, Plugins.Forms.IInplaceForm, Plugins.Commands.ICommandsExtension, IProcessValueChangedHost, IModifiedPropertiesHost, IsNewHost, Plugins.Commands.IActionManagerHost, ISelectionContext2, IPersistObject
	{
		#region Properties

		/// <summary>
		/// Attribute name used as the dictionary key for the display name in ModifiedDisplayName,
		/// and as the only fetched attribute in FillComboBox when the caller passes none.
		/// </summary>
		private const string _DisplayNameAttributeName = "Display name";

		/// <summary>
		/// Visibility of each container-level standard action, keyed by action name and recorded
		/// just before Activate hides it; Deactivate puts these values back and then empties the
		/// dictionary.
		/// </summary>
		private readonly Dictionary<string, bool> _StandardActionsShowStates =
			new Dictionary<string, bool>();

		/// <summary>
		/// Becomes true once ActivateRoutine has run after Init. Init and Shutdown reset it, so the
		/// first-activation work in Activate runs again for each newly initialized object.
		/// </summary>
		private bool _Activated;
		private IObjectHolder _ObjectHolder;
		private CommandsExtSupport _CommandsExtSupport;
		private IObjectSite _ObjectSite;
		private IViewSite _ViewSite;


		private IInplaceFormCollectionContainer _InplaceFormCollectionContainer;
	    private IToolStripProvider _ToolStripProvider;
	    private ActionManager _ActionManagerInternal;
	    private bool _CommandsInstalled;
	    private ContextMenuStrip _ContextMenuStrip;
	    private bool _ActionsButtonsInitialized;
	    private IAttributeDescriptionHolder _ContextContainerAttribute;
	    /// <summary>
	    /// True from InitNewObject until SaveCompleted; LoadObject and Shutdown leave it false. It
	    /// gates DeleteAllowed, the report-print action and the form caption.
	    /// </summary>
	    private bool _IsNew;

		protected IInplaceFormView InplaceFormView;

		/// <summary>
		/// These two flags hold meaningful values only after _InitializeBeforeSaveDeleteEnvironment
		/// has run. The third flag records that it has run, and Shutdown clears all three.
		/// </summary>
		private bool _SupportsBeforeSave;
		private bool _SupportsBeforeDelete;
		private bool _InitializeBeforeSaveDeleteEnvironmentState;

		/// <summary>
		/// Pending edits keyed by attribute name, or by the tag's string form when TagToName finds
		/// no attribute. A null value marks the attribute for deletion on save. Dirty is true while
		/// this holds any entry.
		/// </summary>
		private Dictionary<string, object> _ModifiedProperties = new Dictionary<string, object>();
		/// <summary>
		/// Values written on every Save whether or not the form is dirty. When a key is present,
		/// edits are compared against this value instead of the stored one, and ModifiedDisplayName
		/// reads it before ModifiedProperties.
		/// </summary>
		private Dictionary<string, object> _DefaultProperties = new Dictionary<string, object>();

		/// <summary>
		/// Menu holders and toolbar buttons built on the first activation and re-merged on every
		/// later activation. Shutdown disposes them and empties both lists.
		/// </summary>
		private readonly List<MenuStripItemHolder> _MenuStripItemHolders = new List<MenuStripItemHolder>();
		private readonly List<ToolStripItem> _ToolbarButtons = new List<ToolStripItem>();

		public BasePropertiesControl()
		{
		}

		#region Standard actions

        protected bool Activated
        {
			get { return _Activated; }
        }

        /// <summary>
        /// Each read creates a new separator action, so every use adds its own item.
        /// </summary>
        protected static Dravodor.FUIS.Action ActionSeparator
        {
            get { return Dravodor.FUIS.Action.CreateSeparator(); }
        }

		/// <summary>
		/// Only this control's own ActionManager is searched; an unknown action name is ignored.
		/// </summary>
		protected void ChangeAction(string actionName, bool visible)
		{
			var action = ActionManager.FindAction(actionName);
			if (action != null)
			{
				action.Visible = visible;
			}
		}


        protected void ChangeAction(string actionName, Image newImage)
        {
            ChangeAction(actionName, newImage, null, null);
        }
		/// <summary>
		/// Only a non-empty text, a non-empty description and a non-null image overwrite the
		/// action's current values, so passing null keeps what it already has. An unknown action
		/// name does nothing.
		/// </summary>
		protected void ChangeAction(string actionName, Image newImage, string actionText, string actionDescription)
		{
			var action = ActionManager.FindAction(actionName);
			if (action != null)
			{
				if (!String.IsNullOrEmpty(actionText))
				{
					action.Text = actionText;
				}
				if (!String.IsNullOrEmpty(actionDescription))
				{
					action.Description = actionDescription;
				}
                if (newImage != null)
				{
					action.Image = newImage;
				}
			}
		}
		protected void ChangeAction(string actionName, string actionText, string actionDescription)
		{
		    ChangeAction(actionName, null, actionText, actionDescription);
		}
		
		/// <summary>
		/// Same effect as the ChangeAction overload that takes text and description; the image
		/// stays unchanged.
		/// </summary>
		protected void RenameAction(string actionName, string actionText, string actionDescription)
		{
			ChangeAction(actionName, actionText, actionDescription);
		}

	    #endregion Standard actions

		#region Find inplace form

		protected static T FindInplaceForm<T>(IInplaceFormCollectionContainer collectionContainer, string uniqName) where T : class
		{
			IInplaceFormView inplaceFormView;
			return FindInplaceForm<T>(collectionContainer, uniqName, out inplaceFormView);
		}

		/// <summary>
		/// Only the first view the container returns for the name is used. The out view is null
		/// when none is found, and the result is also null when the form is not of type T.
		/// </summary>
		protected static T FindInplaceForm<T>(IInplaceFormCollectionContainer collectionContainer, string uniqName, out IInplaceFormView inplaceFormView) where T : class
		{
			inplaceFormView = null;

			IInplaceFormView[] formViews = collectionContainer.FindFormView(uniqName);

			if (formViews == null || formViews.Length == 0 || formViews[0] == null)
				return null;

			inplaceFormView = formViews[0];
			return inplaceFormView.InplaceForm as T;
		}



		/// <summary>
		/// Returns null when no view matches, and also when the matching view has not yet been
		/// activated.
		/// </summary>
		protected T FindInplaceForm<T>(string uniqName, bool onlyIfWasActivated) where T : class
		{
			IInplaceFormView inplaceFormView;
			T result = FindInplaceForm<T>(uniqName, out inplaceFormView);
			if (inplaceFormView == null)
				return null;
			if (!inplaceFormView.WasActivated)
				return null;
			return result;
		}

		protected T FindInplaceForm<T>(string uniqName) where T : class
		{
			IInplaceFormView inplaceFormView;
			return FindInplaceForm<T>(uniqName, out inplaceFormView);
		}

		protected T FindInplaceForm<T>(string uniqName, out IInplaceFormView inplaceFormView) where T : class
		{
			return FindInplaceForm<T>(InplaceFormCollectionContainer, uniqName, out inplaceFormView);
		}

		#endregion Find inplace form

		protected IObjectHolder ObjectHolder
		{
			get { return _ObjectHolder; }
		}

		#region Quiet activation
		protected void QuietActivation(string formUniqueNamePrefix)
		{
			InplaceFormCollectionContainer.FindFormView(formUniqueNamePrefix);
		}

		/// <summary>
		/// Puts a form that has never been activated through one Activate and Deactivate cycle. It
		/// then reactivates the view that was active before: the first of the container's active
		/// views, or this control's own view when none is active.
		/// </summary>
		protected void QuietActivation(IInplaceFormView formView)
		{
			if (formView.WasActivated)
			{
				return;
			}

			IInplaceFormView m_formView = this.InplaceFormView;
			if (this.InplaceFormCollectionContainer.ActiveFormViews != null
				&& this.InplaceFormCollectionContainer.ActiveFormViews.Length > 0)
			{
				m_formView = this.InplaceFormCollectionContainer.ActiveFormViews[0];
			}

			// The finally block restores the previous view even when the target form throws during
			// activation or deactivation.
			try
			{
				formView.InplaceForm.Activate();
				formView.InplaceForm.Deactivate();
			}
			finally
			{
				// Return back previously active inplaceform view
				m_formView.InplaceForm.Activate();
			}
		}
		#endregion Quiet activation

		#region Commands

		/// <summary>
		/// A derived control returns true to get a CommandsExtSupport that Activate creates and
		/// Deactivate disposes.
		/// </summary>
		protected virtual bool InstallCommandsExtensions
		{
			get { return false; }
		}

		protected CommandsExtSupport CommandsExtSupport
        {
			get { return _CommandsExtSupport; }
        }

		protected IObjectSite ObjectSite
		{
			get { return _ObjectSite; }
		}

		public IViewSite ViewSite
		{
			get { return _ViewSite; }
		}

		public IInplaceFormCollectionContainer InplaceFormCollectionContainer
		{
			get { return _InplaceFormCollectionContainer; }
		}

        /// <summary>
        /// Names of actions in the container's ActionManager that are hidden while this form is
        /// active. Null turns off both the hide step and the restore step.
        /// </summary>
        protected virtual string[] StandardActionNamesToHide
        {
            get { return null; }
        }

        /// <summary>
        /// With restoreState false, it stores each listed action's current visibility and then sets
        /// it to show. With restoreState true, it puts the stored values back and clears the store.
        /// Only actions found in the container's tool strip provider are touched, not this
        /// control's own actions.
        /// </summary>
        private void _ShowStandardActions(bool show, bool restoreState)
        {
            string[] standardActionNamesToHide = StandardActionNamesToHide;
            if (standardActionNamesToHide == null)
            {
                return;
            }

            var toolStripProvider = InplaceFormCollectionContainer as IToolStripProvider;
            if (toolStripProvider == null)
            {
                return;
            }

            foreach (string actionName in standardActionNamesToHide)
            {
                var action = toolStripProvider.ActionManager.FindAction(actionName);
                if (action != null)
                {
                    if (restoreState)
                    {
                        bool state;
                        if (_StandardActionsShowStates.TryGetValue(actionName, out state))
                        {
                            action.Visible = state;
                        }
                    }
                    else
                    {
                        _StandardActionsShowStates[actionName] = action.Visible;
                        action.Visible = show;
                    }
                }
            }
            
            if (restoreState)
            {
                _StandardActionsShowStates.Clear();
            }
        }

        
        
		/// <summary>
		/// Lazily cast from the inplace form container. While the container is not a provider, the
		/// field stays null and the cast is retried on each read until the ICommandsExtension
		/// InstallCommands overload assigns a provider.
		/// </summary>
		protected virtual IToolStripProvider ToolStripProvider
		{
			get
			{
                return _ToolStripProvider ?? (_ToolStripProvider = InplaceFormCollectionContainer as IToolStripProvider);
            }
		}

		/// <summary>
		/// Created on first access, so reading it never yields null. Dispose releases the manager,
		/// and Shutdown only clears its actions.
		/// </summary>
		protected ActionManager _ActionManager
		{
			get
			{
			    return _ActionManagerInternal ?? (_ActionManagerInternal = new ActionManager());
			}
		}

        protected bool CommandsInstalled
        {
			get { return _CommandsInstalled; }
		}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IActionManager ActionManager
		{
			get { return _ActionManager; }
		}

        /// <summary>
        /// Keeps the report-print action in step with the form's state: it is shown only when
        /// IsReportingAvalible is true and enabled only for an object that has already been saved.
        /// </summary>
        protected virtual void UpdateActionsButtons()
        {
            var loadReport = _FindActionByName(ActionReportPrintName);
            if (loadReport != null)
            {
                loadReport.Visible = IsReportingAvalible;
                loadReport.Enabled = !IsNew;
            }
        }

        private IAction _FindActionByName(string name)
     	{
     		if (_ActionManager == null)
     		{
     			return null;
     		}
            
     		return _ActionManager.FindAction(name);
     	}


		/// <summary>
		/// Returns null until commands are installed. After that it builds the menu once from the
		/// current actions and caches it until Shutdown disposes it, so actions added later do not
		/// appear.
		/// </summary>
		public virtual ContextMenuStrip ActionsContextMenuStrip
        {
			get
			{
                if (!CommandsInstalled)
                {
                    return null;
                }

			    if (_ContextMenuStrip == null)
			    {
			        _ContextMenuStrip = new ContextMenuStrip();
                    FontApplier.ApplyFont(_ContextMenuStrip);

			        // Runs of separators collapse into one, and a separator at the first or last
			        // action index is dropped. Example: actions [sep, A, sep, sep, B, sep] produce
			        // A, sep, B. Actions with empty text are skipped entirely.
			        bool previousIsSeparator = false;
			        for (int i = 0; i < _ActionManager.Actions.Length; i++)
			        {
			            var action = _ActionManager.Actions[i];
			            if (action.IsSeparator)
			            {
			                if (!previousIsSeparator)
			                {
			                    previousIsSeparator = true;
			                    if (i != 0 && i != _ActionManager.Actions.Length - 1)
			                    {
			                        _ContextMenuStrip.Items.Add(action.CreateToolStripSeparator());
			                    }
			                }
			            }
			            else
			            {
			                previousIsSeparator = false;
			                if (!string.IsNullOrEmpty(action.Text))
			                {
			                    var menuAction = action as IMenuAction;
			                    var item = menuAction != null
			                                   ? new MenuStripItemHolder(menuAction).MenuItem
			                                   : action.CreateToolStripMenuItem();

			                    // A merge index of -1 appends the item. Any other index inserts it
			                    // at that position clamped to the current item count; for example,
			                    // index 7 with 3 items already present goes to position 3.
			                    if (item.MergeIndex == -1)
			                    {
			                        _ContextMenuStrip.Items.Add(item);
			                    }
			                    else
			                    {
			                        int c = _ContextMenuStrip.Items.Count;

			                        int mergeIndex = item.MergeIndex;
			                        if (mergeIndex > c)
			                        {
			                            mergeIndex = c;
			                        }
			                        _ContextMenuStrip.Items.Insert(mergeIndex, item);
			                    }
			                }
			            }
			        }

			        // Removes separators left at the end, for example when the actions after the
			        // last separator were all skipped for having no text.
			        while (_ContextMenuStrip.Items.Count > 0)
			        {
			            var lastItem = _ContextMenuStrip.Items[_ContextMenuStrip.Items.Count - 1];
			            if (!(lastItem is ToolStripSeparator))
			            {
			                break;
			            }
			            _ContextMenuStrip.Items.RemoveAt(_ContextMenuStrip.Items.Count - 1);
			        }
			    }

			    return _ContextMenuStrip;
			}
        }

        /// <summary>
        /// Setting the flag makes Shutdown call UninitializeActionsButtons later.
        /// </summary>
        protected virtual void InitializeActionsButtons()
	    {
	        _ActionsButtonsInitialized = true;
	        if (IsReportingAvalible)
	        {
	            LoadActionForCreateReports();
	        }
        }

        protected virtual void UninitializeActionsButtons()
        { }

        /// <summary>
        /// Используется для проверки возможности открытия формы отчетов по объекту для <see cref="LoadActionForCreateReports()"/>
        /// </summary>
        protected virtual bool IsReportingAvalible
        {
            get { return false; }
        }

        private void LoadActionForCreateReports()
        { }

        /// <summary>
        /// Reached through ActionPerform with the report-print action name. The user may choose
        /// several templates, and each chosen template is printed in turn.
        /// </summary>
        private void _ReportPrint_Perform()
        {
            var templateOIDs = ChooseReportForObject(SelectionModeEnum.MultiSelect);
            if (templateOIDs == null || templateOIDs.Length == 0)
            {
                return;
            }

            // Empty or unspecified OIDs returned by the chooser are skipped.
            foreach (var tempOID in templateOIDs)
            {
                if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified(tempOID))
                {
                    PrintReportForObject(tempOID);
                }
            }
        }

	    /// <summary>
	    /// Called from Activate only before the first activation of an initialized object. The
	    /// buttons and holders it creates are reused by every InstallCommands call until Shutdown
	    /// disposes them.
	    /// </summary>
	    protected virtual void InstallActionsButtonsToToolbar()
	    {
			 InitializeActionsButtons();

			 foreach (IAction action in _ActionManager.Actions)
			 {
				 if (action.VisibleInToolbar)
				 {
					 ToolStripItem toolstripbutton =
						 ToolStripItemHelper.CrateToolStripSplitButton(action);
					 _ToolbarButtons.Add(toolstripbutton);
				 }

				 var menuAction = action as IMenuAction;
				 if (menuAction != null)
				 {
					 _MenuStripItemHolders.Add(new MenuStripItemHolder(menuAction));
				 }
			 }
        }

        /// <summary>
        /// Attempts to convert the attribute tag to the attribute name
        /// </summary>
        /// <param name="tag">The <paramref name="tag" /> is a tag of an attribute that
        /// is intended to be converted to an name of that attribute</param>
        /// <param name="name">A name of an attribute with the specified tag</param>
        /// <returns>True, if the attribute tag is found out</returns>
        protected virtual bool TryTagToName(TPropertyTag tag, out string name)
        {
        	// Throws when no object is loaded. When the object's category has no attribute for the
        	// tag, it returns false and leaves the name empty.
        	if (ObjectHolder == null)
        	{
				throw new InvalidOperationException();
        	}

        	name = string.Empty;

        	IAttributeDescriptionHolder attributeDescription = ObjectHolder.Category[tag];
			if (attributeDescription == null)
			{
				return false;
			}

        	name = attributeDescription.Name;

        	return true;
        }

		/// <summary>
		/// Converts the attribute tag to the attribute name
		/// </summary>
		/// <param name="tag">The <param ref="tag" /> is a tag of an attribute that
		/// is intended to be converted to an name of that attribute</param>
		/// <returns>A name of an attribute with the specified tag or string representation of
		/// the specified tag</returns>
		protected virtual string TagToName(TPropertyTag tag)
		{
			// Falls back to the converter's string form of the tag, so an attribute missing from
			// the category still gets a distinct dictionary key.
			string name;
			if (!TryTagToName(tag, out name))
			{
				return ApplicationServer.Converters.PropertyTag.ToString(tag);
			}
			return name;
		}

		/// <summary>
		/// Gets the count of visible items
		/// </summary>
		/// <param name="items">Items collection</param>
		/// <returns>The count of visible items</returns>
		public static int GetVisibleItemsCount(ToolStripItemCollection items)
		{
		    int count = 0;

            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Visible)
                {
                    count++;
                }
            }

            return count;
		}

		/// <summary>
		/// Merges the prepared toolbar buttons and menu items into the container's main tool strip
		/// and main menu. It does nothing when there is no main tool strip, and does nothing a
		/// second time while commands are marked installed.
		/// </summary>
		protected virtual void InstallCommands()
		{
			if (ToolStripProvider == null || ToolStripProvider.MainToolStrip == null)
				return;

			// ReSharper disable EmptyGeneralCatchClause
			try
			{
				// After the first installation, later activations return here, so items are not
				// added twice.
				if (ToolStripProvider == null || CommandsInstalled)
					return;

			    if (ToolStripProvider.MainToolStrip != null)
			    {
			        // Buttons with a merge index of -1 are appended first. The rest are grouped by
			        // merge index and inserted in ascending order, each at its index clamped to
			        // the strip's current length. Example: with 4 items on the strip, buttons with
			        // indexes 2 and 9 land at positions 2 and then 5.
			        var mergeGroups = new SortedDictionary<int,List<ToolStripItem>>();
			        foreach (var item in _ToolbarButtons)
			        {
			            if (item.MergeIndex == -1)
			            {
			                ToolStripProvider.MainToolStrip.Items.Add(item);
			            }
			            else
			            {
			                List<ToolStripItem> itemsList;
			                if (!mergeGroups.TryGetValue(item.MergeIndex, out itemsList))
			                {
			                    itemsList = new List<ToolStripItem>();
			                    mergeGroups.Add(item.MergeIndex, itemsList);
			                }
			                itemsList.Add(item);
			            }
			        }

			        foreach (var mergeGroup in mergeGroups)
			        {
			            foreach (var item in mergeGroup.Value)
			            {
			                int count = ToolStripProvider.MainToolStrip.Items.Count;

			                int mergeIndex = item.MergeIndex;
			                if (mergeIndex > count)
			                {
			                    mergeIndex = count;
			                }
			                ToolStripProvider.MainToolStrip.Items.Insert(mergeIndex, item);
			            }
			        }
			    }

			    // Without a main menu, only the toolbar part is done, and the finally block still
			    // marks commands as installed.
			    if (ToolStripProvider.MainMenu == null) return;

			    // Menu holders are grouped by MenuMergeIndex in ascending order and placed under
			    // the drop-down resolved from their MenuPath. As with the toolbar, -1 appends and
			    // other indexes are clamped to the drop-down's current item count.
			    var menuStripMergeGroups = new SortedDictionary<int, List<MenuStripItemHolder>>();
			    foreach (var item in _MenuStripItemHolders)
			    {
			        List<MenuStripItemHolder> itemsList;
			        if (!menuStripMergeGroups.TryGetValue(item.MenuAction.MenuMergeIndex, out itemsList))
			        {
			            itemsList = new List<MenuStripItemHolder>();
			            menuStripMergeGroups.Add(item.MenuAction.MenuMergeIndex, itemsList);
			        }
			        itemsList.Add(item);
			    }

			    foreach (var menuStripMergeGroup in menuStripMergeGroups)
			    {
			        foreach (var item in menuStripMergeGroup.Value)
			        {
			            var parentMenu = ToolStripItemHelper.FindOrCreateMenuPath(
			                ToolStripProvider.MainMenu, item.MenuAction.MenuPath);
			            // A holder whose menu path resolves to no parent is skipped.
			            if (parentMenu == null) continue;

			            var toolStripItem = item.MenuItem;

			            if (item.MenuAction.MenuMergeIndex == -1)
			            {
			                parentMenu.DropDownItems.Add(toolStripItem);
			            }
			            else
			            {
			                int count = parentMenu.DropDownItems.Count;

			                int mergeIndex = item.MenuAction.MenuMergeIndex;
			                if (mergeIndex > count)
			                {
			                    mergeIndex = count;
			                }
			                parentMenu.DropDownItems.Insert(mergeIndex, toolStripItem);
			            }
			        }
			    }

			    // Each top-level menu is made visible only while it has drop-down items, so empty
			    // top-level menus stay hidden.
			    foreach (ToolStripMenuItem item in ToolStripProvider.MainMenu.Items)
			    {
			        item.Visible = true;
			        if (item.DropDownItems.Count == 0)
			        {
			            item.Visible = false;
			        }
			    }
			}
			finally
			{
				// Set in finally so the installed state is recorded even when the body returns
				// early or throws.
				_CommandsInstalled = true;
			}
			// ReSharper restore EmptyGeneralCatchClause
		}

		/// <summary>
		/// Removes the same button and menu item instances that InstallCommands added. Menu items
		/// are looked up through the same path helper used to install them. The finally block
		/// clears the flag, so the next Activate installs the items again.
		/// </summary>
		protected virtual void UninstallCommands()
		{
            if (ToolStripProvider == null || ToolStripProvider.MainToolStrip == null)
                return;

			// ReSharper disable EmptyGeneralCatchClause
			try
			{
				if (ToolStripProvider == null || !CommandsInstalled)
					return;

                if (ToolStripProvider.MainToolStrip != null)
                {
                    foreach (ToolStripItem item in _ToolbarButtons)
                    {
                        ToolStripProvider.MainToolStrip.Items.Remove(item);
                    }
                }

                if (ToolStripProvider.MainMenu != null)
                {
                    foreach (MenuStripItemHolder item in _MenuStripItemHolders)
                    {
                        var parentMenu = ToolStripItemHelper.FindOrCreateMenuPath(
                            ToolStripProvider.MainMenu, item.MenuAction.MenuPath);

                        if (parentMenu != null)
                        {
                            var toolStripItem = item.MenuItem;
                            parentMenu.DropDownItems.Remove(toolStripItem);
                        }
                    }
                }
			}
			finally
			{
				_CommandsInstalled = false;
			}
			// ReSharper restore EmptyGeneralCatchClause
		}

		#endregion

		protected IAttributeDescriptionHolder ContextContainerAttribute
		{
			get { return _ContextContainerAttribute; }
		}

		public bool IsNew
		{
			get { return _IsNew; }
		}

		public Dictionary<string, object> ModifiedProperties
		{
			get { return _ModifiedProperties; }
		}

		protected Dictionary<string, object> DefaultProperties
		{
			get { return _DefaultProperties; }
		}

		/// <summary>
		/// The control itself is what the container hosts.
		/// </summary>
		public virtual Control Control
		{
			get { return this; }
		}
		public virtual void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			InplaceFormView = inplaceFormView;
		}

		/// <summary>
		/// Order matters here. The first activation builds the action buttons; every activation
		/// merges them into the container, hides the standard actions and refreshes the action
		/// states. The first activation also runs ActivateRoutine before _Activated is set, and
		/// every activation ends by raising ContextChanged.
		/// </summary>
		public virtual void Activate()
		{
			if (!Activated)
			{
				InstallActionsButtonsToToolbar();
			}

			InstallCommands();

			// Created at most once per activation and disposed in Deactivate. It reads
			// ViewContext, which only the ICommandsExtension InstallCommands overload sets.
			if (InstallCommandsExtensions && _CommandsExtSupport == null)
			{
				_CommandsExtSupport = new CommandsExtSupport(
					this, ToolStripProvider, ViewContext.InplaceForm, ViewSite);
				_CommandsExtSupport.Append(this);
			}

			_ShowStandardActions(false, false);

			if (!Activated)
			{
                ActivateRoutine();
			    _Activated = true; 
            }

			UpdateActionsButtons();

			// ViewContext is read on every activation, so that InstallCommands overload must have
			// run before Activate.
			var contextChanged = new ContextEventArgs(ViewContext.InplaceForm, ViewSite);
			RaiseContextChanged(contextChanged);
		}

		/// <summary>
		/// Reading either property triggers the one-time subscription to the object site's events,
		/// so its value reflects whether the site accepted the subscription.
		/// </summary>
		protected virtual bool SupportsBeforeSave
		{
			get
			{
				_InitializeBeforeSaveDeleteEnvironment();
				return _SupportsBeforeSave;
			}
		}

		protected virtual bool SupportsBeforeDelete
		{
			get
			{
				_InitializeBeforeSaveDeleteEnvironment();
				return _SupportsBeforeDelete;
			}
		}

		private void _InitializeBeforeSaveDeleteEnvironment()
		{
			if (_InitializeBeforeSaveDeleteEnvironmentState)
			{
				return;
			}

			// The finally block marks initialization as done even after a failure, so it is not
			// retried until Shutdown resets the state flag.
			try
			{
				var objectSite2 = _ObjectSite as IObjectSite2;
				_SupportsBeforeSave = objectSite2 != null;
				if (_SupportsBeforeSave)
				{
					try
					{
						objectSite2.BeforeSave += objectSite2_BeforeSave;
					}
					catch (NotSupportedException)
					{
						// A site that throws NotSupportedException on subscription is treated as
						// not supporting BeforeSave; the same rule applies to BeforeDelete below.
						_SupportsBeforeSave = false;
					}
				}

				var objectSite3 = _ObjectSite as IObjectSite3;
				_SupportsBeforeDelete = objectSite3 != null;
				if (_SupportsBeforeDelete)
				{
					try
					{
						objectSite3.BeforeDelete += objectSite3_BeforeDelete;
					}
					catch (NotSupportedException)
					{
						_SupportsBeforeDelete = false;
					}
				}
			}
			finally
			{
				_InitializeBeforeSaveDeleteEnvironmentState = true;
			}
		}

        /// <summary>
        /// Runs once per initialized object from Activate. It subscribes to BeforeSave and
        /// BeforeDelete, renews the lock manager's user-activity status, and records whether the
        /// object is new. That last value decides whether the form is reopened after its save
        /// completes.
        /// </summary>
        protected virtual void ActivateRoutine()
        {
			_InitializeBeforeSaveDeleteEnvironment();
            Session.LockUIManager.RenewUserActivityStatus();

			_NeedReloadForm = IsNew;
        }

		private void objectSite3_BeforeDelete(object sender, EventArgs e)
		{
			BeforeDelete();
		}

		private void objectSite2_BeforeSave(object sender, EventArgs e)
		{
			BeforeSave();
		}

		/// <summary>
		/// Hook called from the object site's BeforeDelete event, but only when the site accepted
		/// the subscription. BeforeSave below works the same way.
		/// </summary>
		protected virtual void BeforeDelete()
		{
		}

		protected virtual void BeforeSave()
		{
		}

		/// <summary>
		/// Undoes what each Activate call does: it removes merged items, disposes the commands
		/// extension and restores the standard actions. Action buttons and first-activation state
		/// are kept for the next Activate.
		/// </summary>
		public virtual void Deactivate()
		{
			UninstallCommands();

            if (_CommandsExtSupport != null)
            {
                _CommandsExtSupport.Dispose();
                _CommandsExtSupport = null;
            }

			_ShowStandardActions(false, true);
		}

        public virtual void SetInplaceFormContainer(IInplaceFormCollectionContainer inplaceFormCollectionContainer)
		{
			_InplaceFormCollectionContainer = inplaceFormCollectionContainer;
		}

        /// <summary>
        /// The setter ignores its value, so the icon always comes from FormIconFromCategoryIcon.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Icon FormIcon
        {
			get { return FormIconFromCategoryIcon; }
            set
            {
			}
        }

        /// <summary>
        /// Chooses the icon in this order: the single category named by the form's info; otherwise,
        /// when the form names more than two categories and none of them is the object's own, the
        /// one parent category they share; otherwise the object's own category. Returns null when
        /// no object is loaded.
        /// </summary>
        protected Icon FormIconFromCategoryIcon
        {
			get
			{
				if (ObjectHolder == null)
				{
					return null;
				}

				if (InplaceFormCollectionContainer != null && !string.IsNullOrEmpty(FormUniqueName))
				{
					var formView = InplaceFormCollectionContainer.GetFormView(FormUniqueName);
					if (formView != null)
					{
						var formInfo = formView.FormInfo;
						if (formInfo != null)
						{
							string[] stringCategories = ((IExtensionContextInfo)formInfo).CategoryNames;
							if (stringCategories != null)
							{
								// Exactly one non-empty category name picks that category's icon
								// directly, provided the session can find it.
								if (stringCategories.Length == 1 && !string.IsNullOrEmpty(stringCategories[0]))
								{
									ICategoryDescriptionHolder[] categories = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.FindCategories(stringCategories);
									if (categories != null && categories.Length != 0 && categories[0] != null)
									{
										
											return
											IconManager.GetIcon(
											IconManager.GetIconIndex(((ISessionHolder)ObjectHolder).Session, categories[0], IconManager.IconTypes.CategoryObject));
									}
								}
                                // Example: the form lists {A, B, C}, the object's category is D,
                                // and D's parents are {B, X}. The intersection is {B}, so B's icon
                                // is used. A form listing exactly two categories never reaches
                                // this branch.
                                if (stringCategories.Length > 2 && !Dravodor.TemplateLibrary.Sets.Intersects(stringCategories, new string[] { ObjectHolder.Category.Name }))
                                {
                                    ICategoryDescriptionHolder[] parents = ObjectHolder.Category.ParentCategories;

                                    List<string> parentCatNames = new List<string>();

                                    for (int i = 0; i < parents.Length; i++)
                                    {
                                        if (parents[i] != null)
                                        {
                                            parentCatNames.Add(parents[i].Name);
                                        }
                                    }

                                    List<string> intersections = Dravodor.TemplateLibrary.Sets.Intersect(stringCategories, parentCatNames);
                                    if(intersections != null && intersections.Count == 1 && intersections[0] != null)
                                    {
                                        ICategoryDescriptionHolder[] categories = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.FindCategories(new string[] {intersections[0]} );
                                        if (categories != null && categories.Length != 0 && categories[0] != null)
                                        {
                                            return IconManager.GetIcon(
                                                IconManager.GetIconIndex(((ISessionHolder)ObjectHolder).Session, categories[0], IconManager.IconTypes.CategoryObject));
                                        }
                                    }
                                }
							}
						}
					}
				}

                // Fallback reached whenever none of the form-category rules produced an icon.
                return IconManager.GetIcon(IconManager.GetIconIndex(((ISessionHolder)ObjectHolder).Session, ObjectHolder.Category, IconManager.IconTypes.CategoryObject));
			}
        }

		protected virtual string FormUniqueName
		{
			get
			{
				if (InplaceFormView != null && InplaceFormView.FormInfo != null)
				{
					return ((IExtensionContextInfo) InplaceFormView.FormInfo).UniqueName;
				}
				return null;
			}
		}

        public virtual void SetSite(IViewSite viewSite)
        {
			_ViewSite = viewSite;
        }

		private IFormManager _FormManager;
		private bool _DisposeFormManager;

		/// <summary>
		/// Lazily resolved. It prefers the form manager of the browser form that hosts the view
		/// site, falls back to the session's view site context form, and otherwise creates a new
		/// manager. It stays null while no view site is set.
		/// </summary>
		public IFormManager FormManager
		{
			get
			{
				if (_FormManager == null && ViewSite != null)
				{
					var browserForm = ViewSite.ContextForm as IBrowserForm;
					if (browserForm == null)
					{
						browserForm = ((ISessionHolder)ObjectHolder).Session.ViewSite.ContextForm as IBrowserForm;
					}

					if (browserForm != null)
					{
						_FormManager = browserForm.FormManager;
					}
					else
					{
						// A manager created here is owned: QueryShutdown consults it and Shutdown
						// shuts it down. A manager borrowed from a browser form is left to that
						// form.
						_FormManager = ViewSite.CreateFormManager();
						_DisposeFormManager = true;
					}
				}
				return _FormManager;
			}
			// Assigning a manager does not change the ownership flag.
			set { _FormManager = value; }
		}

		/// <summary>
		/// An owned form manager is asked first, and it can veto the close. On Close with unsaved
		/// changes the user chooses: Yes saves and returns UserWantSaveChanges, No discards and returns
		/// UserWantForgetChanges, and Cancel aborts. SaveChanges mode saves without asking.
		/// </summary>
		public virtual ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
		{
			if (_FormManager != null && _DisposeFormManager && _FormManager.QueryShutdown(shutdownMode) == ShutdownStatus.UserCancel)
			{
				return ShutdownStatus.UserCancel;
			}

			var result = ShutdownStatus.Done;
			// Shutdown modes other than QuerySaveChanges and SaveChanges, such as ForgetChanges,
			// leave the edits in place and return Done.
			if (Dirty)
			{
				if (shutdownMode == ShutdownMode.QuerySaveChanges)
				{
					switch (System.Windows.Forms.MessageBox.Show(
                        this,
                        String.Format(SaveChangesQuestion, CurrentDisplayName),
						MessageBoxCaption,
						MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Warning))
					{
						case DialogResult.Yes:
							// A failed save reports UserCancel so the form stays open with its
							// edits.
							if (ObjectSite.SaveObject() == ActionStatus.Failed)
							{
								return ShutdownStatus.UserCancel;
							}
							result = ShutdownStatus.UserWantSaveChanges;
							break;
						case DialogResult.No:
							result = ShutdownStatus.UserWantForgetChanges;
							break;
						case DialogResult.Cancel:
							return ShutdownStatus.UserCancel;
					}
				}
				else if (shutdownMode == ShutdownMode.SaveChanges && ObjectSite.SaveObject() == ActionStatus.Failed)
				{
					return ShutdownStatus.UserCancel;
				}
			}
			
            return result;
		}

		/// <summary>
		/// Releases this form's resources and then resets it to an empty state. The order matters:
		/// the context menu, action buttons and owned form manager go first, then BeforeShutdown is
		/// raised while the object holder and site are still set, then the event subscriptions and
		/// fields are cleared, and finally AfterShutdown is raised. It does not reset the
		/// commands-installed flag, which only Deactivate clears.
		/// </summary>
		public virtual void Shutdown()
		{
			Disposable.TryDisposeAndClear(ref _ContextMenuStrip);

			if (_ActionsButtonsInitialized)
			{
				_ActionsButtonsInitialized = false;
				UninitializeActionsButtons();
			}


			_ContextContainerAttribute = null;


			if (_ActionManagerInternal != null)
			{
			    _ActionManagerInternal.Clear();    
			}

			if (_FormManager != null && _DisposeFormManager)
			{
				_FormManager.Shutdown();
				_FormManager = null;
			}

			// Handlers receive a new CancelEventArgs here, because EventArgs.Empty is not one, and
			// its Cancel value is not read afterwards.
			RaiseBeforeShutdown(EventArgs.Empty);

			if (_SupportsBeforeSave)
			{
				var objectSite2 = _ObjectSite as IObjectSite2;
				if (objectSite2 != null)
				{
					try
					{
						objectSite2.BeforeSave -= objectSite2_BeforeSave;
					}
					catch (NotSupportedException)
					{
					}
				}
			}

			if (_SupportsBeforeDelete)
			{
				var objectSite3 = _ObjectSite as IObjectSite3;
				if (objectSite3 != null)
				{
					try
					{
						objectSite3.BeforeDelete -= objectSite3_BeforeDelete;
					}
					catch (NotSupportedException)
					{
					}
				}
			}

			// Clearing these flags lets the next activation subscribe to the events of whatever
			// site the next Init supplies.
			_SupportsBeforeSave = false;
			_SupportsBeforeDelete = false;
			_InitializeBeforeSaveDeleteEnvironmentState = false;


			_IsNew = false;
			_Activated = false;
			_ObjectHolder = null;
			_ObjectSite = null;

			// Clear is the hook for derived classes; Dispose calls it too.
			Clear();

            // _ActionManager creates a manager if none exists, so this call never sees null.
            _ActionManager.Clear();

            foreach (var toolbarButton in _ToolbarButtons)
            {
                toolbarButton.Dispose();
            }
            _ToolbarButtons.Clear();

			foreach (var menuStripItemsHolder in _MenuStripItemHolders)
			{
				menuStripItemsHolder.Dispose();
			}
			_MenuStripItemHolders.Clear();

			if (ModifiedProperties != null)
			{
				ModifiedProperties.Clear();
			}
			if (DefaultProperties != null)
			{
				DefaultProperties.Clear();
			}

			// Raised last, after all state, ModifiedProperties and DefaultProperties included, has
			// been cleared.
			RaiseAfterShutdown(EventArgs.Empty);
		}

		private static readonly object _BeforeShutdownKey = new object();

		public virtual event CancelEventHandler OnBeforeShutdown
		{
			add { Events.AddHandler(_BeforeShutdownKey, value); }
			remove { Events.RemoveHandler(_BeforeShutdownKey, value); }
		}

		protected virtual void RaiseBeforeShutdown(EventArgs e)
		{
			// Handlers receive e itself when it is a CancelEventArgs, and a fresh one otherwise.
			var handler = (CancelEventHandler)Events[_BeforeShutdownKey];
			if (handler != null)
			{
				handler(this, e as CancelEventArgs ?? new CancelEventArgs());
			}
		}

		private static readonly object _AfterShutdownKey = new object();

		public virtual event EventHandler OnAfterShutdown
		{
			add { Events.AddHandler(_AfterShutdownKey, value); }
			remove { Events.RemoveHandler(_AfterShutdownKey, value); }
		}

		protected virtual void RaiseAfterShutdown(EventArgs e)
		{
			RaiseEvent(_AfterShutdownKey, e);
		}

		#region IPersistObject implementation

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsNewObject
		{
			get { return IsNew; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool Dirty
		{
			get
			{
				// The null check covers a disposed control, whose dictionary has been set to null.
				return ModifiedProperties != null && ModifiedProperties.Count != 0;
			}
		}

		public virtual void InitNewObject(IObjectHolder newObject,
			IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			// Initializes in creation mode. When ReloadFormAfterSave is true, it also hooks
			// AfterSaveCompleted on the container's object site; the handler unhooks itself on its
			// first call.
			_ContextContainerAttribute = contextContainerAttribute;
			Init(
				newObject, objectSite, true);
            
			if (ReloadFormAfterSave)
			{
				var objectSite2 = InplaceFormCollectionContainer.ObjectSite as IObjectSite2;
				if (objectSite2 != null)
				{
					objectSite2.AfterSaveCompleted += objectSite2_AfterSaveCompleted;
				}
			}
		}

		public virtual void LoadObject(IObjectHolder loadedObject,
			IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			if (loadedObject == null)
				throw new ArgumentNullException("loadedObject");

			if (objectSite == null)
				throw new ArgumentNullException("objectSite");

			_ContextContainerAttribute = contextContainerAttribute;
			// Stores the container attribute before Init so that the selection indexer can return
			// it.
			Init(loadedObject, objectSite, false);
		}

		protected virtual void Init(IObjectHolder objectHolder,
			IObjectSite objectSite, bool creation)
		{
			// Sets _Activated to false so the next Activate reruns first-activation work for this
			// object, then updates the container's view icon and caption.
			_ObjectHolder = objectHolder;
			_ObjectSite = objectSite;
			_IsNew = creation;
			_Activated = false;

			if (FormUniqueName != null && InplaceFormCollectionContainer != null)
			{
				var formView = InplaceFormCollectionContainer.GetFormView(FormUniqueName);
				if (Control != null && InplaceFormCollectionContainer != null && formView != null)
				{
					if (FormIcon != null)
					{
						formView.Icon = FormIcon;
					}
					// A new object's caption is set only when CreationFormText is non-empty, and a
					// loaded object's only when FormText is non-empty. In both cases the caption
					// comes from Text.
					if (IsNew)
					{
						if (!string.IsNullOrEmpty(CreationFormText))
						{
							formView.Caption = Text;
						}
					}
					else
					{
						if (!string.IsNullOrEmpty(FormText))
						{
							formView.Caption = Text;
						}
					}
				}
			}

		}

		/// <summary>
		/// Disables, rather than hides, every other view in the container, matching views by unique
		/// name.
		/// </summary>
		protected virtual void HideAllButMe()
		{

			foreach (IInplaceFormView formView in InplaceFormCollectionContainer)
			{
				if (!string.Equals(formView.FormUniqueName, FormUniqueName))
				{
					formView.Enabled = false;
				}
			}
		}
		
		public override string Text
		{
			get
			{
				string formText = FormText;
				try
				{
					// A new object shows CreationFormText. Otherwise an empty FormText shows the
					// current display name, and a non-empty one is used as a format string: "Card:
					// {0}" with the name "Box 12 - Container" gives "Card: Box 12 - Container". A
					// malformed format string is returned unformatted.
					return IsNew ? CreationFormText : string.IsNullOrEmpty(formText) ? CurrentDisplayName : string.Format(formText, CurrentDisplayName);
				}
				catch (FormatException)
				{
					return formText;
				}
			}
			set
			{
				base.Text = value;
			}
		}
		/// <summary>
		/// An exception from SaveAllowed is shown as a warning with its message and counts as not
		/// allowed.
		/// </summary>
		public virtual bool CanSave
		{
			get
			{
				try
				{
					return SaveAllowed;
				}
				catch (Exception ex)
				{
					ShowWarning(ex.Message);
				}

				return false;
			}
		}

		protected virtual bool SaveAllowed
		{
			get { return true; }
		}

		/// <summary>
		/// DefaultProperties are written onto the object on every call, and ModifiedProperties only
		/// when the form is dirty, through SaveRoutine. Modified values are written second, so they
		/// win over defaults for the same key. It returns Done in both cases.
		/// </summary>
		public virtual ActionStatus Save()
		{
			_ProcessPropertiesDictionary(DefaultProperties);
			if (!Dirty)
			{
				return ActionStatus.Done;
			}

			SaveRoutine();

			return ActionStatus.Done;
		}

		/// <summary>
		/// Keys starting with "0x" are parsed and validated as property tags; any other key is
		/// looked up as an attribute name. A null value deletes the stored value, keys with no
		/// property holder are skipped, and the dictionary itself is not changed.
		/// </summary>
		private void _ProcessPropertiesDictionary(Dictionary<string, object> map)
		{
			foreach (var pair in map)
			{
				IObjectPropertyHolder propertyHolder;
				if (pair.Key.StartsWith("0x"))
				{
					var propertyTag = ApplicationServer.Converters.PropertyTag.FromString(pair.Key);
					ApplicationServer.Converters.PropertyTag.Validate(propertyTag);
					propertyHolder = ObjectHolder[propertyTag];
				}
				else
				{
					propertyHolder = ObjectHolder[pair.Key];
				}

				if (propertyHolder != null)
				{
					if (pair.Value == null)
					{
						propertyHolder.DeleteValue();
					}
					else
					{
						propertyHolder.Value = pair.Value;
					}
				}
			}
		}

		/// <summary>
		/// Derived classes can override this to write edits differently; the base only applies
		/// ModifiedProperties to the object.
		/// </summary>
		protected virtual void SaveRoutine()
		{
            _ProcessPropertiesDictionary(ModifiedProperties);
		}

		/// <summary>
		/// Called after the container has saved. It drops all pending and default values, turns a
		/// new object into a saved one, and refreshes the action states if the form is active.
		/// </summary>
		public virtual void SaveCompleted()
		{
			ModifiedProperties.Clear();
			DefaultProperties.Clear();
			_IsNew = false;

			if (Activated)
			{
				UpdateActionsButtons();
			}
		}

		/// <summary>
		/// Only objects that have already been saved can be deleted.
		/// </summary>
		public virtual bool DeleteAllowed
		{
			get { return !IsNew; }
		}

		public virtual bool IsDeleteUserInteractive
		{
			get { return false; }
		}

		public virtual bool IsCanSaveUserInteractive
        {
            get { return false; }
        }

        /// <summary>
        /// Asks for confirmation only when IsDeleteUserInteractive is true; a "No" answer returns
        /// Failed. Any exception from the prompt or from DeleteRoutine is shown to the user and
        /// also returns Failed.
        /// </summary>
        public ActionStatus Delete()
        {
            try
            {
                if (IsDeleteUserInteractive)
                {
                    if (
                        System.Windows.Forms.MessageBox.Show(
                            this, String.Format(DeleteConfirmation, CurrentDisplayName),
                            MessageBoxCaption,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return ActionStatus.Failed;
                    }
                }

                return DeleteRoutine();
            }
            catch (Exception exception)
            {
                ShowException(exception);
                return ActionStatus.Failed;
            }
        }

        /// <summary>
        /// The base removes nothing and reports success; derived classes supply the actual
        /// deletion.
        /// </summary>
        protected virtual ActionStatus DeleteRoutine()
		{
			return ActionStatus.Done;
		}

		/// <summary>
		/// This method is called by window container after the deletion operation
		/// </summary>
		public virtual void DeleteCompleted()
		{
			if (Activated)
			{
				UpdateActionsButtons();
			}
		}

		/// <summary>
		/// Override this method to free the resources, occupied by this object
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Once _ModifiedProperties is set to null, Dirty returns false for the rest of the
			// control's life.
			if (disposing)
			{

				if (_ActionManagerInternal != null)
				{
					_ActionManagerInternal.Dispose();
					_ActionManagerInternal = null;
				}

				_FormManager = null;

				if (ModifiedProperties != null)
				{
					ModifiedProperties.Clear();
				}
				_ModifiedProperties = null;
				_ObjectHolder = null;
				if (DefaultProperties != null)
				{
					DefaultProperties.Clear();
					_DefaultProperties = null;
				}

				Clear();

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Hook for derived classes to drop their own state; both Shutdown and Dispose call it.
		/// </summary>
		protected virtual void Clear()
		{

		}

		/// <summary>
		/// Appends the category's display name unless the object name already contains it, using a
		/// case-sensitive match. Example: "Box 12" in category "Container" gives "Box 12 -
		/// Container", while "Container 5" is returned unchanged. An empty name becomes the
		/// localized WithoutName text.
		/// </summary>
		protected string _NormalizeDisplayName(string objectDisplayName)
		{
			if (String.IsNullOrEmpty(objectDisplayName))
			{
				return Properties.Resources.WithoutName;
			}

			if (ObjectHolder == null)
			{
				return objectDisplayName;
			}

			var normalizedName = objectDisplayName;
			var categoryDisplayName = ObjectHolder.Category.DisplayName;
			if (!objectDisplayName.Contains(categoryDisplayName))
			{
				normalizedName = string.Format("{0} - {1}", objectDisplayName, ObjectHolder.Category.DisplayName);
			}
			return normalizedName;
		}

		protected virtual string DisplayName
		{
			get
			{
				return _NormalizeDisplayName(ObjectHolder == null ? null : ObjectHolder.DisplayName);
			}
		}

		/// <summary>
		/// A display name in DefaultProperties takes precedence over one in ModifiedProperties.
		/// Null means neither holds one, and a non-string value also yields null.
		/// </summary>
		protected virtual string ModifiedDisplayName
		{
			get
			{
				object obj;
				if (DefaultProperties.TryGetValue(_DisplayNameAttributeName, out obj))
				{
					return obj as string;
				}

				if (ModifiedProperties.TryGetValue(_DisplayNameAttributeName, out obj))
				{
					return obj as string;
				}

				return null;
			}
		}

		/// <summary>
		/// Before activation only the stored name is used. After activation a pending display name
		/// edit, normalized the same way, takes its place, so captions and prompts reflect unsaved
		/// renames.
		/// </summary>
		protected virtual string CurrentDisplayName
		{
			get
			{
				if (!Activated)
				{
					return DisplayName;
				}

				var modifiedDisplayName = ModifiedDisplayName;
				if (modifiedDisplayName == null)
				{
					return DisplayName;
				}

				return _NormalizeDisplayName(modifiedDisplayName);
			}
		}

		private static readonly object _DirtyChangedKey = new object();

		public virtual event EventHandler DirtyChanged
		{
			add { Events.AddHandler(_DirtyChangedKey, value); }
			remove { Events.RemoveHandler(_DirtyChangedKey, value); }
		}

		protected virtual void RaiseDirtyChanged(EventArgs e)
		{
			RaiseEvent(_DirtyChangedKey, e);
		}

		#endregion IPersistObject implementation

		#region Data managment utilities

        /// <summary>
        /// Passes each item to Disposable.TryDisposeAndClearUnknown before emptying the list;
        /// FillComboBox relies on this for the object holders it adds.
        /// </summary>
        protected static void ClearComboBox(ComboBox comboBox)
        {
			if (comboBox == null || comboBox.Items.Count == 0)
			{
				return;
			}

            var items = comboBox.Items;
            for (int i = 0; i < items.Count; i++)
            {
                object item = items[i];
                Disposable.TryDisposeAndClearUnknown(ref item);
            }
            items.Clear();
        }

		/// <summary>
		/// Refills the box with the parent object's children under the hierarchy attribute, sorted
		/// by display name. The current text is kept across the refill, and the item for
		/// "Unspecified" comes first when firstUnspecified is true. The parent holder is disposed
		/// afterwards, while the child holders stay in the list.
		/// </summary>
		protected static void FillComboBox(ComboBox comboBox, IJalmeZoSession session, OID parentOID, string hierarchyAttributeName, bool firstUnspecified, params string[] fetchedAttributeNames)
		{
			if (comboBox == null)
				return;

			if (fetchedAttributeNames == null || fetchedAttributeNames.Length == 0)
			{
				fetchedAttributeNames = new[] { _DisplayNameAttributeName };
			}
            string curControlText = comboBox.Text;

			ClearComboBox(comboBox);

			var items = comboBox.Items;

			if (firstUnspecified)
			{
                items.Add(Properties.Resources.Unspecified);
			}

			using (IObjectHolder parentObjectHolder = session.OpenObject(parentOID))
            {
                //Восстановление выборки необходимого атрибута для IEnumerableContainer (Отмена предыдущей отложенной подгрузки)
                parentObjectHolder.ReSetFetchedAttributes(new string[] { hierarchyAttributeName });

				IterateContainer(parentObjectHolder[hierarchyAttributeName],
                    delegate(IObjectHolder objectHolder)
                    {
                        // IterateContainer is called without auto-disposal, so these holders
                        // remain usable as combo items until the next ClearComboBox.
                        items.Add(objectHolder);
                    },
                    fetchedAttributeNames);
            }

            comboBox.Text = curControlText;
		}

        protected static void SetComboBoxText(ComboBox comboBox, string text)
        {
            // A DropDownList box cannot take arbitrary text, so a match with the first item, such
            // as the "Unspecified" entry, selects index 0 instead. Any other text is assigned
            // directly.
            if (comboBox.DropDownStyle == ComboBoxStyle.DropDownList && comboBox.Items.Count > 0 &&
                comboBox.Items[0].ToString() == text)
            {
                comboBox.SelectedIndex = 0;
            }
            else
            {
                comboBox.Text = text;
            }
        }

		/// <summary>
		/// Matches items in list order: a raw OID, an ObjectDescriptor's OID, the "Unspecified"
		/// string when the OID is unspecified, or an object holder's Id. The first match is
		/// selected; with no match the selection is cleared to -1.
		/// </summary>
		protected static void SelectComboBoxItem(ComboBox comboBox, OID itemOID)
		{
			for (int i = 0; i < comboBox.Items.Count; i++)
			{
				var objectHolder = comboBox.Items[i] as IObjectHolder;

				if (objectHolder == null)
				{
                    if (comboBox.Items[i] is OID && ApplicationServer.Converters.OID.Equals((OID)comboBox.Items[i], itemOID))
					{
						comboBox.SelectedIndex = i;
						return;
					}

                    ObjectDescriptor objDescriptor = comboBox.Items[i] as ObjectDescriptor;
                    if (objDescriptor != null && ApplicationServer.Converters.OID.Equals(objDescriptor.OID, itemOID))
                    {
                        comboBox.SelectedIndex = i;
                        return;                        
                    }

                    string strVal = comboBox.Items[i] as string;
                    if (strVal != null && strVal == Properties.Resources.Unspecified
                        && ApplicationServer.Converters.OID.IsUnspecified(itemOID))
                    {
                        comboBox.SelectedIndex = i;
                        return;                        
                    }
				}
				else if (ApplicationServer.Converters.OID.Equals(objectHolder.Id, itemOID))
				{
					comboBox.SelectedIndex = i;
					return;
				}
			}

			comboBox.SelectedIndex = -1;
		}

		protected void SetDateTimePickerValue(DateTimePicker dateTimePicker, IObjectPropertyHolder propertyHolder, DateTime defaultValue)
		{
			// A missing or unset property shows the default date and, on a picker with a check
			// box, unchecks it, which ProcessDateTimeValueChanged later reads as deletion.
			if (propertyHolder == null || !propertyHolder.Exists)
			{
				dateTimePicker.Value = defaultValue;
				if (dateTimePicker.ShowCheckBox)
				{
					dateTimePicker.Checked = false;
				}
				return;
			}

            dateTimePicker.Value = propertyHolder.DateValue;

			if (dateTimePicker.ShowCheckBox)
			{
				dateTimePicker.Checked = true;
			}
		}	
		#endregion

		#region Show


		protected virtual void ShowException(Exception e)
		{
            ExceptionForm.ShowException(e, MessageBoxCaption);
        }

		protected virtual void ShowWarning(string message)
		{
			System.Windows.Forms.MessageBox.Show(message, MessageBoxCaption
				, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

        /// <summary>
        /// Sorts external-module failures into three messages. Connection failures report the
        /// module as not connected, missing-interface and unsupported-operation errors report the
        /// operation as unsupported, and anything else is wrapped with operationErrorMessage and
        /// shown as an exception.
        /// </summary>
        protected void ShowRetrievingExternalModuleInterfaceError(Exception exception
            , string externalModuleName, string unableToMessage, string operationDescription
            , string operationErrorMessage, bool retrievingError)
        {
            // Because && binds tighter than ||, a CORBA COMM_FAILURE or a SocketException always
            // counts as not connected; retrievingError only gates the argument exceptions.
            if (retrievingError && (exception is ArgumentException || exception is ArgumentNullException)
                || exception is omg.org.CORBA.COMM_FAILURE || exception is System.Net.Sockets.SocketException)
            {
                ShowWarning(string.Format(Resources.ExternalModuleNotConnected, externalModuleName) + unableToMessage);
                return;
            }

            if (exception is EXT.InterfaceRetrievingError || exception is omg.org.CORBA.BAD_OPERATION
                || exception is System.Runtime.Remoting.RemotingException)
            {
                ShowWarning(string.Format(Resources.ExternalModuleNotSupportOperation, externalModuleName
                    , operationDescription) + unableToMessage);
                return;
            }

            ShowException(new ApplicationException(operationErrorMessage, exception));
        }
        #endregion Show

        #region Events
        protected void RaiseEvent(object key, EventArgs eventArgs)
		{
			// The stored delegate is cast to EventHandler, so this only suits keys registered with
			// that type, such as AfterShutdown and DirtyChanged.
			var handler = (EventHandler)Events[key];
			if (handler != null)
			{
				handler(this, eventArgs);
			}
		}

		protected void RaiseDirtyChanged(bool oldDirty)
		{
			// oldDirty is not compared, so DirtyChanged fires after every processed change even
			// when Dirty did not flip.
			RaiseDirtyChanged(EventArgs.Empty);
		}
		#endregion Events

		#region Value changed
		protected virtual void ProcessObjectReferenceValueChanged(OID initialValueOID, ObjectReferenceValueEditorControl valueControl)
		{
            ProcessObjectReferenceValueChanged(initialValueOID, valueControl, valueControl.Attribute.Tag);
		}

        protected virtual void ProcessObjectReferenceValueChanged(OID initialValueOID, ObjectReferenceValueEditorControl valueControl, TPropertyTag tag)
        {
            // A null editor value is treated as a deletion; any other value must be an OID, or the
            // cast throws.
            if (valueControl.Value != null)
            {
                ProcessValueChanged(tag, initialValueOID, (OID)valueControl.Value);
            }
            else
            {
                ProcessValueDeleted(tag);
            }
        }

		/// <summary>
		/// Determines whether the object had modifications for the property or not. If such 
		/// a property does not changed, then this method returns the stored value or a value
		/// from DefaultProperties, otherwise, ModifiedProperties returned.
		/// </summary>
		/// <typeparam name="T">A value type the attribute has</typeparam>
		/// <param name="tag">An attribute tag</param>
		/// <returns>A value of the specified attribute</returns>
        protected virtual T GetCurrentValue<T>(TPropertyTag tag)
		{
			// The lookup order is pending edit, then the stored value, then the default. A null
			// pending entry, which means a pending delete, yields default(T); a value of another
			// type makes the cast throw InvalidCastException.
			object value;
			if (!ModifiedProperties.TryGetValue(TagToName(tag), out value))
			{
				IObjectPropertyHolder propertyHolder = ObjectHolder[tag];
				if (propertyHolder.Exists)
				{
					value = propertyHolder.Value;
				}
				else
				{
					DefaultProperties.TryGetValue(TagToName(tag), out value);
				}
			}

			if (value == null)
			{
				return default(T);
			}

			return (T)value;
		}

		public virtual void ProcessValueChanged<T>(TPropertyTag tag, T oldValue, T newValue)
		{
			// Converts the tag through TagToName, so callers using tags and callers using names
			// share the same dictionary entries.
			ProcessValueChanged(TagToName(tag), oldValue, newValue);
		}

        /// <summary>
        /// Checks the new value of the attribute with its old value and accordingly fills or clears
        /// the ModifiedProperties collection
        /// </summary>
        /// <typeparam name="T">A value type the attribute has</typeparam>
        /// <param name="attributeName">A name of the attribute, that is received from the caller.
        /// It may be informed explicitly or got by conversion of the attribute tag into string</param>
        /// <param name="oldValue">The old attribute value</param>
        /// <param name="newValue">The new attribute value</param>
		public virtual void ProcessValueChanged<T>(string attributeName, T oldValue, T newValue)
		{
			// The baseline is the default value when one exists, otherwise the caller's old value.
			// Example: stored "A" and the user types "B", so ModifiedProperties holds "B"; typing
			// "A" again removes the entry, and Dirty can become false.
			bool oldDirty = Dirty;

			object defaultValue;
			var valueAtStart = DefaultProperties.TryGetValue(attributeName, out defaultValue)
				? defaultValue
				: oldValue;
			// With a null baseline the new value is always recorded, even when it is null too.
			// Comparison uses object.Equals on the boxed values.
			if (valueAtStart != null && valueAtStart.Equals(newValue))
			{
				ModifiedProperties.Remove(attributeName);
			}
			else
			{
				ModifiedProperties[attributeName] = newValue;
			}

			RaiseDirtyChanged(oldDirty);
		}


        /// <summary>
        /// Checks the new value of the attribute with its old value and accordingly fills or clears
        /// the ModifiedProperties collection
        /// </summary>
        /// <typeparam name="T">A type, that must implement the IEquatable interface</typeparam>
        /// <param name="tag">The attribute tag</param>
        /// <param name="oldValue">The array of old values of the attribute</param>
        /// <param name="newValue">The array of new values of the attribute</param>
        public void ProcessValueChanged<T>(TPropertyTag tag, T[] oldValue, T[] newValue) where T : IEquatable<T>
		{
			ProcessValueChanged(TagToName(tag), oldValue, newValue);
		}

        /// <summary>
        /// Checks the new value of the attribute with its old value and accordingly fills or clears
        /// the ModifiedProperties collection
        /// </summary>
        /// <typeparam name="T">A type, that must implement the IEquatable interface</typeparam>
        /// <param name="attributeName">A name of the attribute, that is received from the caller.
        /// It may be informed explicitly or got by conversion of the attribute tag into string</param>
        /// <param name="oldValue">The array of old values of the attribute</param>
        /// <param name="newValue">The array of new values of the attribute</param>
        public void ProcessValueChanged<T>(string attributeName, T[] oldValue, T[] newValue) where T : IEquatable<T>
		{
			bool oldDirty = Dirty;

			object defaultValue;
			if (DefaultProperties.TryGetValue(attributeName, out defaultValue))
			{
				// A default value replaces the caller's old array as the baseline; it must be a
				// T[] or the cast throws.
				oldValue = (T[])defaultValue;
			}

            // When the arrays match under Arrays.Equals, the entry is dropped; otherwise the new
            // array is stored.
            if (Arrays.Equals(oldValue, newValue))
			{
				ModifiedProperties.Remove(attributeName);
			}
			else
			{
				ModifiedProperties[attributeName] = newValue;
			}

			RaiseDirtyChanged(oldDirty);
		}

        /// <summary>
        /// Clears the attribute value
        /// </summary>
        /// <param name="tag">The attribute tag</param>
        public void ProcessValueDeleted(TPropertyTag tag)
        {
            _ProcessValueDeleted(null, tag);
        }

        /// <summary>
        /// Clears the attribute value
        /// </summary>
        /// <param name="attributeName">A name of the attribute, that is received from the caller.
        /// It may be informed explicitly or got by conversion of the attribute tag into string</param>
        protected void ProcessValueDeleted(string attributeName)
        {
            _ProcessValueDeleted(attributeName, ApplicationServer.Converters.PropertyTag.Empty);
        }

        /// <summary>
        /// Decides whether clearing a field needs a pending delete. It stores a null marker only
        /// when there is something to clear, either a non-null default or an existing stored value;
        /// otherwise it drops any pending entry for the attribute. An empty name means the tag
        /// identifies the attribute.
        /// </summary>
        private void _ProcessValueDeleted(string attributeName, TPropertyTag tag)
		{
			bool oldDirty = Dirty;

			bool notExistsInDataObject = false;
			bool callFromTag = false;

            if (String.IsNullOrEmpty(attributeName))
            {
                attributeName = TagToName(tag);
                callFromTag = true;
            }

            object defaultValue;
			if (DefaultProperties.TryGetValue(attributeName, out defaultValue))
			{
				// Example: a default of 5 means Save would write 5, so deleting records a null
				// marker; a null default has nothing to undo, so the entry is removed.
				notExistsInDataObject = defaultValue != null;
			}
			else
			{
				IObjectPropertyHolder objectPropertyHolder = callFromTag
					? ObjectHolder[tag]
					: ObjectHolder[attributeName];
				// Without a default, only a value that actually exists on the object needs
				// deleting; a missing holder counts as nothing to delete.
				notExistsInDataObject = objectPropertyHolder != null && objectPropertyHolder.Exists;
			}

			if (notExistsInDataObject)
			{
				ModifiedProperties[attributeName] = null;
			}
			else
			{
				ModifiedProperties.Remove(attributeName);
			}
			RaiseDirtyChanged(oldDirty);
		}

        protected void ProcessStringValueChanged(Control control, TPropertyTag tag)
        {
            ProcessStringValueChanged(control, TagToName(tag));
        }

        protected void ProcessStringValueChanged(Control control, string attributeName)
		{
            ProcessStringValueChanged(control.Text, attributeName);
		}

        protected bool IsValueChanged(string attributeName)
        {
            return ModifiedProperties.ContainsKey(attributeName);
        }

        protected bool IsValueChanged(TPropertyTag attributeTag)
        {
            return IsValueChanged(TagToName(attributeTag));
        }

        public void ProcessStringValueChanged(string value, TPropertyTag attributeTag)
        {
            ProcessStringValueChanged(value, TagToName(attributeTag));
        }

        /// <summary>
        /// Empty or null text is treated as deleting the attribute. Other text is compared against
        /// the stored string value, or against an empty string when nothing is stored.
        /// </summary>
        public void ProcessStringValueChanged(string value, string attributeName)
		{
			if (String.IsNullOrEmpty(value))
			{
				ProcessValueDeleted(attributeName);
			}
			else
			{
				var objectPropertyHolder = ObjectHolder[attributeName];
                ProcessValueChanged(attributeName,
					objectPropertyHolder != null && objectPropertyHolder.Exists ? objectPropertyHolder.StringValue : String.Empty, value);
			}
		}

        /// <summary>
        /// Edits only the first value of a multi-valued string attribute and keeps the rest.
        /// Example: stored ["a", "b", "c"] with text "z" gives ["z", "b", "c"], and stored ["a"]
        /// gives ["z"]. Empty text deletes the attribute only when fewer than two values are
        /// stored; with three values it gives ["", "b", "c"].
        /// </summary>
        protected void ProcessFirstStringValueChanged(Control control, string attributeName)
        {
            var objectPropertyHolder = ObjectHolder[attributeName];

            var oldStringValues = objectPropertyHolder != null && objectPropertyHolder.Exists ? objectPropertyHolder.StringValues : new string[0];
            if (control.Text == String.Empty && oldStringValues.Length < 2)
            {
                ProcessValueDeleted(attributeName);
            }
            else
            {
                var newStringValues = new string[oldStringValues.Length >= 2 ? oldStringValues.Length : 1];
                if (oldStringValues.Length >= 2)
                {
                    Array.Copy(oldStringValues, newStringValues, oldStringValues.Length);
                }
                newStringValues[0] = control.Text;

                ProcessValueChanged(attributeName, oldStringValues, newStringValues);
            }
        }

        /// <summary>
        /// The OID comes from the control's Tag, which may hold an object holder or a raw OID.
        /// Anything else counts as unspecified and therefore as a deletion.
        /// </summary>
        protected void ProcessOIDValueChanged(Control control, string attributeName)
        {
            OID newOID;
            if (control.Tag is IObjectHolder)
            {
                newOID = ((IObjectHolder)control.Tag).Id;
            }
            else if (control.Tag is OID)
            {
                newOID = (OID)control.Tag;
            }
            else
            {
                newOID = Schema.Objects.UnspecifiedObjectOID;
            }
            ProcessOIDValueChanged(newOID, attributeName);
        }


	    /// <summary>
	    /// An unspecified OID deletes the attribute. Any other OID is compared against the stored
	    /// OID, or against the unspecified OID when nothing is stored.
	    /// </summary>
	    public void ProcessOIDValueChanged(OID newValue, string attributeName)
	    {
	        if (ApplicationServer.Converters.OID.IsUnspecified(newValue))
	        {
	            ProcessValueDeleted(attributeName);
	        }
	        else
	        {
	            var objectPropertyHolder = ObjectHolder[attributeName];
	            ProcessValueChanged(attributeName,
	                                objectPropertyHolder != null && objectPropertyHolder.Exists
	                                    ? objectPropertyHolder.OID
	                                    : Objects.UnspecifiedObjectOID,
	                                newValue);
	        }
	    }

        protected void ProcessDateTimeValueChanged(DateTimePicker dateTimePicker, TPropertyTag tag)
        {
            ProcessDateTimeValueChanged(dateTimePicker, TagToName(tag));
        }

        /// <summary>
        /// An unchecked check box on the picker means deletion. Otherwise the picker value is
        /// compared against the stored date, or against DateTime.MinValue when nothing is stored.
        /// </summary>
        protected void ProcessDateTimeValueChanged(DateTimePicker dateTimePicker, string attributeName)
		{
			if (dateTimePicker.ShowCheckBox && !dateTimePicker.Checked)
			{
                ProcessValueDeleted(attributeName);
			}
			else
			{
				var objectPropertyHolder = ObjectHolder[attributeName];
                ProcessValueChanged(attributeName,
					objectPropertyHolder != null && objectPropertyHolder.Exists ? objectPropertyHolder.DateValue : DateTime.MinValue, dateTimePicker.Value);
			}
		}

		#endregion

		#region Value retrieveding

        /// <summary>
        /// Returns an empty string when the property is missing, unset or has no values.
        /// </summary>
        protected static string GetFirstStringValue(IObjectPropertyHolder propertyHolder)
        {
			if (propertyHolder == null || !propertyHolder.Exists)
			{
				return string.Empty;
			}

            string[] stringValues = propertyHolder.StringValues;
            if (stringValues.Length == 0)
            {
                return string.Empty;
            }

            return stringValues[0];
        }

        protected string GetObjectName(OID objOID)
        {
            // Opens the object only for the name lookup, limits fetching to its display name and
            // OID, and disposes it afterwards.
            using (IObjectHolder objHolder = ((ISessionHolder)ObjectHolder).Session.OpenObject(objOID))
            {
                objHolder.ReSetFetchedAttributes(new TPropertyTag[] { Schema.PropertyTags.DisplayName, Schema.PropertyTags.ObjectOID });
                return GetObjectName(objHolder);
            }
        }

        protected static string GetObjectName(IObjectPropertyHolder propertyHolder)
		{
            if (propertyHolder != null && propertyHolder.Exists)
            {
                using (IObjectHolder objectHolder = propertyHolder.OpenObject())
                {
                    objectHolder.ReSetFetchedAttributes(new TPropertyTag[] { Schema.PropertyTags.DisplayName, Schema.PropertyTags.ObjectOID });
                    return GetObjectName(objectHolder);
                }
            }

            return Properties.Resources.Unspecified;
        }

		/// <summary>
		/// Uses the display name when it is non-empty, otherwise the OID's string form; a null
		/// holder gives the localized "Unspecified" text.
		/// </summary>
		protected static string GetObjectName(IObjectHolder objectHolder)
		{
            if (objectHolder != null)
            {
				string displayName = objectHolder.DisplayName;
				if (!string.IsNullOrEmpty(displayName)) {
					return displayName;
				}

                return ApplicationServer.Converters.OID.ToString(objectHolder.Id);
            }

            return Properties.Resources.Unspecified;
		}

        protected static string GetStringValue(IPropertyValueHolder propertyHolder)
        {
            // Reads the raw property through GetstrVal and returns an empty string when the value
            // is missing; GetBoolValue below likewise returns false.
            if (propertyHolder == null || !propertyHolder.Exists)
            {
                return string.Empty;
            }
            return propertyHolder.Property.GetstrVal();
        }

        protected static bool GetBoolValue(IPropertyValueHolder propertyHolder)
        {
            if (propertyHolder == null || !propertyHolder.Exists)
            {
                return false;
            }
            return propertyHolder.Property.GetbVal();
        }

		protected static string GetNormalizedStringValue(IObjectPropertyHolder propertyHolder)
		{
			if(propertyHolder == null || !propertyHolder.Exists)
			{
				return string.Empty;
			}
			return propertyHolder.NormalizedMultiLineStringValue;
		}

		protected static string GetStringValue(IObjectPropertyHolder propertyHolder)
		{
			if (propertyHolder == null || !propertyHolder.Exists)
			{
				return string.Empty;
			}
			return propertyHolder.StringValue;
		}

		protected static string GetMultiLineStringValue(IObjectPropertyHolder propertyHolder)
		{
			if (propertyHolder == null || !propertyHolder.Exists)
			{
				return string.Empty;
			}
			return propertyHolder.NormalizedMultiLineStringValue;
		}

		protected static OID GetOID(IObjectPropertyHolder propertyHolder)
		{
			// A property without an attribute description is also treated as unset and gives the
			// unspecified OID.
			if (propertyHolder == null || propertyHolder.Attribute == null
				|| !propertyHolder.Exists)
			{
				return Schema.Objects.UnspecifiedObjectOID;
			}

			return propertyHolder.OID;
		}


        protected static void IterateContainer(IObjectPropertyHolder containerProperty, IterateContainerAction action, params string[] fetchedAttributeNames)
		{
            IterateContainer(containerProperty, action, false, fetchedAttributeNames);
		}

        /// <summary>
        /// Opens the property's child container, sorts it by display name, limits fetching to the
        /// given attributes and passes each queried object to the action. The container is disposed
        /// afterwards; whether each child holder is disposed too depends on autoDisposeObjects.
        /// Missing or unset properties do nothing.
        /// </summary>
        protected static void IterateContainer(IObjectPropertyHolder containerProperty, IterateContainerAction action, bool autoDisposeObjects, params string[] fetchedAttributeNames)
		{
			if (containerProperty == null || !containerProperty.Exists)
			{
				return;
			}
			using (IObjectContainer objectContainer = containerProperty.OpenChildrenObjectsContainer())
			{
			    var propertySort = new PropertySort();
			    propertySort.SetPropertyTag(PropertyTags.DisplayName);
                objectContainer.SortOrders.Add(new SortOrder(propertySort, 0));

				objectContainer.ReSetFetchedAttributes(fetchedAttributeNames);
                objectContainer.AutoDisposeQueryObjects = autoDisposeObjects;

				foreach (IObjectHolder objectHolder in objectContainer.QueryObjects(0, false))
				{
					action(objectHolder);
				}
			}
		}
		#endregion

		#region Abstract
		protected delegate void IterateContainerAction(IObjectHolder objectHolder);

		protected virtual string MessageBoxCaption
		{
            // Uses the category's display name when an object is loaded, otherwise FormText.
            get { return ObjectHolder == null ? FormText : ObjectHolder.Category.DisplayName; }
		}

		protected virtual string CreationFormText
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// Derived forms return a caption here; Text uses it as a format string, with the display
		/// name as argument {0}.
		/// </summary>
		protected virtual string FormText
		{
			get { return string.Empty; }
		}

		protected virtual string SaveChangesQuestion
		{
            get { return Resources.SaveChangesQuestion; }
		}

		protected virtual string DeleteConfirmation
		{
            get { return Resources.DeleteConfirmation; }
		}
		#endregion Abstract

		#endregion Properties

		#region Commands Extensions

		private ViewContext _ViewContext;

		protected ViewContext ViewContext
		{
			get { return _ViewContext; }
		}

		/// <summary>
		/// Keeps the provider only when none is cached yet, and records the view context that
		/// Activate and the commands extension rely on. It always reports success.
		/// </summary>
		public virtual bool InstallCommands(ViewContext viewContext,
			IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
		{
			if (ToolStripProvider == null)
			{
				_ToolStripProvider = toolStripProvider;
			}

			_ViewContext = viewContext;

            return true;
		}

		public virtual bool GetContextMenuCommands(ViewContext viewContext,
			IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
		{
			// This control contributes no context menu items.
			contextMenuItems = null;
			return false;
		}

		public virtual void UpdateCommands(ViewContext viewContext,
			IViewSite viewSite, ISelectionContext selectionContext)
		{
		}

        /// <summary>
        /// Explicit interface member that does nothing; the control's own public Shutdown does the
        /// cleanup.
        /// </summary>
        void ICommandsExtension.Shutdown()
		{
		}

		#endregion Commands Extensions

        public virtual bool IsContextActive
        {
            get { return true; }
        }

        /// <summary>
        /// The form exposes at most one selected item: its own object.
        /// </summary>
        public virtual int Count
        {
            get
            {
                if (ObjectHolder != null)
                {
                    return 1;
                }
                return 0;
            }
        }

        public virtual ISelectedItem this[int index]
        {
            get 
            {                
                // The index is not checked, so every read returns a new SelectedItem for the
                // current object and its container attribute.
                return new SelectedItem(ObjectHolder, ContextContainerAttribute);
            }
        }

        public virtual void SelectItems(params ISelectedItem[] items)
        {
        }

        public virtual void SelectAll()
        {
        }

        public virtual void Reload()
        {
        }

        public virtual event EventHandler AfterSelect;
		protected virtual void RaiseAfterSelect(EventArgs e)
		{
			if (AfterSelect != null)
			{
				AfterSelect(this, e);
			}
		}

		public virtual event CancelEventHandler BeforeSelect;

		protected virtual void RaiseBeforeSelect(CancelEventArgs e)
		{
			if (BeforeSelect != null)
			{
				BeforeSelect(this, e);
			}
		}

        public virtual event ContextEventHandler ContextChanged;
		protected virtual void RaiseContextChanged(ContextEventArgs e)
		{
			if (ContextChanged != null)
			{
				ContextChanged(this, e);
			}
		}

		public virtual ISelectionContext ActiveSelectionContext
		{
			get { return this; }
		}

		public virtual ISelectionProvider ActiveSelectionProvider
		{
			get { return null; }
		}

		private ITypicalTextResolver _TypicalTextResolver;

		public ITypicalTextResolver TypicalTextResolver
		{
			get
			{
				// Created on first read once a view site exists, then bound on every read to the
				// session of the currently loaded object.
				if (_TypicalTextResolver == null && ViewSite != null)
				{
					_TypicalTextResolver = ViewSite.BusinessLogic.CreateTypicalTextResolver();
				}

				if (ObjectHolder != null && _TypicalTextResolver != null)
				{
					_TypicalTextResolver.Session = ((ISessionHolder)ObjectHolder).Session;
				}

				return _TypicalTextResolver;
			}
		}

		/// <summary>
		/// Shared between ChooseReportForObject and its selection handler. Each call to
		/// ChooseReportForObject resets the list and the mode.
		/// </summary>
		private List<OID> _SelectedTemplateOIDs;
		private SelectionModeEnum _SelectionModeEnum;

        /// <summary>
        /// Окно выбора отчетов для печати
        /// </summary>
        /// <param name="selectionModeEnum">Режим выбора отчетов</param>
        /// <returns>OID выбранных отчетов для печати</returns>
        protected virtual OID[] ChooseReportForObject(SelectionModeEnum selectionModeEnum)
		{
			// Returns the OIDs of the report templates the user picked. It returns an empty array
			// when no category offering reports applies, or when the opened form is not a
			// selection provider.
			_SelectionModeEnum = selectionModeEnum;
			_SelectedTemplateOIDs = new List<OID>();

			ICategoryDescriptionHolder catWithReports;
			OID currentObjectHolderOID;
			// When the object's own category inherits the reports category, its templates are
			// listed for the object itself. Otherwise the category of the object's category is
			// tried, with the category's Id as the owner.
			if (ObjectHolder.Category.IsOrInheritedFrom(ObjectWithReports.Category.OID))
			{
				catWithReports = ObjectHolder.Category;
				currentObjectHolderOID = ObjectHolder.Id;
			}
			else
			{
				catWithReports = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.GetObjectsCategories(new OID[] { ObjectHolder.Category.Id })[0];
				if (!catWithReports.IsOrInheritedFrom(ObjectWithReports.Category.OID))
				{
					catWithReports = null;
				}
				currentObjectHolderOID = ObjectHolder.Category.Id;
			}

			if (catWithReports == null)
			{
				return _SelectedTemplateOIDs.ToArray();
			}

            var reportsTagFormProgressBar = catWithReports[ObjectWithReports.Attributes.Templates.Tag];

			// The templates attribute of that category opens as a window that also acts as a
			// selection provider.
			var selfForm = FormManager.OpenFormEx(((ISessionHolder)ObjectHolder).Session, reportsTagFormProgressBar, currentObjectHolderOID, catWithReports, this, false, FormContext.Window | FormContext.SelectionProvider);
			var selecterProvider = selfForm as ISelectionProvider2;
			if (selecterProvider == null)
			{
				if (selfForm != null)
				{
					// A form that cannot act as a selection provider is disposed without being
					// shown.
					selfForm.Dispose();
				}

				return _SelectedTemplateOIDs.ToArray();
			}

			selecterProvider.SelectionMode = _SelectionModeEnum;

			selecterProvider.SelectedObjectsChoosed += selectionProvider_SelectedObjectsChoosed;
			// The handler fills the list while the modal form runs, so the list is complete once
			// ShowModal returns.
			selfForm.ShowModal();

			return _SelectedTemplateOIDs.ToArray();
		}

		/// <summary>
		/// Single-select takes the first selected index. Multi-select walks the selected indexes
		/// until a negative one is returned. The chooser form is closed only when its QueryShutdown
		/// neither cancels nor reports the changes saved.
		/// </summary>
		private void selectionProvider_SelectedObjectsChoosed(object sender, CancelEventArgs e)
		{
			try
			{
				ISelectionProvider selectedProvider = sender as ISelectionProvider;
				IWindowForm selfUserForm = sender as IWindowForm;

				if (selectedProvider != null)
				{
					if (_SelectionModeEnum == SelectionModeEnum.SingleSelect)
					{
						_SelectedTemplateOIDs.Add(selectedProvider.GetObjectOID(selectedProvider.GetFirstSelectedIndex()));
					}
					if (_SelectionModeEnum == SelectionModeEnum.MultiSelect)
					{
						int selItemIndex = selectedProvider.GetFirstSelectedIndex();
						if (selItemIndex != -1)
						{
							do
							{
								_SelectedTemplateOIDs.Add(selectedProvider.GetObjectOID(selItemIndex));
								selItemIndex = selectedProvider.GetNextSelectedIndex(selItemIndex);
							}
							while (selItemIndex >= 0);
						}
					}
				}

				if (selfUserForm != null)
				{
					var shutdownMode = selfUserForm.QueryShutdown(ShutdownMode.QuerySaveChanges);
				    if (shutdownMode != ShutdownStatus.UserCancel
				        && shutdownMode != ShutdownStatus.UserWantSaveChanges)
				    {
				        selfUserForm.Shutdown();
				    }
				}

			}
			catch (Exception ex)
			{
                // Errors are shown with this control's Text as the caption and are not passed back
                // to the chooser form.
                ExceptionForm.ShowException(ex, Text);
			}
		}

		protected virtual void PrintReportForObject(OID reportOID)
		{
            // Prints with an empty container tag and an empty table restriction.
            PrintReportForObject(reportOID, ApplicationServer.Converters.PropertyTag.Empty, new TableRestriction());
        }

	    protected virtual void PrintReportForObject(OID reportOID, TPropertyTag containerTag, TableRestriction contentsRestriction)
		{
			// Word templates are filled by the business-logic external module, unless the template
			// asks for the client engine. Every other template, and the fallback cases below, go
			// through the report viewer.
			var category = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.GetObjectsCategories(new OID[] { reportOID });

			bool useClientEngine = false;
			IPropertyValueHolder[] useClientEngineValues = ((ISessionHolder)ObjectHolder).Session.GetObjectProperties(reportOID,
				new TPropertyTag[] { ReportWinWord.Attributes.UseClientEngine.Tag });
			// UseClientEngine counts as false when the template does not store it.
			if (useClientEngineValues != null && useClientEngineValues.Length != 0 && useClientEngineValues[0].Exists)
			{
				useClientEngine = useClientEngineValues[0].Property.GetbVal();
			}

			if (category[0].IsOrInheritedFrom(ReportWinWord.Category.OID) && !useClientEngine)
			{
				using (var wordTemplateManager = (IWordTemplateManager)((ISessionHolder)ObjectHolder).Session.ExternalModuleManager.GetExternalModuleInterface(
					"Business logic", typeof(IWordTemplateManager).FullName))
				{
					try
					{
						using (System.IO.Stream reportStream = StreamAccessOptimizer.WrapStream(
							wordTemplateManager.FillTemplate(ObjectHolder.Id, reportOID, containerTag, contentsRestriction)))
						{
							// A null stream from the module falls back to the report viewer.
							if (reportStream == null)
							{
								OldPrintReportForObject(reportOID, containerTag, contentsRestriction);
							}
							else
							{
								string fileName;
								ObjectProperty[] properties = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(reportOID,
									new TPropertyTag[] { ReportWinWord.Attributes.TemplateFileName.Tag });
								// The template's stored file name is preferred; without it the
								// template's object name plus ".docx" is used.
								if (properties != null && properties[0].PropertyTag.IsEquals(ReportWinWord.Attributes.TemplateFileName.Tag))
								{
									fileName = properties[0].Value.GetstrVal();
								}
								else
								{
									fileName = GetObjectName(reportOID) + ".docx";
								}

								// Only the file part is kept, so any directory in the stored name
								// cannot redirect the output out of the temporary folder.
								fileName = System.IO.Path.GetFileName(fileName);
								string filePath = System.IO.Path.Combine(Dravodor.TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "REPORT"), fileName);
								using (System.IO.FileStream fileStream = System.IO.File.Create(filePath))
								{
									// The stream is rewound so the copy starts at its beginning,
									// and the copy uses a 65535-byte buffer.
									reportStream.Position = 0;
									ApplicationServer.Converters.StreamCopy.Perform(reportStream, fileStream, 65535);
									fileStream.Flush();
									fileStream.Close();
								}
								// Opens the written document with the application the shell
								// associates with its extension.
								Process.Start(filePath);
							}
						}
					}
					catch (NotSupportedFormatException)
					{
						// A template format the module does not support also falls back to the
						// report viewer.
						OldPrintReportForObject(reportOID, containerTag, contentsRestriction);
					}
					catch (Exception ex)
					{
						ExceptionForm.ShowException(ex.Message, ex.ToString(), Text);
					}
				}
				return;
			}

			OldPrintReportForObject(reportOID, containerTag, contentsRestriction);
        }

		/// <summary>
		/// Runs the report viewer in print mode with this object as source data and this control as
		/// parent; any error is shown instead of thrown.
		/// </summary>
		private void OldPrintReportForObject(OID reportOID, TPropertyTag containerTag, TableRestriction contentsRestriction)
		{
			try
			{
				IReportViewerHelper reportViewer = ViewSite.BusinessLogic.CreateReportViewer(((ISessionHolder)ObjectHolder).Session);
				reportViewer.ReportMode = ReportModeEnum.Print;
				reportViewer.ReportTemplateOID = reportOID;
				reportViewer.SourceDataObject = ObjectHolder;
				reportViewer.ParentForm = this;
				reportViewer.ContainerTag = containerTag;
				reportViewer.ContentsRestriction = contentsRestriction;
				reportViewer.DoReport();
			}
			catch (Exception exception)
			{
				ExceptionForm.ShowException(exception.Message, exception.ToString(), Text);
			}
		}

		/// <summary>
		/// Walks up from the loaded object through Parent for at most 100 steps. It returns the
		/// first root it reaches, or null if none is reached within 100 steps.
		/// </summary>
		protected virtual IObjectHolder RootFolder
		{
			get
			{
				IObjectHolder folder = ObjectHolder;
				for (int i = 0; i < 100; i++)
				{
					if (folder.IsRoot)
					{
						return folder;
					}
					folder = folder.Parent;
				}
				return null;
			}
		}

	    protected OID WasteBasketOID
	    {
            get
            {
                if (ObjectHolder == null)
                {
                    throw new InvalidOperationException();
                }

                // Throws when no object is loaded; otherwise the folder finder resolves the waste
                // basket from the loaded object.
                var finder = new FolderFinder(ObjectHolder);
                return finder.WasteBasketOID;
            }
	    }

        protected bool IsFormHidden
        {
            get
            {
                // Counts as hidden while the control has no container.
                if (_InplaceFormCollectionContainer == null)
                {
                    return true;
                }

                return _InplaceFormCollectionContainer.IsFormHidden(FormUniqueName);
            }
        }        

        /// <summary>
        /// Derived forms return true to have a newly created object's window reopened once its
        /// first save completes.
        /// </summary>
        protected virtual bool ReloadFormAfterSave
        {
            get { return false; }
        }

        /// <summary>
        /// Set in ActivateRoutine from IsNew; only then does the after-save handler reopen the
        /// window.
        /// </summary>
        private bool _NeedReloadForm;
        /// <summary>
        /// Unhooks itself first, so it runs at most once per InitNewObject. For a form that was new
        /// when activated, it lets pending UI messages run, then closes the default window without
        /// saving and reopens the saved object at the same location and size. A save-and-close
        /// context skips the reopening.
        /// </summary>
        private void objectSite2_AfterSaveCompleted(object sender, EventArgs e)
        {
            var objectSite2 = ((IObjectSite2)sender);
            objectSite2.AfterSaveCompleted -= objectSite2_AfterSaveCompleted;

            if (!_NeedReloadForm)
            {
                return;
            }

            // Runs 101 times with a 5 ms sleep each, so pending messages are pumped for about half
            // a second before the window is replaced.
            int c = 0;
            while (c <= 100)
            {
                ++c;
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
            Application.DoEvents();

            var defaultForm = ViewSite.ContextForm as IDefaultWindowForm;
            // The container must implement IObjectSite4 here; the direct cast throws otherwise.
            if (defaultForm != null && !((IObjectSite4)(InplaceFormCollectionContainer)).IsSaveAndCloseContext)
            {
                var savedViewLocation = defaultForm.Form.Location;
                var savedViewSize = defaultForm.Form.Size;

                var formManager = ViewSite.CreateFormManager();
                // The OID and session are captured before the old window shuts down, since this
                // control's Shutdown clears ObjectHolder.
                var savedObjectOID = ObjectHolder.Id;
                var savedSnapshot = ((ISessionHolder)ObjectHolder).Session;

                defaultForm.QueryShutdown(ShutdownMode.ForgetChanges);
                defaultForm.Shutdown();

                var windowForm = formManager.OpenForm(savedSnapshot, null, savedObjectOID, null, false);
                windowForm.Show();
                // Location and size are applied on Shown, after the new window has done its own
                // initial layout.
                windowForm.Form.Shown +=
                    delegate
                    {
                        windowForm.Form.Location = savedViewLocation;
                        windowForm.Form.Size = savedViewSize;
                    };
            }

            _NeedReloadForm = false;
        }

		#region Advanced properties
        public virtual bool ReadOnly { get; set; }
        /// <summary>
        /// Requires a loaded object that implements ISessionHolder.
        /// </summary>
        protected IJalmeZoSession Session
        {
            get
            {
                return ((ISessionHolder)ObjectHolder).Session;
            }
        }
		#endregion Advanced properties

		#region Actions

        /// <summary>
        /// Unique name of the report-print action that UpdateActionsButtons looks up and
        /// ActionPerform dispatches.
        /// </summary>
        public static string ActionReportPrintName = "_ReportPrint";

	    /// <summary>
	    /// Only the report-print action is handled in the base; any other name is ignored.
	    /// </summary>
	    public virtual void ActionPerform(string actionUniqueName)
	    {
	        if (actionUniqueName == ActionReportPrintName)
	        {
	            _ReportPrint_Perform();
	        }
	    }

	    #endregion Actions

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ErrorProvider _ErrorProvider;

		/// <summary>
		/// Designer setup: it attaches the error provider to this control, applies the resources
		/// and sets a 361 by 393 minimum size.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasePropertiesControl));
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			// 
			// BasePropertiesControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.MinimumSize = new System.Drawing.Size(361, 393);
			this.Name = "BasePropertiesControl";
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

	}
}
