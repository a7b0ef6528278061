/*
 * Hosts in-place forms in a tab control and wires the menu, toolbar, status bar and help around
 * them. The constructor hooks list, size and dirty events and registers the design-mode eye icons.
 * CreateHandle later enables form activation and lays out the child controls. Forms are kept by
 * unique name in _KnownFormInfos, grouped by priority in _FormPriorites, and enabled or disabled
 * by an optional set of visible names. The main view form is found by walking the priorities in a
 * fixed order. _InitializeMenuAndStatusBar picks the tool strips, then _InitializeActions adds
 * buttons and menu items, which _UninitializeActions removes again by action name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.OnlineHelp.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.Properties;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	public partial class InplaceFormCollectionContainerControl : UserControl, IInplaceFormCollectionContainer, IToolStripProvider, IForm2
	{
		private readonly SingleObjectSelectionContext _PreviewObjectContext = new SingleObjectSelectionContext();

		private readonly Dictionary<Control, Point> _ControlLocations = new Dictionary<Control, Point>();

		/// <summary>
		/// Actions are looked up by name through FindFUISAction; the toolbar loop also indexes
		/// Actions and FUISActions in parallel by position, so the two arrays are expected to line
		/// up.
		/// </summary>
		private ActionManager _ActionManager = new ActionManager();

		/// <summary><inheritdoc cref="IInplaceFormCollectionContainer.InplaceForms" /></summary>
		private readonly Dictionary<string, InplaceFormHolder> _KnownFormInfos = new Dictionary<string, InplaceFormHolder>();
		
		/// <summary>
		/// Перечень восстанавливаемых приоритетов для форм
		/// </summary>
		private readonly SortedDictionary<FormPriority, Dictionary<string, object>> _FormPriorites = new SortedDictionary<FormPriority, Dictionary<string, object>>();
  /// <summary>
  /// A flat list of the holders, rebuilt by _InitializeFormsByPriority in ascending priority order.
  /// Hidden forms are not filtered out of it.
  /// </summary>
  readonly List<InplaceFormHolder> _FormsByPriority = new List<InplaceFormHolder>();

		/// <summary>
		/// Признаки, по которым определяется доступность форм
		/// </summary>
		readonly Dictionary<string, object> _VisibleFormsUniqueNames = new Dictionary<string, object>(); 

		private int _StoredSelectedIndex = -1;
		private bool _SaveSettings = true;
		private bool _ToolStripVisible = true;
		private Dictionary<DS.OID, object> _LoadedPreviewFiles = new Dictionary<DS.OID, object>();
		private int _AttachmentsListViewPreviousSelectedIndex = -1;

		/// <summary>
		/// Инициализация
		/// </summary>
		/// <param name="viewContext">Описание окружения</param>
		public InplaceFormCollectionContainerControl(ViewContext viewContext)
		{
			// InitializeComponent must run first, because every following line touches controls
			// that the designer code creates.
			InitializeComponent();
			this.ShowAttachmentsBar = true;
			// The tab control size is captured only after InitializeComponent, so it holds the
			// designer size as the first baseline for later size changes.
			_PreviewInplaceFormsTabControlSizeLast = _InplaceFormsTabControl.Size;
			this.SizeChanged += this.InplaceFormCollectionContainerControl_SizeChanged;
			this.DirtyChanged += this.InplaceFormCollectionContainerControl_DirtyChanged;
			
			_AttachmentsListView.InplaceFormCollectionContainerControl = this;
			_AttachmentsListView.SmallImageList = AttachmentNameInfo.AttachmentImageList;
		    _DocumentCardListView.SmallImageList = View.Category.IconManager.ImageList;
			// The control's own strip stays hidden until _InitializeMenuAndStatusBar falls back to
			// it and sets it visible.
			_MainToolStrip.Visible = false;
			_ViewContext = viewContext;
			// _ViewContext is assigned on the line above so that the command support receives the
			// real context; the control itself is passed in three roles.
			_CommandsExtSupport = new CommandsExtSupport(this, this, _ViewContext, this);
			
			FontApplier.ApplyFont(this);

			_AttachmentsListView.SelectedIndexChanged += this._AttachmentsListView_SelectedIndexChanged;
			_AttachmentsListView.MouseDoubleClick += this._AttachmentsListView_MouseDoubleClick;
			_AttachmentsListView.OnQueryContextMenu += this._AttachmentsListView_OnShowContextMenu;
            _DocumentCardListView.SelectedIndexChanged += this._DocumentCardListView_SelectedIndexChanged;

			// The four eye images are registered under DesignModeImageNames keys, so tab pages can
			// pick their design-mode state image by key.
			_TabPagesImageList.Images.Add(DesignModeImageNames.Visible, Resource.imageEye);
			_TabPagesImageList.Images.Add(DesignModeImageNames.Unvisible, Resource.imageEyeOff);
			_TabPagesImageList.Images.Add(DesignModeImageNames.CannotHide, Resource.imageEyeGray);
			_TabPagesImageList.Images.Add(DesignModeImageNames.UnvisibleCannotChange, Resource.imageEyeOffGray);
		}
		
		/// <inheritdoc cref="Control.CreateHandle">Control.CreateHandle</inheritdoc>
		protected override void CreateHandle()
		{
			// The base handle is created first, so activation and layout below run against a
			// control that already has a window handle.
			base.CreateHandle();
            InplaceFormActivationAllowed = true;

			// The preview-file user property is read only when an object is bound; without one
			// there is nothing to read it for.
			if (this.CurrentObject != null)
			{
				_GetUserPropertyEnablePreviewFile();
			}
			// Layout runs on every handle creation, including when the handle is recreated.
			_UpdateChildControlsPositions(false);
		}

		/// <summary>
		/// Интерфейсное управляющее окно
		/// </summary>
		public Control InplaceFormsContainerControl
		{
			get
			{
				return _InplaceFormsTabControl;
			}
		}

		private void _InitializeMenuAndStatusBar()
		{
		    // All three strips are reset first, so a strip borrowed earlier is not kept when the
		    // host no longer provides it.
		    MainToolStrip = null;
			_StatusStrip = null;
			_MenuStrip = null;

			if (_ViewSite != null && this.ToolStripVisible)
			{
			    var contextForm = _ViewSite.ContextForm as IDefaultWindowForm;
			    // When the host window already uses a different container, the method returns with
			    // every strip null; the return also skips the own-strip fallback at the end, so
			    // this control shows no toolbar at all.
			    if (contextForm != null && contextForm.InplaceFormCollectionContainer != this)
					return;

                var toolStripProvider = this._ViewSite.ContextForm as IToolStripProvider;
				if (toolStripProvider != null)
				{
					if (toolStripProvider.MainStatusStrip != null)
					{
						_StatusStrip = toolStripProvider.MainStatusStrip;
						if (this.MainStatusStrip != null)
							FontApplier.ApplyFontToolStrip(this.MainStatusStrip);
					}

					if (toolStripProvider.ToolStripContainer != null)
					{
						// Find with false searches only the top panel's direct children. Reusing
						// the strip named "InplaceFormMainToolStrip" keeps a second initialization
						// from adding a duplicate strip.
						var controls = toolStripProvider.ToolStripContainer.TopToolStripPanel.Controls.Find("InplaceFormMainToolStrip", false);
						var toolStrip = controls.Length == 0 ?
							new ToolStrip() { Name = "InplaceFormMainToolStrip" }
						:
							controls[0] as ToolStrip;

						if (controls.Length == 0)
						{
							if (toolStripProvider.MainToolStrip != null)
							{
								// A new strip is placed right after the host's main strip. For
								// example, a main strip at X=0 with width 200 puts this strip at
								// X=200 on the same row.
								var loc = toolStripProvider.MainToolStrip.Location;
								loc.X += toolStripProvider.MainToolStrip.Width;
								toolStrip.Location = loc;
							}

							toolStripProvider.ToolStripContainer.TopToolStripPanel.Controls.Add(toolStrip);
						}

						this.MainToolStrip = toolStrip;
						if (this.MainToolStrip != null)
							FontApplier.ApplyFontToolStrip(this.MainToolStrip);
					}

					if (toolStripProvider.MainMenu != null)
					{
						_MenuStrip = toolStripProvider.MainMenu;
						if (this.MainMenu != null)
							FontApplier.ApplyFontToolStrip(this.MainMenu);
					}
				}
			}
			// The fallback applies when no provider or toolbar container is found. When
			// ToolStripVisible is false, no toolbar is assigned at all.
			if (this.MainToolStrip == null && this.ToolStripVisible)
			{
				MainToolStrip = _MainToolStrip;
				if (this.MainToolStrip != null)
					FontApplier.ApplyFontToolStrip(this.MainToolStrip);
				_MainToolStrip.Visible = true;
			}
		}

		#region properties

		/// <summary>
		/// Иконка формы
		/// </summary>
		public Icon FormIcon
		{
			get
			{
				return _FormIcon;
			}
			// The icon is stored only when a main view form exists. Otherwise the assignment is
			// dropped and the getter keeps returning the previous icon.
			set
			{
				var activeForm = this.MainViewInplaceForm;
			    if (activeForm != null)
			    {
			        activeForm.InplaceForm.FormIcon = value;
			        _FormIcon = value;
			    }
			}
		}

		/// <summary>
		/// Получить формы по приоритету и разрешению их использовать
		/// </summary>
		/// <returns>Если формы не найдены, то возвращается null</returns>
		private List<InplaceFormHolder> GetFormsByPriority(FormPriority formPriority, bool skipHidden)
		{
			// Looks up the unique names registered for one priority and maps them to known
			// holders. Names that have no holder in _KnownFormInfos are skipped silently.
			Dictionary<string, object> formInfoIds;
			if (_FormPriorites.TryGetValue(formPriority, out formInfoIds))
			{
				var result = new List<InplaceFormHolder>();
				foreach (var formInfoId in formInfoIds)
				{
					InplaceFormHolder inplaceFormHolder;
					// Hidden is tested as a bit of FormInfo.Context. With skipHidden true, any
					// form whose context includes the Hidden bit is left out; with false, every
					// known form is kept.
					if (_KnownFormInfos.TryGetValue(formInfoId.Key, out inplaceFormHolder) && (((int)inplaceFormHolder.FormInfo.Context & (int)FormContext.Hidden) == 0 || !skipHidden))
						result.Add(inplaceFormHolder);
				}
				// An empty result collapses to null, the same as a missing priority, so callers
				// check for both null and Count zero.
				return result.Count != 0 ? result : null;
			}
			return null;
		}

	    public IInplaceFormView[] ActiveFormViews
	    {
	        get
	        {
	            // Returns either a one-element array holding the active holder, or null when no
	            // form is active.
	            return this._ActiveInplaceFormHolder == null ? null : new IInplaceFormView[] {this._ActiveInplaceFormHolder};
	        }
	    }

	    public IInplaceFormView MainFormView
	    {
	        get
	        {
	            return this.MainViewInplaceForm;
	        }
	    }

		/// <summary>
		/// Обновить включения (доступность) форм
		/// </summary>
		private void _UpdateFormsVisibility()
		{
			// An empty name set means no filtering, so every known form is enabled. For example, a
			// set {"A"} with forms A and B enables A and disables B; removing "A" empties the set
			// and re-enables both.
			if (this._VisibleFormsUniqueNames.Count != 0)
			{
				foreach (var item in this._KnownFormInfos)
				{
					item.Value.Enabled = this._VisibleFormsUniqueNames.ContainsKey(item.Key);
				}
			}
			else
			{
				foreach (var item in this._KnownFormInfos)
				{
					item.Value.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Удалить формы из доступных
		/// </summary>
		/// <param name="formUniqueNames"></param>
        public void RemoveVisibleFromUniqueName(params string[] formUniqueNames)
		{
			foreach (var formUniqueName in formUniqueNames)
			{
				// Removing a name that is not in the set is a no-op, and the visibility update
				// still runs.
				this._VisibleFormsUniqueNames.Remove(formUniqueName);
			}
			this._UpdateFormsVisibility();
		}

		/// <summary>
		/// Добавить формы в доступные
		/// </summary>
		/// <param name="formUniqueNames"></param>
        public void AppendVisibleFromUniqueName(params string[] formUniqueNames)
		{
			foreach (var formUniqueName in formUniqueNames)
			{
				// The indexer is used instead of Add, so adding a name twice does not throw. Only
				// the keys matter; the values stay null.
				this._VisibleFormsUniqueNames[formUniqueName] = null;
			}
			this._UpdateFormsVisibility();
		}

		/// <summary>
		/// Перечень ключей, по которым по умолчанию видны формы
		/// </summary>
		public Dictionary<string, object> VisibleFormsUniqueNames
		{
			get
			{
				// Returns the live dictionary. Edits made through it do not call
				// _UpdateFormsVisibility, so Enabled flags change only on the next Append or
				// Remove call.
				return _VisibleFormsUniqueNames;
			}
		}

		#region методы

		/// <summary>
		/// Приоритеты форм по категориям
		/// </summary>
		private List<InplaceFormHolder> FormsByPriority
		{
			get
			{
				return this._FormsByPriority;
			}
		}

		/// <summary>
		/// Выбор видимого окна
		/// </summary>
		InplaceFormHolder MainViewInplaceForm
		{
			// Tries MainView, MainViewLast, High, AboveNormal, Normal, BelowNormal, Low and
			// Automatic in that order, with hidden forms skipped. The first holder of the first
			// non-empty group wins; within a group it is the first one enumerated. Returns null
			// when every group is empty.
			get
			{
				var mainForm = this.GetFormsByPriority(FormPriority.MainView, true);
				if (mainForm == null || mainForm.Count == 0)
					mainForm = this.GetFormsByPriority(FormPriority.MainViewLast, true);
				if (mainForm == null || mainForm.Count == 0)
					mainForm = this.GetFormsByPriority(FormPriority.High, true);
				if (mainForm == null || mainForm.Count == 0)
					mainForm = this.GetFormsByPriority(FormPriority.AboveNormal, true);
				if (mainForm == null || mainForm.Count == 0)
					mainForm = this.GetFormsByPriority(FormPriority.Normal, true);
				if (mainForm == null || mainForm.Count == 0)
					mainForm = this.GetFormsByPriority(FormPriority.BelowNormal, true);
				if (mainForm == null || mainForm.Count == 0)
					mainForm = this.GetFormsByPriority(FormPriority.Low, true);
				if (mainForm == null || mainForm.Count == 0)
					mainForm = this.GetFormsByPriority(FormPriority.Automatic, true);

			    return mainForm != null && mainForm.Count != 0 ? mainForm[0] : null;
			}
		}

		#region методы работы с формами

		/// <summary>
		/// Инициализация перечня форм по приоритету для заполнения и работы
		/// </summary>
		void _InitializeFormsByPriority()
		{
			// The list is cleared first, so repeated calls rebuild it instead of appending
			// duplicates.
			_FormsByPriority.Clear();
			// SortedDictionary enumerates keys in ascending order, which for an enum key follows
			// its underlying numeric values; forms inside one priority follow the inner
			// dictionary's enumeration.
			foreach (var priority in _FormPriorites)
			{
				foreach (var namePriority in priority.Value)
				{
					InplaceFormHolder inplaceFormHolder;
					if (_KnownFormInfos.TryGetValue(namePriority.Key, out inplaceFormHolder))
					{
						_FormsByPriority.Add(inplaceFormHolder);
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Событие когда в контроле произошли изменения
		/// </summary>
		private void InplaceFormCollectionContainerControl_DirtyChanged(object sender, EventArgs e)
		{
			// Any change to the dirty state refreshes the enabled state of the buttons, for
			// example for Save.
			this.UpdateButtonsState();
		}

		#region Actions
        
		/// <summary>
		/// Удаление созданных в методе _InitializeActions действий.
		/// </summary>
		private void _UninitializeActions()
		{
			// Reverses _InitializeActions: the standard actions are removed by name from File or
			// from their own menu, toolbar items are removed by action name, and the design-mode
			// actions are torn down last.
			ToolStripMenuItem fileItem = this._FindStandartMenuItem(StandardMenuNames.MenuItemFile) as ToolStripMenuItem;
			// Removing a newly built delegate works because delegate equality compares the target
			// and the method.
			if (this._HelpShowItem != null)
				this._HelpShowItem.Click -= new EventHandler(helpShowItem_Click);

			Dravodor.FUIS.Action actionSave = this._FindFUISActionByName(StandardActionNames.ActionSaveObject);
			if (actionSave != null)
				this._RemoveMenuItem(actionSave, fileItem);

			Dravodor.FUIS.Action actionSaveClose = this._FindFUISActionByName(StandardActionNames.ActionSaveObjectAndCloseForm);
			if (actionSaveClose != null)
				this._RemoveMenuItem(actionSaveClose, fileItem);

			Dravodor.FUIS.Action actionDelete = this._FindFUISActionByName(StandardActionNames.ActionDeleteObject);
			if (actionDelete != null)
				this._RemoveMenuItem(actionDelete, fileItem);

			Dravodor.FUIS.Action actionCloseClose = this._FindFUISActionByName(StandardActionNames.ActionCloseForm);
			if (actionCloseClose != null)
				this._RemoveMenuItem(actionCloseClose, fileItem);

			// Toolbar removal goes through RemoveByKey, which matches item Name, so it depends on
			// the toolbar buttons carrying their action's name. Null actions are skipped.
			if (this.MainToolStrip != null)
			{
				if (this._ActionManager != null && this._ActionManager.Actions != null)
				{
					foreach (var action in this._ActionManager.Actions)
					{
						if (action != null)
							this.MainToolStrip.Items.RemoveByKey(action.Name);
					}
				}
			}
			_UninitializeDesignModeActions();
		}

		/// <summary>
		/// Инициализация действий с объектом
		/// </summary>
		private void _InitializeActions()
		{
			// Each standard action may be missing from the manager, so every use below is
			// null-checked.
			Dravodor.FUIS.Action actionSave = this._FindFUISActionByName(StandardActionNames.ActionSaveObject);
			Dravodor.FUIS.Action actionSaveClose = this._FindFUISActionByName(StandardActionNames.ActionSaveObjectAndCloseForm);
			Dravodor.FUIS.Action actionDelete = this._FindFUISActionByName(StandardActionNames.ActionDeleteObject);
			Dravodor.FUIS.Action actionClose = this._FindFUISActionByName(StandardActionNames.ActionCloseForm);

			Dravodor.FUIS.Action actionFilePreviewMode = this._FindFUISActionByName(StandardActionNames.ActionFilePreviewMode);

			if (actionSave != null)
			{
				actionSave.ImageTransparentColor = Color.Magenta;
			}

			if (actionSaveClose != null)
			{
				actionSaveClose.ImageTransparentColor = Color.Magenta;
				// Save-and-close starts hidden and is shown only in the WindowForm context.
				actionSaveClose.Visible = false;

				if (this._ViewContext == ViewContext.WindowForm)
					actionSaveClose.Visible = true;
			}

			if (actionDelete != null)
			{
				actionDelete.ImageTransparentColor = Color.Magenta;
				actionDelete.Visible = false;
			}

			// The preview button image follows the splitter dock: Top gives PreviewBottom, Left
			// gives PreviewRight, Bottom gives PreviewFullScreen. Any other dock leaves the image
			// unchanged.
			if (this._Splitter.Dock == DockStyle.Top)
				this._ChangeActionFilePreviewModeButtonPicture(Resource.PreviewBottom);
			if (this._Splitter.Dock == DockStyle.Left)
				this._ChangeActionFilePreviewModeButtonPicture(Resource.PreviewRight);
			if (this._Splitter.Dock == DockStyle.Bottom)
				this._ChangeActionFilePreviewModeButtonPicture(Resource.PreviewFullScreen);

			if (actionFilePreviewMode != null)
			{
				actionFilePreviewMode.Visible = false; //Теперь эта кнопка не видна на тулбарах
			}
			
			if (this.MainToolStrip != null)
			{
				for (int position = 0; position < this._ActionManager.Actions.Length; position++)
				{
						// When the global design-mode settings are hidden, the personal
						// design-mode action loses its child actions, so its button is built
						// without a drop-down.
						if (this._ActionManager.Actions[position].Name == StandardActionNames.ActionPersonalDesignMode && !this.ShowActionGlobalDesignModeSettings)
						{
							Dravodor.FUIS.Action act = this._ActionManager.FUISActions[position];
							if (act != null)
								act.ChildActions = null;
						}
						// Only actions flagged VisibleInToolbar get a button; the others exist
						// only as menu items, if at all.
						if (this._ActionManager.Actions[position].VisibleInToolbar)
						{
							ToolStripItem item = ToolStripItemHelper.CrateToolStripSplitButton(this._ActionManager.Actions[position]);
							this.MainToolStrip.Items.Add(item);
						}
				}
			}

			// Menu items are added only when a host menu was borrowed in
			// _InitializeMenuAndStatusBar.
			if (this._MenuStrip != null)
			{
				ToolStripMenuItem fileItem = this._FindStandartMenuItem(StandardMenuNames.MenuItemFile) as ToolStripMenuItem;
				if (fileItem == null)
				{
					fileItem = new ToolStripMenuItem() { Name = StandardMenuNames.MenuItemFile, Text = Resource.MenuItemFile };
					this._MenuStrip.Items.Add(fileItem);
				}

				// The insertion point is the separator above Exit. For example, in [Open, Sep,
				// Exit] Exit is at index 2, the loop stops at the separator at index 1, and items
				// go in at 1. Without a separator the loop stops at 0, and without Exit items are
				// appended.
				ToolStripItem[] items = fileItem.DropDownItems.Find(StandardActionNames.ActionAppExit, false);

				int insertIndex;
				if (items.Length != 0)
				{
					insertIndex = fileItem.DropDownItems.IndexOf(items[0]);
					for (; insertIndex > 0 && !(fileItem.DropDownItems[insertIndex] is ToolStripSeparator); insertIndex--)
						;
				}
				else
				{
					insertIndex = fileItem.DropDownItems.Count;
				}

				// Every item is inserted at the same index, so later ones land above earlier ones.
				// Save, then Save-and-close, then Delete at index 1 end up ordered Delete,
				// Save-and-close, Save. This holds only for actions without a MenuPath.
				if (actionSave != null)
				{
					this._AddMenuItem(actionSave, fileItem, insertIndex);
				}
				if (actionSaveClose != null)
				{
					this._AddMenuItem(actionSaveClose, fileItem, insertIndex);
				}
				if (actionDelete != null)
				{
					this._AddMenuItem(actionDelete, fileItem, insertIndex);
				}
			    _InitializeDesignModeActions();
				if (this._ViewContext == ViewContext.WindowForm)
				{
					this._AddMenuItem(actionClose, fileItem, insertIndex);

			        ToolStripMenuItem helpItem = this._FindStandartMenuItem(StandardMenuNames.MenuItemHelp) as ToolStripMenuItem;
			        // The Help menu and its F1 item are created only when the host has no Help
			        // menu; an existing Help menu is left as it is.
			        if (helpItem == null)
			        {
			            helpItem = new ToolStripMenuItem {Name = StandardMenuNames.MenuItemHelp, Text = Resource.MenuItemHelp};
			            this._MenuStrip.Items.Add(helpItem);

			            this._HelpShowItem = new ToolStripMenuItem {Name = StandardMenuNames.MenuItemHelpShow, Text = Resource.MenuItemHelpShow, ShortcutKeys = Keys.F1, ShowShortcutKeys = true, Image = Properties.Resources.icon_Help};
			            this._HelpShowItem.Click += this.helpShowItem_Click;
			            helpItem.DropDownItems.Add(this._HelpShowItem);
			        }
				}
		    }

		}

        void _AddMenuItem(Dravodor.FUIS.Action action, ToolStripMenuItem fileItem, int inserIndex)
        {
            // Child actions become drop-down items one level deep; their own children are not
            // added.
            ToolStripMenuItem tsm = action.CreateToolStripMenuItem();
            if ((action.ChildActions != null) && (action.ChildActions.Length > 0))
            {
                for (int i = 0; i < action.ChildActions.Length; i++)
                {
                    tsm.DropDownItems.Add(action.ChildActions[i].CreateToolStripMenuItem());
                }
            }
            tsm.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;

            // Without a MenuPath the item goes into File at the given index. With a MenuPath it
            // goes into the named top-level menu, which is created and appended when missing.
            if (action.MenuPath == null)
            {
                if (fileItem != null)
                {
                    fileItem.DropDownItems.Insert(inserIndex, tsm);
                }
            }
            else
            {
                ToolStripMenuItem menuItem = this._FindStandartMenuItem(action.MenuPath.Name) as ToolStripMenuItem;
                if (menuItem == null)
                {
                    menuItem = new ToolStripMenuItem
                    {
                        Name = action.MenuPath.Name,
                        Text = action.MenuPath.DisplayName
                    };

                    this._MenuStrip.Items.Add(menuItem);
                }

                int addIndex = 0;

                if (menuItem.DropDownItems != null && menuItem.DropDownItems.Count > 0)
                    addIndex = menuItem.DropDownItems.Count;

                // A MenuMergeIndex of -1, or one not below the item count, appends the item. For
                // example, with 3 items index 1 inserts at 1, while index 5 appends at 3.
                if (action.MenuMergeIndex != -1 && action.MenuMergeIndex < menuItem.DropDownItems.Count)
                    menuItem.DropDownItems.Insert(action.MenuMergeIndex, tsm);
                else
                    menuItem.DropDownItems.Insert(addIndex, tsm);
            }
        }

        void _RemoveMenuItem(Dravodor.FUIS.Action action, ToolStripMenuItem fileItem)
        {
            // Chooses the same menu that _AddMenuItem chose and removes the item by the action's
            // name, so that name must match the created item's Name.
            if (action.MenuPath != null)
            {
                ToolStripMenuItem menuItem = this._FindStandartMenuItem(action.MenuPath.Name) as ToolStripMenuItem;
                if (menuItem != null)
                    menuItem.DropDownItems.RemoveByKey(action.Name);
            }
            else if (fileItem != null)
            {
                fileItem.DropDownItems.RemoveByKey(action.Name);
            }
        }

        Dravodor.FUIS.Action _FindFUISActionByName(string name)
        {
            // A missing manager means every lookup returns null, and the callers then skip the
            // action.
            if (this._ActionManager == null)
                return null;
            return (this._ActionManager.FindFUISAction(name));
        }

		/// <summary>
		/// Показать помощь
		/// </summary>
		private void helpShowItem_Click(object sender, EventArgs e)
		{
			// The URL is taken from the active form's own online-help info, then from the category
			// help map, then from the product's user documentation URL.
			IFormInfo activeInplaceFormInfo = ActiveFormInfo;
			string url = null;
			if (activeInplaceFormInfo != null)
			{
				IFormInfoOnlineHelp onlineHelpFormInfo = activeInplaceFormInfo as IFormInfoOnlineHelp;
				if (onlineHelpFormInfo != null)
					url = onlineHelpFormInfo.URL;

				if (String.IsNullOrEmpty(url)) //По умолчанию - справка главного окна
					url = _GetURLFromHelpManager();
			}
			else
			{
				url = _GetURLFromHelpManager();
			}

			// The session is null when no object is bound.
			var session = this.CurrentObject != null ? CurrentObject.Session : null;
			if (String.IsNullOrEmpty(url))
			{
				url = Dravodor.JalmeZo.ApplicationServer.ProductName.GetProductInfo(session.Session, ProductInfoFields.UserDocumentationURL);
			}

			HelpManager.ShowHelp(this, url, session);
		}

		/// <summary>
		/// Custom container forms use the category contained by their container attribute; other
		/// forms use the current object's category. Returns null when neither source applies.
		/// </summary>
		private string _GetURLFromHelpManager()
		{
			string url = null;
			IFormInfo inplaceFormInfo = ActiveFormInfo;
			if (inplaceFormInfo != null)
			{
				CustomContainerFormInfo customInplaceFormInfo = inplaceFormInfo as CustomContainerFormInfo;
				if (customInplaceFormInfo != null)
				{
					if (customInplaceFormInfo.ContainerAttribute != null 
						&& customInplaceFormInfo.ContainerAttribute.ContainedCategory != null)
					{
						DS.OID containedCategoryOID = customInplaceFormInfo.ContainerAttribute.ContainedCategory.Id;
						url = this._GetURLFromHelpManager(containedCategoryOID);
					}
				}
				else
				{
					if (CurrentObject != null)
					{
						DS.OID categoryOID = CurrentObject.CategoryId;
						url = this._GetURLFromHelpManager(categoryOID);
					}
				}
			}
			return url;
		}

		private string _GetURLFromHelpManager(DS.OID categoryOID)
		{
			string url = null;

			// The first map entry whose key the category is, or inherits from, wins. With several
			// matching ancestors, the map's enumeration order decides.
			foreach (var item in HelpManager.DictionaryCategoryOIDURL)
			{
				if (this.CurrentObject.Session.ObjectDataCategoriesManager.IsOrInheritedFrom(categoryOID, item.Key))
				{
					DS.OID HelpRecordOID = item.Value;

					// A matched help record that is missing or has no URL property raises an
					// ApplicationException instead of falling back.
					if (!this.CurrentObject.Session.ObjectDataManager.GetExistance(HelpRecordOID))
						throw new ApplicationException(string.Format("Help record {0} not exists", DS.OIDExtensions.ToStringRepresentation(HelpRecordOID)));

					// Only the URL tag is requested, so Values[0] is that property.
					IPropertyValueHolder[] Values = this.CurrentObject.Session.GetObjectProperties(HelpRecordOID,
						new DS.TPropertyTag[] { OnlineHelpRecord.Attributes.URL.Tag });

					if (!Values[0].Exists)
						throw new ApplicationException(string.Format("Help record {0} URL property not exists", DS.OIDExtensions.ToStringRepresentation(HelpRecordOID)));

					url = Values[0].Property.GetstrVal();

					break;
				}
			}
			return url;
		}

		#endregion

		/// <summary>
		/// Найти помню по ключу, стандартное выпадающее меню
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		private ToolStripItem _FindStandartMenuItem(string key)
		{
			if (this._MenuStrip == null)
				return null;

			// Searches top-level items only. The method returns null unless exactly one item
			// matches, so duplicate names also give null.
			ToolStripItem[] items = this._MenuStrip.Items.Find(key, false);
			if (items.Length == 1)
				return items[0];

			return null;
		}
		#region Preview && FilePreview Mode Methods
		private void _ActionFilePreviewModeInMenu()
		{
			if (this._MenuStrip != null)
			{
				Dravodor.FUIS.Action actionFilePreviewMode = this._FindFUISActionByName(StandardActionNames.ActionFilePreviewMode);


				if (actionFilePreviewMode != null && _ViewToolStrip == null)
				{
					// The preview-mode menu item is created once and kept in _ViewToolStrip for
					// later calls.
					_ViewToolStrip = actionFilePreviewMode.CreateToolStripMenuItem();
				}

				if (actionFilePreviewMode.MenuPath != null)
				{
					ToolStripMenuItem viewItem = this._FindStandartMenuItem(actionFilePreviewMode.MenuPath.Name) as ToolStripMenuItem;
					if (viewItem == null)
					{
						viewItem = new ToolStripMenuItem
						{
							Name = actionFilePreviewMode.MenuPath.Name,
							Text = actionFilePreviewMode.MenuPath.DisplayName
						};
					}
					// The item is attached only while it has no owner, so repeated calls do not
					// add it to the menu a second time.
					if (_ViewToolStrip != null && _ViewToolStrip.Owner == null)
					{
						this._MenuStrip.Items.Add(viewItem);
						if (_ViewToolStrip != null)
						{
							viewItem.DropDownItems.Add(_ViewToolStrip);
						}
					}
				}
				else
				{
					ToolStripMenuItem viewItem = this._FindStandartMenuItem(StandardMenuNames.MenuItemView) as ToolStripMenuItem;
					if (viewItem != null)
					{
						if (_ViewToolStrip != null && _ViewToolStrip.Owner == null)
						{
							this._MenuStrip.Items.Add(viewItem);
							if (_ViewToolStrip != null)
							{
								viewItem.DropDownItems.Add(_ViewToolStrip);
							}
						}
					}
				}

				if (_ViewToolStrip != null)
				{
					// The item's visibility follows PreviewVisible, and its text and icon are
					// refreshed to match the current splitter dock.
					this._ViewToolStrip.Visible = PreviewVisible;
					this._ToolSripItemFilePreviewMode_ChangeTextAndIcon();
				}
			}

		}

		private void _ToolSripItemFilePreviewMode_ChangeTextAndIcon()
		{
			// The menu item and the toolbar button get different resources for the same dock. With
			// Top, the menu shows the PreviewRight text and image, while the button shows
			// PreviewBottom, the same image _InitializeActions picks for that dock.
			if (this._Splitter.Dock == DockStyle.Top)
			{
				_ViewToolStripPreviewModeActionImageAndText("viewToolStripPreviewBottom", Resource.MenuItemViewPreviewRight, Resource.PreviewRight);
				_ChangeActionFilePreviewModeButtonPicture(Resource.PreviewBottom);
			}
			if (this._Splitter.Dock == DockStyle.Left)
			{
				_ViewToolStripPreviewModeActionImageAndText("viewToolStripPreviewRight", Resource.MenuItemViewPreviewFullScreen, Resource.PreviewBottom);
				_ChangeActionFilePreviewModeButtonPicture(Resource.PreviewRight);
			}
			if (this._Splitter.Dock == DockStyle.Bottom)
			{
				_ViewToolStripPreviewModeActionImageAndText("viewToolStripPreviewFull", Resource.MenuItemViewPreviewBottom, Resource.PreviewFullScreen);
				_ChangeActionFilePreviewModeButtonPicture(Resource.PreviewFullScreen);
			}
		}

		private void _ViewToolStripPreviewModeActionImageAndText(string name, string text, Image image)
		{
			_ViewToolStrip.Name = name;
			_ViewToolStrip.Text = text;
			_ViewToolStrip.Image = image;
		}

		private void _ChangeActionFilePreviewModeButtonPicture(Image buttonImage)
		{
			// Does nothing when the preview-mode action is missing from the manager.
			Dravodor.FUIS.Action actionFilePreviewMode = this._FindFUISActionByName(StandardActionNames.ActionFilePreviewMode);
			if (actionFilePreviewMode != null)
			{
				actionFilePreviewMode.Image = buttonImage;
			}
		}
		#endregion
		#endregion

		#endregion
	}
}
