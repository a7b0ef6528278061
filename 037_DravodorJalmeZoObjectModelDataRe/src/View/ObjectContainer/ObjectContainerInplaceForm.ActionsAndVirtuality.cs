using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Folder;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Action = Dravodor.FUIS.Action;
using AccessDenied = Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
	/// <summary>
	/// Представление контейнера объектов на форме
	/// Используется в двух случаях:
	///  1. имеет привязку к каталогу объекта и показывает объекты, лежащие строго в данном каталоге
	///  2. имеет привязку к атрибуту объекта и показывает объекты, на которые тот ссылается
	/// </summary>
	public partial class ObjectContainerInplaceForm : BasePropertiesControl, IObjectContainerInplaceForm2
	{
        #region Private methods & properties
		private void _UnadviseOnObjectContainerEvents()
		{
			_ObjectContainerControl.ContentChanged -= new EventHandler(this._ObjectContainerControl_ContentChanged);
			_ObjectContainerControl.SelectionChanged -=  new EventHandler(this._ObjectContainerControl_SelectionChanged);
		}

		/// <summary>
		/// Признак того, что необходимо сохранить настройки по умолчанию на объекте для автоматического сохранения
		/// </summary>
		protected virtual bool ViewDirty
		{
			get { return _ViewDirty; }
		}
		#endregion

		public event CancelEventHandler  BeforeOpenSelectedObjects;
		public event CancelEventHandler  BeforeContextMenuShown;
		public event CancelEventHandler  BeforeLoadObjectContainerColumns;
		public event CancelEventHandler  BeforeLoadObjectContainer;
		public event EventHandler  AfterLoadObjectContainer;
		public event CancelEventHandler BeforeAppendObjectsReferences;
		public event CancelEventHandler BeforeCreateObject;
		public event CancelEventHandler BeforeDeleteSelectedObjects;

		#region Классы-обработчики для кнопок на форме

		/// <summary>
		/// Обработчик для события, возникающего при нажатии на кнопку со специальной командой "Показать автоссылки".
		/// В зависимости от состояния ассоциированного состояния кнопки инициирует отображение ссылок со специальными атрибутами, которые не нужно показывать по умолчанию.
		/// </summary>
		protected void _ActionAutoLinksButton_Perform()
		{
			Action action = _FindFUISActionByName(InplaceForm.Actions.AutoLinks);

			// Pressing the button toggles the Checked state.
			if (action != null)
				action.Checked = !action.Checked;

			UpdateActionsButtons();

			// The description can be null, and then nothing is stored but the action still runs
			// below.
			IAttributeDescriptionHolder description = ObjectHolder.Category[ContainerAttribute.Tag];

			if (description != null && action != null)
			{
				DS.ObjectProperty prop = new DS.ObjectProperty();

				// The auto-links choice is stored as a property on the container's attribute
				// description, so it is kept per attribute.
				prop.PropertyTag = SHOW_AUTO_LINKS_TAG;
				prop.Value.SetbVal(action.Checked);

				((ISessionHolder)ObjectHolder).Session.ObjectDataManager.SetProperties(description.AttributeDescription.AttributeOID, new DS.ObjectProperty[] { prop });
			}

			ActionAutoLinkPerform();
		}

		/// <summary>
		/// Обработчик вызывается при нажатии на кнопку для добавления объектов, на которые надо сослаться, в контейнер
		/// </summary>
		protected void ActionAppendReference_Perform()
		{
			AppendObjectsReferences();
		}

		/// <summary>
		/// Обработчик вызывается при нажатии на кнопку для создания нового дочернего объекта
		/// </summary>
		protected void ActionCreateObject_Perform()
		{
			CreateObject();
		}
		
		/// <summary>
		/// Обработчик вызывается при нажатии на кнопку фиксации выбранного пункта
		/// </summary>
		protected void ActionChooseSelectedObjects_Perform()
		{
			ChooseSelectedObjects();
		}

		/// <summary>
		/// Обработчик для DeleteSelectedObjects. Удаляет выбранные ссылки в контенере
		/// <seealso cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.IStandardActions.DeleteSelectedObjectsReferences"/>/>
		/// </summary>
		protected void ActionDeleteObjectsReferences_Perform()
		{
			DeleteSelectedObjects();
		}

		/// <summary>
		/// Обработчик, который отображает редактор выделленного объекта из контейнера
		/// </summary>
		protected void ActionEditObject_Perform()
		{
			OpenSelectedObjects();
		}
		#endregion

		/// <summary>
		/// Получение набора инструментых кнопок на панели инструментов
		/// </summary>
		protected override void InitializeActionsButtons()
		{
			base.InitializeActionsButtons();

			_ActionAdjustViewMenu = new ToolStripSplitButton();
			_ActionAdjustViewMenu.Name = InplaceForm.Actions.ActionAdjustViewName;
			_ActionAdjustViewMenu.Text = Resource.SetupCurrentViewText;
			_ActionAdjustViewMenu.Image = Resource.ImageSetupCurrentView;
			_ActionAdjustViewMenu.DisplayStyle = ToolStripItemDisplayStyle.Image;
			_ActionAdjustViewMenu.ToolTipText = Resource.SetupCurrentViewText;

			FontApplier.ApplyFontToolStripItem(_ActionAdjustViewMenu);

			_ObjectContainerControl.HideFormPreview();

			// The edit item must stay at index 0 and the delete item at index 1, because the
			// handlers are wired by position here and unwired the same way in
			// UninitializeActionsButtons.
			ColumnsContextMenuStrip.Items.Add(Resource.ColumnProperties, Resource.ImageEditColumn);
			ColumnsContextMenuStrip.Items.Add(Resource.DeleteColumn, Resource.ImageDelete);
			ColumnsContextMenuStrip.Items[0].Click += new EventHandler(EditColumnMenuItem_Click);
			ColumnsContextMenuStrip.Items[1].Click += new EventHandler(DeleteColumnMenuItem_Click);
			ColumnsContextMenuStrip.Items.Add(new ToolStripSeparator());


			// External actions are added after the base buttons exist, so they are appended to the
			// same action manager.
			if (_ExternalActions != null)
			{
				foreach (var item in _ExternalActions)
				{
					_ActionManager.AppendAction(item);
				}
			}
		}

		#region Обработчики кнопок для текущего объекта формы

		private void _ActionMoveToFolder_Perform()
		{
			try
			{
				using (VirtualFolders.SourceObjectSelectionForm form = new VirtualFolders.SourceObjectSelectionForm())
				{
					form.FormCaption = Resource.SelectFolderForMoveText;
					form.Session = ((ISessionHolder)ObjectHolder).Session;
					form.ObjectsTreeView.AfterCheck +=new TreeViewEventHandler(ObjectsTreeView_AfterCheck);
					form.FormClosing += new FormClosingEventHandler(Form_FormClosing);
					
					if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
					{
						// The container is reloaded only if the move did not fail. Both catch
						// blocks below clear this flag.
						bool reloadAllRequested = true;

						DS.OID folderOID = _GetSelectedFolderFromLocStrings(form.SelectedLocationStrings);
						
						if (!folderOID.IsEmptyOrUnspecified())
						{
							bool isVirtual = false;

							using (IObjectHolder folderHolder = ((ISessionHolder)ObjectHolder).Session.OpenObject(folderOID))
							{
								bool objectCreationAllowed;
								bool searchInAllBase;
								DS.OID[] oids;

								// The folder is checked for virtuality before anything is moved,
								// so moving into a virtual folder fails before any item is
								// touched.
								isVirtual = ObjectContainerHelper.IsVirtualContainer(folderHolder,
									Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
									out objectCreationAllowed,
									out searchInAllBase,
									out oids);
							}

							if (isVirtual)
							{
								// This is thrown inside the outer try, so the outer catch shows it
								// in the exception form.
								throw new JalmeZoException(Resource.CannotMoveDocumentsToVirtualContainerText);
							}
							
							ISelectionProvider selection = this._ObjectContainerControl.Selection;
							int selectedIndex = selection.GetFirstSelectedIndex();

							// With nothing selected, the method returns without a reload, even
							// though a folder was chosen.
							if (selectedIndex == -1)
								return;

							List<DS.OID> oidList = new List<DS.OID>();
						
							// Selected indexes are walked from the first one until
							// GetNextSelectedIndex returns a negative value.
							do
							{
								oidList.Add(selection.GetObjectOID(selectedIndex));
							}
							while ((selectedIndex = selection.GetNextSelectedIndex(selectedIndex))>=0);

							try
							{
								_DoMoveSelectedObjectsToFolder(folderOID, oidList.ToArray());
							}
							catch(AccessDenied exc)
							{
								reloadAllRequested = false;
								
								ExceptionForm.ShowException(Resource.AccessDenied, exc.ToString(), ApplicationServer.ProductName.Name);
							}
							catch(Exception exc)
							{
								reloadAllRequested = false;
								
								ExceptionForm.ShowException(exc.Message, exc.ToString(), ApplicationServer.ProductName.Name);
							}

							// When the container is empty after a successful move, only the
							// selection is reset and the full reload is skipped.
							if (this._ObjectContainerControl.ObjectContainer.Count == 0 && reloadAllRequested)
							{
								selection.ResetSelection();
								return;
							}
						}

						if (reloadAllRequested)
						{
							// Setting this flag makes SaveCompleted rebuild the virtual container
							// after the next save.
							_NeedReloadVirtualContainer = true;
							_ObjectContainerControl.Reload();
							RaiseDirtyChanged(EventArgs.Empty);
						}
					}
				}
			}
			catch (System.Exception exc)
			{
				ExceptionForm.ShowException(exc.Message, exc.ToString(), Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			}
		}
		private void _ActionCopyObjects_Perform()
		{
			using (new SystemWaitCursor())
			{
				ISelectionProvider selection = this._ObjectContainerControl.Selection;
				int selectedIndex = selection.GetFirstSelectedIndex();

				if (selectedIndex == -1)
					return;

				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				do
				{
					DS.OID oid = selection.GetObjectOID(selectedIndex);

					// Ids are joined with commas and no trailing separator, for example "a,b,c".
					if (sb.Length > 0)
						sb.Append(',');

					sb.Append(oid.ToStringRepresentation());
				}
				while ((selectedIndex = selection.GetNextSelectedIndex(selectedIndex)) >= 0);

				Clipboard.SetText(sb.ToString());
			}
		}

		/// <summary>
		/// This runs while the folder dialog is closing. Closing is cancelled, and the dialog stays
		/// open, when the chosen folder's category has no documents attribute. When no folder is
		/// chosen, closing is allowed.
		/// </summary>
		private void Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			VirtualFolders.SourceObjectSelectionForm form = sender as VirtualFolders.SourceObjectSelectionForm;

			if (form != null)
			{
				DS.OID folderOID = _GetSelectedFolderFromLocStrings(form.SelectedLocationStrings);
				
				if (!folderOID.IsEmptyOrUnspecified())
				{
					// we should check if this folder can contain required objects
					bool canContainRequiredObjects = false;
					
					using(IObjectHolder holder = ((ISessionHolder)ObjectHolder).Session.OpenObject(folderOID))
					{
						if (holder.Category != null && holder.Category.Attributes != null)
						{
							for (int i = 0; i < holder.Category.Attributes.Length; i++)
							{
								if (holder.Category.Attributes[i].Tag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag))
								{
									canContainRequiredObjects = true;
									break;
								}
							}
						}
					}
					
					if (!canContainRequiredObjects)
					{
						e.Cancel = true;
						MessageBox.Show(Resource.YouCanOnlyMoveDocumentsToFolderErrorText,
							Resource.ChoiceFolderCaptionText,
							MessageBoxButtons.OK,
							MessageBoxIcon.Asterisk);
					}
				}
			}
		}

		private DS.OID _GetSelectedFolderFromLocStrings(string[] locationStrings)
		{
			DS.OID res = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			// Each location string is split on '/', and only its last segment is looked at.
			for (int i = 0; i < locationStrings.Length; i++)
			{
				string[] items = locationStrings[i].Split('/');
				if (items != null && items.Length != 0)
				{
					string lastNumber = items[items.Length - 1];

					// A path segment counts as an id only when its length equals the length of the
					// text form of an unspecified id. Paths without such a segment leave the
					// result unspecified.
					if (lastNumber.Length == Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified.ToStringRepresentation().Length)
					{
						// Only the first location string with a matching last segment is used. Any
						// later checked locations are ignored.
						res = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(lastNumber);
						break;
					}
				}
			}

			return res;
		}

		/// <summary>
		/// Checking one node clears every other check in the tree, so at most one folder stays
		/// selected as the move target.
		/// </summary>
		private void ObjectsTreeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (e.Node.Checked)
			{
				_RemoveUnnecessaryChecks(e.Node.TreeView.Nodes, e.Node);
			}
		}

		private void _RemoveUnnecessaryChecks(TreeNodeCollection nodes, TreeNode checkedNode)
		{
			foreach (TreeNode item in nodes)
			{
				if (item != checkedNode)
				{
					item.Checked = false;
				}
				// The search goes into the children of every node, including the checked node, so
				// checks are cleared at every depth of the tree.
				_RemoveUnnecessaryChecks(item.Nodes, checkedNode);
			}
		}

		private void _DoMoveSelectedObjectsToFolder(DS.OID folderOID, params DS.OID[] objectOIDs)
		{
			Exception error = null;
		
			ProgressExecutor executor = new ProgressExecutor();
			
			executor.ManualProgress = true;
			executor.Progress = 0;
			executor.Text = Resource.MovingObjectsText;
			executor.ProgressString = Resource.MovingObjectsText;
			executor.ShowStopButton = true;
			
			FontApplier.ApplyFont(executor.ProgressForm.Form);
			
			// The move runs inside the progress form. Any failure is carried out through the
			// captured error variable.
			executor.ExecuteWithProgressForm(null, delegate() 
			{
				// An empty array makes this division give infinity, but the batch loop below never
				// runs, so the value is never used.
				double step = 100.0 / objectOIDs.Length;
				double currentProgress = 0;
				
				try
				{
					int count = objectOIDs.Length;
					
					for (int offset = 0; offset < count; offset += 17)
					{
						// Stopping is checked only between batches, so a batch that has started is
						// always moved in full before the loop stops.
						if (executor.StopProgress)
						{
							break;
						}

						// The counter shows how many ids were passed in earlier batches, not
						// counting the batch about to run, so it reads 0/40 while the first batch
						// moves.
						executor.ProgressString = string.Format("{0} {1}/{2}", Resource.MovingObjectsText, offset, count);
							
						// Batches hold at most 17 ids, so the last batch takes whatever remains:
						// for 40 ids the batches are 17, 17 and 6.
						int currentSize = Math.Min(17, count - offset);
						DS.OID[] currentOIDs = new DS.OID[currentSize];
						
						for (int subIndex = 0; subIndex < currentSize; subIndex++)
						{
							currentOIDs[subIndex] = objectOIDs[subIndex + offset];
						}
						
						DoMoveSelectedObjectsToFolder(folderOID, currentOIDs);

						// Progress always advances by a full batch of 17 steps, even for the last
						// short batch, so it is capped at 100 below. For 40 ids a step is 2.5,
						// which gives 42.5, 85 and then 127.5, shown as 100.
						currentProgress += (step * 17);
						
						executor.Progress = (int)Math.Min(currentProgress, 100);
					}
				}
				catch (Exception exc)
				{
					// The exception is kept here and thrown again once the progress form has
					// returned, so that the caller's catch blocks see it.
					error = exc;
				}				
			});
			
			if (error != null)
			{
				throw error;
			}
		}

		private void _ReportPrint_Perform()
		{
			// The object is saved before its report is chosen. Printing stops only when the save
			// returns Failed.
			switch(ObjectSite.SaveObject())
			{
				case ActionStatus.Failed:
					return;
			}
			
			DS.OID[] objOIDs = ChooseReportForObject(SelectionModeEnum.SingleSelect);
			
			if (objOIDs == null || objOIDs.Length == 0)
				return;
			
			DS.OID objOID = objOIDs[0];
			
			if (objOID.IsEmptyOrUnspecified())
				return;
			
			DS.TableRestriction filter = new DS.TableRestriction();
			
			if (_ObjectContainerControl.Restrictions != null && _ObjectContainerControl.Restrictions.Count > 0)
			{
				// A single restriction is used as it is. Two or more are combined with And. With
				// no restrictions, an empty TableRestriction is passed.
				if (_ObjectContainerControl.Restrictions.Count == 1)
				{
					foreach (var item in _ObjectContainerControl.Restrictions)
					{
						filter = item.Value;
						break;
					}
				}
				else
				{
					List<object> list = new List<object>();
					
					foreach (var item in _ObjectContainerControl.Restrictions)
					{
						list.Add(item.Value);
					}
					
					filter = new DS.TableRestriction(DS.resAND.ConstVal, list.ToArray());
				}
			}
			
			PrintReportForObject(objOID, ContainerAttribute.Tag, filter);
		}

		/// <summary>
		/// Unsubscribe from toolbar/menu actions handlers
		/// </summary>
		protected override void UninitializeActionsButtons()
		{
			base.UninitializeActionsButtons();
			
			// The count check keeps unwiring from going out of range when the items were never
			// added.
			if (ColumnsContextMenuStrip.Items.Count >= 2)
			{
				ColumnsContextMenuStrip.Items[0].Click -= new EventHandler(EditColumnMenuItem_Click);
				ColumnsContextMenuStrip.Items[1].Click -= new EventHandler(DeleteColumnMenuItem_Click);
			}
		}
		#endregion
		private void _ActionSetUnreadFlag_Perform()
		{
			_SetReadingFlagsToSelectedObjects(false);
		}
		
		private void _ActionSetReadFlag_Perform()
		{
			_SetReadingFlagsToSelectedObjects(true);
		}
		
		private void _SetReadingFlagsToSelectedObjects(bool readFlag)
		{
			if (GetSelectedRowCount() == 0)
				return;
			
			List<DS.OID> oids = new List<DS.OID>();
			
			int index = GetFirstSelectedIndex();
			
			if (index < 0)
				return;
			
			do
			{
				DS.OID currentOID = GetObjectOID(index);
				
				oids.Add(currentOID);	
				
				// When an item that is open in the preview is marked unread, it is removed from
				// the pending read-flag list, so the flag does not get set back to read.
				if (_ObjectContainerControl.FormsSupport != null
				    && _ObjectContainerControl.FormsSupport.CurrentObject != null
				    && !readFlag
				    && currentOID.IsEquals(_ObjectContainerControl.FormsSupport.CurrentObject.Id))
				{
					_ObjectContainerControl.FormsSupport.RemoveFromOIDsToSetReadFlags(new DS.OID[] { currentOID });
				}
			}
			while ((index = GetNextSelectedIndex(index)) >= 0);
			
			ObjectHolderReadingHelper.SetReadingFlags(
				((ISessionHolder)ObjectHolder).Session, 
				readFlag, 
				oids.ToArray());
		}
		private void _ActionPreviewManage_Perform()
		{
			Action action = _FindFUISActionByName(InplaceForm.Actions.HidePreview);
			
			if (action != null && action.Checked)
			{
				ShowFormPreview(Orientation.Horizontal);
			}
			else
			{
				ShowFormPreview(null);
			}
		}
		
		private void _ActionShowPreviewBottom_Perform()
		{
			ShowFormPreview(Orientation.Horizontal);
		}
		private void _ActionShowPreviewRight_Perform()
		{
			ShowFormPreview(Orientation.Vertical);
		}
		
		private void _ActionHidePreview_Perform()
		{
			ShowFormPreview(null);
		}
		
		#region Свойства класса: Управление виртуальностью
		/// <summary>
		/// Атрибут объекта, к которому привязан контейнер. Если не задан явно, берется из описания встроенной формы или из контекста.
		/// </summary>
		public virtual IAttributeDescriptionHolder ContainerAttribute
		{
			get
			{
				// The attribute is looked up lazily: first the set value, then the inplace form
				// info, then the context. The first one that is not null is cached.
				if (_ContainerAttribute == null && InplaceContainerInfo != null)
				{
					_ContainerAttribute = InplaceContainerInfo.ContainerAttribute;
				}
				if (_ContainerAttribute == null)
				{
					_ContainerAttribute = ContextContainerAttribute;
				}

				return _ContainerAttribute;
			}
			set
			{
				_ContainerAttribute = value;
			}
		}

		private IInplaceContainerInfo InplaceContainerInfo
		{
			get
			{
				if (InplaceFormView == null)
					return null;

				return InplaceFormView.FormInfo as IInplaceContainerInfo;
			}
		}
		#endregion
		
		#region BasePropertiesControl members
		/// <summary>
		/// Insert all external commands into the panel on other form's panel
		/// </summary>
		protected override void InstallCommands()
		{
			base.InstallCommands();
			
			if (ToolStripProvider == null || ToolStripProvider.MainToolStrip == null || _ActionAdjustViewMenu == null)
				return;
			
			// The adjust-view button is added only when there is no views filter control and setup
			// view is enabled. UninstallCommands removes it in all cases.
			if (_ViewsFilterInfoControl == null && _SetupViewVisible)
			{					
				ToolStripProvider.MainToolStrip.Items.Add(_ActionAdjustViewMenu);
			}
		}

		/// <summary>
		/// Remove all external commands from the panel
		/// </summary>
		protected override void UninstallCommands()
		{
			base.UninstallCommands();
			
			if (ToolStripProvider == null || ToolStripProvider.MainToolStrip == null || _ActionAdjustViewMenu == null)
				return;
			
			ToolStripProvider.MainToolStrip.Items.Remove(_ActionAdjustViewMenu);
		}
		#endregion
        /// <summary>
		/// Событие после удаления выделенного объекта из контейнера
		/// </summary>
		public event EventHandler AfterDeleteSelectedObjects;
				
		/// <summary>
		/// Инициирует событие после удаления выделенного объекта из контейнера
		/// </summary>
		/// <param name="e">Параметры события</param>
		protected virtual void OnAfterDeleteSelectedObjects(System.EventArgs e)
		{
			if (this.AfterDeleteSelectedObjects != null)
			{
				this.AfterDeleteSelectedObjects(this, e);
			}
		}

		#region overrides from UserControl
		/// <summary>
		/// Сохранение формы вместе с состоянием панели поиска
		/// </summary>
		protected override void SaveRoutine()
		{
			base.SaveRoutine();
			
			if (_SearchControl != null)
			{
				_SearchControl.Save();
			}
		}
		
		/// <summary>
		/// Вызывается после того, как была проведен Save на текущей форме
		/// </summary>
		public override void SaveCompleted()
		{
			// The flag is cleared in finally so that a failed reload does not repeat after every
			// later save.
			if (_NeedReloadVirtualContainer)
			{
				try
				{
					bool isCreationAllowed;

					// The dictionary holder takes priority over the object holder when both exist.
					if (IsVirtualContainer(this.DictionaryHolder ?? this.ObjectHolder, out isCreationAllowed))
					{
						this._ReloadVirtualContainer();
					}
				}
				finally
				{					
					_NeedReloadVirtualContainer = false;
				}
			}
			
			if (_SearchControl != null)
			{
				_SearchControl.SaveCompleted();
			}

			base.SaveCompleted();
		}
		#endregion
		#region Работа с контролом _SearchControl для расширенного поиска

		/// <summary>
		/// Обработчик вызывается при нажатии на кнопку для разворачивания панели поиска
		/// </summary>
		private void _ActionSearch_Perform()
		{
			// A search panel height of zero is taken to mean the panel is collapsed, so this
			// toggles it open. Any other height closes it.
			_ToggleSearchPanel(SearchPanelHeight == 0);
		}
		#endregion
		#region Обработчики для расширенного поиска
		private void _ActionManageVirtuality_Perform()
		{
			if (ObjectSite.SaveObject() == ActionStatus.Failed)
			{
				return;
			}

			// Virtuality is refused on folders that CanDeleteFolder rejects, and the message shown
			// calls these system folders.
			if (!CanDeleteFolderHelper.CanDeleteFolder(ObjectHolder))
			{
				MessageBox.Show(Resource.VirtualityNotUsedOnSystemFoldersMessageText,
					Resource.ManageVirtuality,
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);

				return;
			}

			VirtualityVisible = !VirtualityVisible;
		}
		#endregion
		#region Свойства класса

		/// <summary>
		/// Следует ли показывать панель, с помощью которой можно вести произвольный/расширенный поиск
		/// </summary>
		public virtual bool SearchPanelVisible
		{
			get
			{
				return _SearchPanelVisible;
			}
			set
			{
				_ToggleSearchPanel(value);
			}
		}

		/// <summary>
		/// Видна ли панель управления виртуальностью в расширенном поиске
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool VirtualityVisible
		{
			get
			{
				bool virtualitySearchExpanded = false;

				if (_SearchControl != null)
				{
					virtualitySearchExpanded = _SearchControl.IsInAdvancedMode;
				}

				// When the search control is null, virtualitySearchExpanded is false, so the &&
				// stops before _SearchControl is dereferenced.
				return SearchPanelVisible && virtualitySearchExpanded && _SearchControl.AdvancedSearchPanelControl.IsVirtualityExpanded;
			}
			set
			{
				SuspendLayout();
				// This flag stops the expansion-changed handler from clearing the saved panel
				// state while this setter itself changes that state.
				_IsChangingVirtualityVisibility = true;
				try
				{
					if (value)
					{
						_CreateSearchComponents();
						
						// Сохранение текущей конфигурации панели виртуальностей
						_VirtualityVisibilityManagement_SearchPanelWasVisible = SearchPanelVisible;
						// The earlier panel visibility and advanced mode are saved before they are
						// forced on, so that hiding virtuality can restore them.
						SearchPanelVisible = true;
						
						_VirtualityVisibilityManagement_SearchControlWasInAdvancedMode = _SearchControl.IsInAdvancedMode;						
						_SearchControl.IsInAdvancedMode = true;

						// The guard keeps the handler from being subscribed more than once across
						// repeated toggles.
						if (!_IsSignedOn_AdvancedSearchPanelControl_VirtualityExpansionChanged)
						{
							_SearchControl.AdvancedSearchPanelControl.VirtualityExpansionChanged += AdvancedSearchPanelControl_VirtualityExpansionChanged;
							_IsSignedOn_AdvancedSearchPanelControl_VirtualityExpansionChanged = true;
						}
						
						_SearchControl.AdvancedSearchPanelControl.IsVirtualityExpanded = true;
					}
					else
					{
						// Восстановление конфигурации, существовавшей до включения панели виртуальностей
						if (_SearchControl != null)
						{
							_SearchControl.AdvancedSearchPanelControl.IsVirtualityExpanded = false;
							
							// A null value means the state was cleared by a change the user made,
							// so the current layout is kept rather than restored.
							if (_VirtualityVisibilityManagement_SearchControlWasInAdvancedMode.HasValue)
							{
								_SearchControl.IsInAdvancedMode = _VirtualityVisibilityManagement_SearchControlWasInAdvancedMode.Value;
							}
							
							if (_VirtualityVisibilityManagement_SearchPanelWasVisible.HasValue)
							{
								SearchPanelVisible = _VirtualityVisibilityManagement_SearchPanelWasVisible.Value;
							}
						}
					}
				}
				finally
				{
					_IsChangingVirtualityVisibility = false;
					ResumeLayout();
				}
			}
		}
		#endregion
		#region Event handlers

		private void AdvancedSearchPanelControl_VirtualityExpansionChanged(object sender, EventArgs e)
		{
			Action mngVirt = _FindFUISActionByName(InplaceForm.Actions.ManageVirtuality);

			if (mngVirt != null)
			{
				mngVirt.Checked = VirtualityVisible;
			}

			_BreakVirtualityVisibilityInheritance();
		}
		#endregion
		#region Virtuality strategy helpers
		/// <summary>
		/// An expansion change made by the user, outside the VirtualityVisible setter, drops the
		/// saved state, so later hiding does not undo what the user chose.
		/// </summary>
		private void _BreakVirtualityVisibilityInheritance()
		{
			if (_IsChangingVirtualityVisibility)
				return;

			_VirtualityVisibilityManagement_SearchPanelWasVisible = null;
			_VirtualityVisibilityManagement_SearchControlWasInAdvancedMode = null;
		}

		/// <summary>
		/// Возвращает признак того, что контейнер относится к категории виртуальных. Делегирует основную работу вызову 
		/// METHOD:Dravodor.JalmeZo.ObjectModel.Data.ObjectContainerHelper.IsVirtualContainer
		/// Эта версия перегрузки эквивалентна вызову IsVirtualContainer с другими параметрами. Используется, когда необходимо узнать, что контейнер виртуален, однако необходимости в других параметрах(objectCreationAllowed,searchInAllBase) нет.
		/// </summary>
		/// <param name="holder">Объект текущего контейнера</param>
		/// <param name="objectCreationAllowed">Вернуть true, если есть возможность создавать объект, а false, если нет.</param>
		/// <returns>Значение true, если контейнер виртуален.</returns>
		public bool IsVirtualContainer(IObjectHolder holder, out bool objectCreationAllowed)
		{
			bool dummy;

			return IsVirtualContainer(holder, out objectCreationAllowed, out dummy);
		}

		/// <summary>
		/// Возвращает признак виртуальности текущего контейнера. Результат вычисляется один раз и затем берется из кэша.
		/// </summary>
		/// <param name="holder">Объект, который нужно проверить на виртуальность</param>
		/// <param name="objectCreationAllowed">
		/// Разрешено ли в виртуальной папке создавать документы.
		/// <remarks>Этот параметр возвращается всегда, поэтому сначала необходимо определять, что контейнер виртуален и только потом использовать этот параметр для определения разрешимости создания объектов в контейнере.</remarks>
		/// </param>
		/// <param name="searchInAllBase">
		/// Разрешен ли поиск по всей базе.
		/// <remarks>Этот параметр возвращается всегда. Этот признак может быть полезен только тогда, когда контейнер признан виртуальным.</remarks>
		/// </param>
		/// <returns>Значение true, если контейнер виртуален.</returns>
		public bool IsVirtualContainer(IObjectHolder holder, out bool objectCreationAllowed, out bool searchInAllBase)
		{
			objectCreationAllowed = true;
			searchInAllBase = false;
			
			// Once computed, the cached result is returned for any holder, including a different
			// holder or null.
			if (__IsVirtual.HasValue)
			{
				objectCreationAllowed = __IsVirtualCreationAllowed;
				searchInAllBase = __IsSearchInAllBase;
				
				return __IsVirtual.Value;
			}
			
			// A null holder returns false without caching, so a later call can still compute a
			// result.
			if (holder == null)
				return false;

			DS.TPropertyTag tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Empty;

			// When the container is built from object references, the tag comes from the
			// dictionary's "Documents" attribute. If that is missing, the empty tag is passed.
			if (!ContainerByObjectReferences)
			{
				tag = ContainerAttribute.Tag;
			}
			else if (this.DictionaryHolder != null)
			{
				IAttributeDescriptionHolder attr = this.DictionaryHolder.Category["Documents"];

				if (attr != null)
				{
					tag = attr.Tag;
				}
			}

			DS.OID[] virtualDocOIDs;
			
			bool isVirtual = ObjectContainerHelper.IsVirtualContainer(
				holder,
				tag,
				out objectCreationAllowed,
				out searchInAllBase,
				out virtualDocOIDs);
				
			__IsVirtualCreationAllowed = objectCreationAllowed;
			__IsSearchInAllBase = searchInAllBase;
			__IsVirtual = isVirtual;
			return isVirtual;
		}
		#endregion

		/// <summary>
		/// Объект, который был сгенерирован системой при создании нового объекта.
		/// Заполняется после сохранения объекта и содержит Id вновь созданного объекта.
		/// </summary>
		private DS.OID _CreatedObjectOID
		{
			get
			{
				return __CreatedObjectOID;
			}
			set
			{
				__CreatedObjectOID = value;

				// Auto-selection of the new object is set only while the preview is hidden. With
				// the preview visible, the previous flag stays as it was.
				if (!_ObjectContainerControl.FormPreviewVisible)
				{
					_IsNeedSetSelection = !value.IsEmptyOrUnspecified();
				}
			}
		}
		
		/// <summary>
		/// Flag, stating that prior to adding new object this class asked any registered BeforeCreateObject handlers whether any of them cancels the operation.
		/// </summary>
		/// <returns>true, if operation was cancelled; otherwise false</returns>
		protected virtual bool _IsBeforeCreateObjectCanceledAction()
		{
			return _IsDelegateCanceledAction(BeforeCreateObject, false);
		}
	}
}
