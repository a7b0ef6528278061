/*
 * Implements the form-hosting side of a container control that shows several inplace forms for one
 * object as tab pages, ordered by form priority. InstallFormInfos creates and registers form
 * holders in _KnownFormInfos and the _FormPriorites buckets and drops those no longer offered.
 * SetSite must come before InitNewObject or LoadObject, which pass the object to every holder in
 * priority order and then pick the tab to activate. QueryShutdown asks each enabled form in turn
 * whether it may close, and Shutdown releases forms, events and object references so the same
 * control can be loaded again. Save, close, delete and preview-layout actions are also handled
 * here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using DS;
using Dravodor.FUIS;
using Dravodor.FUIS.Controls;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	// ----------------

	public partial class InplaceFormCollectionContainerControl : UserControl, IInplaceFormCollectionContainer
	{
		#region PREVIEW

		/// <summary>
		/// Cycles the preview layout through three splitter docks: Left goes to Bottom, Bottom goes
		/// to Top, and Top goes back to Left. Only the Bottom state hides the splitter and the tab
		/// control. Any other dock value leaves everything unchanged.
		/// </summary>
		private void _ActionFilePreviewMode_ChangeTextAndIcon()
		{
			// The button picture is set before the dock changes, so each picture is chosen by the
			// dock being left.
			if (_Splitter.Dock == DockStyle.Left)
			{
				// Set Action text and mode
				_ChangeActionFilePreviewModeButtonPicture(Resource.PreviewFullScreen);
				// change mode
				_Splitter.Dock = DockStyle.Bottom;
				_Splitter.Visible = false;
				_InplaceFormsTabControl.Visible = false;
				// The view tool strip item is updated only when a view tool strip exists; Shutdown
				// sets it back to null.
				if (_ViewToolStrip != null)
				{
					_ToolSripItemFilePreviewMode_ChangeTextAndIcon();
				}
			}
			else if (_Splitter.Dock == DockStyle.Top)
			{
				// Set Action text and mode
				_ChangeActionFilePreviewModeButtonPicture(Resource.PreviewRight);
				// change mode
				_Splitter.Dock = DockStyle.Left;
				_Splitter.Visible = true;
				_InplaceFormsTabControl.Visible = true;
				if (_ViewToolStrip != null)
				{
					_ToolSripItemFilePreviewMode_ChangeTextAndIcon();
				}
			}
			else if (_Splitter.Dock == DockStyle.Bottom)
			{
				// Set Action text and mode
				_ChangeActionFilePreviewModeButtonPicture(Resource.PreviewBottom);
				// change mode
				_Splitter.Dock = DockStyle.Top;
				_Splitter.Visible = true;
				_InplaceFormsTabControl.Visible = true;
				if (_ViewToolStrip != null)
				{
					_ToolSripItemFilePreviewMode_ChangeTextAndIcon();
				}
			}
		}

		private void _ActionFilePreviewMode_Perform()
		{
			// Clears any splitter drag in progress so that a drag begun under the old dock does
			// not carry over into the new layout.
			_SplitterMoving = false;
			_SplitterMovingVertical = false;
			_ActionFilePreviewMode_ChangeTextAndIcon();
		}

		#endregion // PREVIEW

		// ----------------

		private void _ActionCloseForm_Perform()
		{
			// The wait cursor is shown for the whole close sequence, including any save.
			using (new SystemWaitCursor())
			{
				// Outside the WindowForm context this action does nothing.
				if (_ViewContext == ViewContext.WindowForm)
				{
					IWindowForm windowForm = _ViewSite.ContextForm as IWindowForm;
					if (windowForm != null)
					{
						// The window form asks whether changes should be saved. Cancel stops the
						// close, and a save request saves before the shutdown.
						ShutdownStatus shutdownStatus = windowForm.QueryShutdown(ShutdownMode.QuerySaveChanges);
						if (shutdownStatus == ShutdownStatus.UserCancel)
						{
							return;
						}
						else if (shutdownStatus == ShutdownStatus.UserWantSaveChanges)
						{
							SaveObject();
						}
						windowForm.Shutdown();
						return;
					}
					else
					{
						// A browser form is shut down directly, without asking about unsaved
						// changes.
						IBrowserForm browserForm = _ViewSite.ContextForm as IBrowserForm;
						if (browserForm != null)
						{
							browserForm.Shutdown();
						}
					}
				}
			}
		}

		/// <summary>
		/// True only while the save-and-close action runs, so code called during that save can tell
		/// it apart from a plain save. The finally block always resets it.
		/// </summary>
		public bool IsSaveAndCloseContext { get; protected set; }
        
		private void _ActionSaveAndCloseObject_Perform()
		{
            IsSaveAndCloseContext = true;
			try
			{
				// The owner form is closed unless saving returns Failed, so the OK and Error
				// results both close it. An exception skips the close and leaves the form open.
				if (_DoSaveInternal() != ActionStatus.Failed)
				{ // OK or Error
					Form ownerForm = ParentForm as Form;
					if (ownerForm != null)
					{
						ownerForm.Close();
					}
				}
			}
			catch (omg.org.CORBA.COMM_FAILURE)
			{ // Application Server was shutdown
				// A CORBA communication failure is rethrown rather than shown, so callers can
				// react to losing the application server.
				throw;
			}
			catch (Exception exc)
			{
				// Any other exception is shown to the user and the form stays open.
				Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc, Resource.SaveChanges);
			}
            finally
            {
                IsSaveAndCloseContext = false;
            }
		}

		private void _ActionDeleteObject_Perform()
		{
			DeleteObject();
		}

		private void _ActionSaveObject_Perform()
		{
			try
			{
				// The save status is ignored here; only exceptions are reported.
				_DoSaveInternal();
			}
			catch (omg.org.CORBA.COMM_FAILURE)
			{ // Application Server was shutdown
				throw;
			}
			catch (Exception exc)
			{
				ExceptionForm.ShowException(exc, Resource.SaveChanges);
			}
		}

		private ActionStatus _DoSaveInternal()
		{
			return SaveObject();
		}

		// ----------------

		#region IInplaceFormCollectionContainer Members

		public ICommandsExtSupport CommandsExtSupport
		{
			get
			{ 
				return _CommandsExtSupport;
			}
		}

		/// <summary>
		/// Erstellt sämtliche Formulare neu, obwohl das Objekt selbst das selbe bleibt.
		/// Zuvor wird das Verhalten getestet, ob eventuelle Änderungen gespeichert werden sollen.
		/// </summary>
		public void ReloadForms()
		{
			// Reloading needs a loaded or new object to reload.
			if (CurrentObject == null)
			{
				throw new InvalidOperationException();
			}
			// The site, container attribute, object and object site are copied into locals first,
			// because Shutdown clears _LoadedObject, _NewObject and _ObjectSite.
			IViewSite viewSite = _ViewSite;
			IAttributeDescriptionHolder contextContainerAttribute = _ContextContainerAttribute;
			IObjectHolder loadedObject = CurrentObject;
			IObjectSite objectSite = _ObjectSite;
			// The shutdown query uses ForgetChanges and its result is not checked, so the forms
			// are rebuilt whatever the answer is.
			this.QueryShutdown(ShutdownMode.ForgetChanges);
			this.Shutdown();

			// SetSite must run before LoadObject, because LoadObject throws when _ViewSite is
			// null.
			SetSite(viewSite);
			LoadObject(loadedObject, contextContainerAttribute, objectSite);
		}

		public void UnInstallFormInfos(string[] formUniqueNames)
		{
			// Layout is suspended while tab pages are removed and always resumed in the finally
			// block, even if destroying a form throws.
			_InplaceFormsTabControl.SuspendLayout();
			try
			{
				// A name array removes only those forms, and names that are not known are skipped.
				// Null removes every form. An empty array removes nothing.
				if (formUniqueNames != null)
				{
					foreach (string formUniqueName in formUniqueNames)
					{
						InplaceFormHolder inplaceFormHolder;
						if (_KnownFormInfos.TryGetValue(formUniqueName, out inplaceFormHolder))
						{
							// Per-name removal swallows errors from destroying the form, so the
							// entry is still removed from the dictionaries.
							try
							{ // can be throw exception from appserver
								_DestroyInplaceFormHolder(inplaceFormHolder);
							}
							catch
							{ }
							_KnownFormInfos.Remove(formUniqueName);
							_RemoveFormPriority(formUniqueName);
						}
					}
				}
				else
				{ // Alle:
					// When removing all forms, a failure while destroying one is not caught, so it
					// propagates before _KnownFormInfos is cleared.
					foreach (var formHolder in _KnownFormInfos)
					{
						_DestroyInplaceFormHolder(formHolder.Value);
					}
					_KnownFormInfos.Clear();
					_RemoveFormPriority(null);
				}
			}
			finally
			{
				_InplaceFormsTabControl.ResumeLayout();
			}
		}

		private void _DestroyInplaceFormHolder(InplaceFormHolder inplaceFormHolder)
		{
			// The active form is deactivated before it is disposed, so _ActiveInplaceFormHolder
			// never points at a disposed holder.
			if (_ActiveInplaceFormHolder == inplaceFormHolder)
			{
				_DeactivateActiveInplaceFormHolder();
			}
			// The dirty handler is detached before disposal, so a dead form can no longer raise
			// the container's dirty event.
			inplaceFormHolder.PersistObject.DirtyChanged -= PersistObject_DirtyChanged;
			inplaceFormHolder.Dispose();
		}

		/// <summary>
		/// A name removes that form from every priority bucket. Null clears every priority bucket
		/// and the priority-ordered list instead.
		/// </summary>
		private void _RemoveFormPriority(string formUniqueName)
		{
			if (formUniqueName != null)
			{
				foreach (KeyValuePair<FormPriority, Dictionary<string, object>> kvp in _FormPriorites)
				{
					kvp.Value.Remove(formUniqueName);
				}
			}
			else
			{
				_FormPriorites.Clear();
				_FormsByPriority.Clear();
			}
		}

		/// <summary>
		/// Derives the container's minimum size from the main view form's control. For example, a
		/// control minimum of 400x300 with the own main tool strip at height 25 gives 400x353 (300
		/// + 25 + 28).
		/// </summary>
		public override Size MinimumSize
		{
			get
			{
				InplaceFormHolder inplaceFormHolder = MainViewInplaceForm;
				if (inplaceFormHolder == null || inplaceFormHolder.InplaceForm == null)
				{
					return base.MinimumSize;
				}
				else if (inplaceFormHolder.InplaceForm.Control != null)
				{
					Size size = inplaceFormHolder.InplaceForm.Control.MinimumSize;
					// The tool strip height is added only when this control uses its own
					// _MainToolStrip rather than one supplied from outside.
					if (this.MainToolStrip == _MainToolStrip)
					{
						size.Height = size.Height + this.MainToolStrip.Size.Height;
					}
					size.Height += 28;
					return size;
				}
				else
				{
					return base.MinimumSize;
				}
			}
			set
			{
				InplaceFormHolder inplaceFormHolder = MainViewInplaceForm;
				// The setter sends the value to the main view form's control when one exists, and
				// to the base control otherwise.
				if (inplaceFormHolder != null && inplaceFormHolder.InplaceForm.Control != null)
					inplaceFormHolder.InplaceForm.Control.MinimumSize = value;
				else
					base.MinimumSize = value;
			}
		}

		private void _ShowTabControlToolBarAndMenu(bool hide)
		{
			// Passing true makes the tab control, the own main tool strip and the menu strip
			// visible; false hides them.
			_InplaceFormsTabControl.Visible = hide;
			if (this.MainToolStrip == _MainToolStrip)
			{
				_MainToolStrip.Visible = hide;
			}
			if (_MenuStrip != null)
			{
				_MenuStrip.Visible = hide;
			}
		}

		public FormContext FormContext
		{
			get
			{
				return _FormContext;
			}
		}

		public void InstallFormInfos(ICategoryDescriptionHolder category, IFormInfo[] formInfos, FormContext formContext, IJalmeZoSession session)
		{
			// The form context is stored even when formInfos is null and the call then returns
			// without any other change.
			_FormContext = formContext;
			if (formInfos == null)
				return;
			// An empty array removes every form and action and hides the tab control, tool strip
			// and menu. Processing then continues with nothing to install.
			if (formInfos.Length == 0)
			{
				this.UnInstallFormInfos(null);
				this._UninitializeActions();
				_ShowTabControlToolBarAndMenu(false);
				this.UpdateButtonsState();
			}

			// countsAsInstalled holds every offered name that passes the visibility filter,
			// whether it is new or already known. toInstall groups only the unknown ones by
			// priority, and the SortedDictionary hands them out in ascending priority order.
			Dictionary<string, object> countsAsInstalled = new Dictionary<string, object>();
			SortedDictionary<FormPriority, List<IFormInfo>> toInstall = new SortedDictionary<FormPriority, List<IFormInfo>>();

			foreach (IFormInfo formInfo in formInfos)
			{
				string uniqueName = formInfo.UniqueName;
				// A null or empty _VisibleFormsUniqueNames means no filter, so every offered form
				// passes.
				if (_VisibleFormsUniqueNames == null ||
					_VisibleFormsUniqueNames.Count == 0 ||
					_VisibleFormsUniqueNames.ContainsKey(uniqueName))
				{
					countsAsInstalled[uniqueName] = null;

					if (!_KnownFormInfos.ContainsKey(uniqueName))
					{
						FormPriority newFormPriority = formInfo.Priority;
						List<IFormInfo> list;
						if (!toInstall.TryGetValue(newFormPriority, out list))
						{
							list = new List<IFormInfo>();
							toInstall.Add(newFormPriority, list);
						}
						list.Add(formInfo);
					}
				}
			}

			foreach (KeyValuePair<FormPriority, List<IFormInfo>> kvp in toInstall)
			{
				foreach (IFormInfo formInfo in kvp.Value)
				{
					InplaceFormHolder inplaceFormHolder;
					try
					{
						// Creating a holder can fail for a single form. The error is shown and
						// that form is skipped, so the others still install.
						inplaceFormHolder = new InplaceFormHolder(
							formInfo,
							this,
							_TabPagesImageList,
							_InplaceFormsTabControl);
					}
					catch (Exception exc)
					{
						ExceptionForm.ShowException(exc, ProductName);
						continue;
					}

					// Each new holder is registered by unique name and in its priority bucket. It
					// is then wired to the dirty event, told its container, and given the current
					// site when one is set.
					_KnownFormInfos[formInfo.UniqueName] = inplaceFormHolder;

					Dictionary<string, object> formPriority;
					if (!_FormPriorites.TryGetValue(kvp.Key, out formPriority))
					{
						formPriority = new Dictionary<string, object>();
						_FormPriorites.Add(kvp.Key, formPriority);
					}
					formPriority[formInfo.UniqueName] = null;
					
					inplaceFormHolder.PersistObject.DirtyChanged += new EventHandler(PersistObject_DirtyChanged);
					inplaceFormHolder.InplaceForm.SetInplaceFormContainer(this);
					if (_ViewSite != null)
						inplaceFormHolder.InplaceForm.SetSite(_ViewSite);
				}
			}

			// Folgende Formulare gibt es nicht mehr
			List<string> knownToRemove = new List<string>();
			// Known forms missing from countsAsInstalled are removed. For example, with A and B
			// known and B and C offered, C is created and A is removed.
			foreach (KeyValuePair<string, InplaceFormHolder> kvp in _KnownFormInfos)
			{
				if (!countsAsInstalled.ContainsKey(kvp.Key))
					knownToRemove.Add(kvp.Key);
			}
			this.UnInstallFormInfos(knownToRemove.ToArray());

			// The priority-ordered list is rebuilt after all additions and removals, so
			// FormsByPriority reflects the final set.
			_InitializeFormsByPriority();
			List<InplaceFormHolder> formsByPriority = FormsByPriority;
			// ---------------------
			_InitializeFormDesignSettings(session, category);
			// Every known form is marked visible before the saved field design settings are
			// applied.
			foreach (KeyValuePair<string, InplaceFormHolder> kvp in _KnownFormInfos)
			{
				kvp.Value.SetVisibleState(true);
			}
			FormDesignLoad(FormDesignSettings.FieldSettings);

			// Installiert die Controls nach einander, delegiert an InstallInContainerComplete von jedem einzelnen InplaceFormHolder
			foreach (InplaceFormHolder inplaceFormHolder in formsByPriority)
			{
				// Each form finishes installing in priority order, and subscribers are notified
				// after each one completes.
				inplaceFormHolder.InstallInContainerComplete(inplaceFormHolder);
				if (this.InstallChildFormInContainerComplette != null)
				{
					InstallFormInContanerEventArgs eventArgs = new InstallFormInContanerEventArgs(inplaceFormHolder);
					this.OnInstallChildFormInContainerComplette(eventArgs);
				}
			}
		}

		protected virtual void OnInstallChildFormInContainerComplette(InstallFormInContanerEventArgs e)
		{
			if (this.InstallChildFormInContainerComplette != null)
			{
				InstallChildFormInContainerComplette(this, e);
			}
		}

		public event InstallFormInContanerEventHandler InstallChildFormInContainerComplette;

		/// <summary>
		/// A form counts as hidden when it is not installed, is disabled, or has no tab page.
		/// </summary>
		public bool IsFormHidden(string uniqueName)
		{
			// Not installed forms are also hidden
			InplaceFormHolder inplaceFormHolder;
			if (!_KnownFormInfos.TryGetValue(uniqueName, out inplaceFormHolder))
			{
				return true;
			}
			return !inplaceFormHolder.Enabled || inplaceFormHolder.FormPage == null;
		}

		private void _ResetTabPageVisiblity()
		{
			_InitializeFormsByPriority();
			List<InplaceFormHolder> formsByPriority = FormsByPriority;
			foreach (InplaceFormHolder inplaceFormHolder in formsByPriority)
			{
				// Disabled forms that still own a tab page are made visible again, and every
				// form's runtime-hidden flag is cleared.
				if (!inplaceFormHolder.Enabled && inplaceFormHolder.FormPage != null)
				{ // (Wieder eingeschaltet)
					inplaceFormHolder.SetVisibleState(true);
				}
				inplaceFormHolder.HiddenAtRuntime = false;
			}

			// The current tab pages are captured by the unique name of the holder in each page's
			// Tag. This assumes every page's Tag is an InplaceFormHolder.
			var recaptureTabPages = new Dictionary<string, TabPage>();
			for (int i = 0; i < _InplaceFormsTabControl.TabPages.Count; i++)
			{
				TabPage tabPage = _InplaceFormsTabControl.TabPages[i];
				InplaceFormHolder ifh = (InplaceFormHolder)tabPage.Tag;
				recaptureTabPages[((IExtensionContextInfo)(ifh.FormInfo)).UniqueName] = tabPage;
			}
			// The pages are re-added in the enumeration order of the priority buckets. Captured
			// pages whose name is in no bucket are not added back.
			_InplaceFormsTabControl.TabPages.Clear();
			var sortedTabPages = new List<TabPage>();
			// Add in Order:
			foreach (KeyValuePair<FormPriority, Dictionary<string, object>> kvp in _FormPriorites)
			{
				foreach (KeyValuePair<string, object> fp in kvp.Value)
				{
					InplaceFormHolder inplaceFormHolder;
					if (_KnownFormInfos.TryGetValue(fp.Key, out inplaceFormHolder))
					{
						string uniqueName = ((IExtensionContextInfo)(inplaceFormHolder.FormInfo)).UniqueName;
						if (recaptureTabPages.ContainsKey(uniqueName))
						{
							TabPage page = recaptureTabPages[uniqueName];
							sortedTabPages.Add(page);
						}
					}
				}
			}
			_InplaceFormsTabControl.TabPages.AddRange(sortedTabPages.ToArray());
		}

		/// <summary>
		/// Subscriptions to this event are discarded, so handlers added to it are never called.
		/// </summary>
		public event CancelEventHandler SelectVisibleInplaceFormContextMenuShowing
		{
			add { }
			remove { }
		}

		/// <summary>
		/// Loads component settings, then selects the starting tab. It returns true when a tab was
		/// initialized here, and false when the caller must initialize the selected tab itself.
		/// </summary>
		private bool _LoadSettings()
		{
			try
			{
				_LoadComponentSettings();

				InplaceFormHolder inplaceFormHolderAttachments = null;
				InplaceFormHolder inplaceFormHolderFolder = null;
				// Scans the forms in priority-bucket order for a folder-type form and an
				// attachments form. When several forms match, the last one scanned wins.
				foreach (KeyValuePair<FormPriority, Dictionary<string, object>> kvp in _FormPriorites)
				{
					foreach (string uniqueName in Sets.GetKeyArray(kvp.Value))
					{
						InplaceFormHolder inplaceFormHolder;
						if (_KnownFormInfos.TryGetValue(uniqueName, out inplaceFormHolder))
						{
							if (inplaceFormHolder.InplaceForm is FolderControl)
							{
								inplaceFormHolderFolder = inplaceFormHolder;
							}
							else if (inplaceFormHolder.InplaceForm is Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary.DictionaryFolderForm)
							{
								inplaceFormHolderFolder = inplaceFormHolder;
							}
							else
							{
								IInplaceContainerInfo inplaceContainerInfo = inplaceFormHolder.FormInfo as IInplaceContainerInfo;
								if (inplaceContainerInfo != null && inplaceContainerInfo.ContainerAttribute != null)
								{
									// An attachments form is one whose container attribute is the
									// Documents attribute of a Folder category, or of a Dictionary
									// category, or of a category inherited from one of them.
									if (
										PropertyTag.Equals(inplaceContainerInfo.ContainerAttribute.Tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag) &&
										inplaceContainerInfo.ContainerAttribute.ParentCategory != null && inplaceContainerInfo.ContainerAttribute.ParentCategory.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Category.OID))
									{
										inplaceFormHolderAttachments = inplaceFormHolder;
									}
									else if (PropertyTag.Equals(inplaceContainerInfo.ContainerAttribute.Tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Attributes.Documents.Tag) && inplaceContainerInfo.ContainerAttribute.ParentCategory != null &&
										inplaceContainerInfo.ContainerAttribute.ParentCategory.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Category.OID))
									{
										inplaceFormHolderAttachments = inplaceFormHolder;
									}
								}
							}
						}
					}
				}

				InplaceFormHolder inplaceFormHolderToSelect = null;
				// A new object opens on the folder form, or on the main view if there is none. An
				// existing object opens on the attachments form, or on the main view if there is
				// none.
				if (_IsNew)
				{
					if (inplaceFormHolderFolder != null)
					{
						inplaceFormHolderToSelect = inplaceFormHolderFolder;
					}
					else
					{
						inplaceFormHolderToSelect = this.MainViewInplaceForm;
					}
				}
				else
				{
					inplaceFormHolderToSelect = inplaceFormHolderAttachments ?? this.MainViewInplaceForm;
				}

				if (inplaceFormHolderToSelect != null)
				{
					// If the target tab is already selected, changing the selection would not
					// initialize it, so it is initialized directly.
					if (_InplaceFormsTabControl.SelectedTab != null && _InplaceFormsTabControl.SelectedTab.Equals(inplaceFormHolderToSelect.FormPage))
					{
						this._InitializeSelectedTab();
						return true;
					}
					if (inplaceFormHolderToSelect.Enabled)
					{
						// While this flag is set, _InitializeSelectedTab returns at once. This
						// keeps initialization from running during the selection change, and it is
						// then run exactly once below.
						this._DelayInitializeSelectedTab = true;
						try
						{
							_InplaceFormsTabControl.SelectedTab = inplaceFormHolderToSelect.FormPage;
						}
						finally
						{					
							this._DelayInitializeSelectedTab = false;
						}
						this._InitializeSelectedTab();
						return true;
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
			// Reached when there is no target or the target form is disabled.
			return false;
		}

		private void PersistObject_DirtyChanged(object sender, EventArgs e)
		{
			// Dirty changes from any installed form are forwarded as the container's own dirty
			// event.
			RaiseDirtyChanged(e);
		}

		public bool ActionSaveVisibility
		{
			get
			{
				// Reports false when no save action exists, and the setter does nothing in that
				// case.
				Dravodor.FUIS.Action fuisAction = _FindFUISActionByName(StandardActionNames.ActionSaveObject);
				if (fuisAction == null)
					return false;
				else
					return fuisAction.Visible;
			}
			set
			{
				Dravodor.FUIS.Action fuisAction = _FindFUISActionByName(StandardActionNames.ActionSaveObject);
				if (fuisAction != null)
					fuisAction.Visible = value;
			}
		}

		public bool ActionDeleteVisibility
		{
			get
			{
				// Same pattern as the save visibility property, applied to the delete action.
				Dravodor.FUIS.Action fuisAction = _FindFUISActionByName(StandardActionNames.ActionDeleteObject);
				if (fuisAction == null)
					return false;
				else
					return fuisAction.Visible;
			}
			set
			{
				Dravodor.FUIS.Action fuisAction = _FindFUISActionByName(StandardActionNames.ActionDeleteObject);
				if (fuisAction != null)
					fuisAction.Visible = value;
			}
		}

		#endregion // IInplaceFormCollectionContainer Members

		// ----------------

		#region IInplaceFormView Members

		public void Activate()
		{
		}

		public void Deactivate()
		{
		}

		public void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
		}

		public void SetInplaceFormContainer(IInplaceFormCollectionContainer inplaceFormCollectionContainer)
		{
		}

		/// <summary>
		/// The container itself serves as the control of this view.
		/// </summary>
		public Control Control
		{
			get
			{
				return this;
			}
		}

		#endregion // IInplaceFormView Members

		// ----------------

		#region IForm Members

		public void SetSite(IViewSite formSite)
		{
			// Actions are torn down while the old site is still set, then the menu, status bar and
			// actions are built against the new site.
			this._UninitializeActions();
			this._ViewSite = formSite;
			this._InitializeMenuAndStatusBar();
			this._InitializeActions();
			// The new site is passed to every form registered in a priority bucket that is also
			// known.
			foreach (KeyValuePair<FormPriority, Dictionary<string, object>> kvp in _FormPriorites)
			{
				foreach (KeyValuePair<string, object> fp in kvp.Value)
				{
					InplaceFormHolder inplaceFormHolder;
					if (_KnownFormInfos.TryGetValue(fp.Key, out inplaceFormHolder))
					{
						inplaceFormHolder.InplaceForm.SetSite(formSite);
					}
				}
			}
		}

		public void Shutdown()
		{
			// Tear-down order matters: the preview and attachment handlers are detached and the
			// actions removed before the forms are shut down.
			this._ReadOnly = false;
			this._UnitializeFormDesignSettings();
			this._UpdateChildControlsPositions(true);
			this._ReleaseAttachmentsInplaceForm();
			UnloadPreview();
			this._UninitializeActions();
			this._ViewToolStrip = null;
			this._UnAdviseFromObjectHolderEvents();
			// The priority list is read before the active form is deactivated, and then every form
			// in it is shut down.
			var formsByPriority = FormsByPriority;
			this._DeactivateActiveInplaceFormHolder();
			foreach (InplaceFormHolder inplaceFormHolder in formsByPriority)
			{
				inplaceFormHolder.Shutdown();
			}
			// The object references are cleared, which is why ReloadForms saves them first.
			// _ViewSite is kept.
			_LoadedObject = null;
			_NewObject = null;
			_ObjectSite = null;

			this._SelectionModeChanged = false;
			this._ContentsRestrictionChanged = false;
			this._SettingsKey = null;
			// The after-shutdown event is raised last, once the container is fully reset.
			this.RaiseOnAfterShutdown(EventArgs.Empty);
		}

		private void _AdviseOnAttachmentInplaceForm()
		{
			// Subscribes through the AttachmentsInplaceForm property, but the release method below
			// works on the _AttachmentsInplaceForm field and nulls it.
			if (this.AttachmentsInplaceForm != null)
			{
				AttachmentsInplaceForm.AttachmentContainerView.AfterRemoveAttachment += AttachmentContainerView_AfterRemoveAttachment;
				AttachmentsInplaceForm.AttachmentContainerView.AfterAddAttachment += AttachmentContainerView_AfterAddAttachment;
			}
		}

		private void _ReleaseAttachmentsInplaceForm()
		{
			if (_AttachmentsInplaceForm != null)
			{
				_AttachmentsInplaceForm.AttachmentContainerView.AfterRemoveAttachment -= AttachmentContainerView_AfterRemoveAttachment;
				_AttachmentsInplaceForm.AttachmentContainerView.AfterAddAttachment -= AttachmentContainerView_AfterAddAttachment;
				_AttachmentsInplaceForm = null;
			}
		}

		public ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
		{
			// Design mode has its own shutdown query and skips all the checks below.
			if (this.FormDesignMode)
			{
				return this._FormDesignModeQueryShutdown(shutdownMode);
			}
			//
			// Preview-Control vor dem finalen ShutDown aushängen, damit das die Attachments nicht beeinflusst
			//
			if (_PreviewFormsSupport != null)
			{
				if (_PreviewObject != null)
				{
					// The previously selected attachment list item is reselected before the
					// preview form is shut down. A cancel from the preview stops the whole
					// shutdown.
					if (_AttachmentsListViewPreviousSelectedIndex >= 0)
					{
						_AttachmentsListView.Items[_AttachmentsListViewPreviousSelectedIndex].Selected = true;
					}
					if (_PreviewFormsSupport.ShutdownInplaceForm(shutdownMode) == ShutdownStatus.UserCancel)
					{
						return ShutdownStatus.UserCancel;
					}
				}
			}
			// ---------------
			CancelEventArgs beforeShutdownArgs = new CancelEventArgs();
			// Any before-shutdown subscriber can cancel by setting Cancel.
			this.RaiseOnBeforeShutdown(beforeShutdownArgs);
			if (beforeShutdownArgs.Cancel)
			{
				return ShutdownStatus.UserCancel;
			}

			List<InplaceFormHolder> formsByPriority = FormsByPriority;
			// Enabled forms are asked in priority order, and the first answer other than Done is
			// returned at once. For example, if A answers Done and B answers UserWantSaveChanges,
			// the result is UserWantSaveChanges and C is never asked.
			foreach (InplaceFormHolder inplaceFormHolder in formsByPriority)
			{
				if (inplaceFormHolder.Enabled)
				{
					ShutdownStatus retVal;
					try
					{
						retVal = inplaceFormHolder.InplaceForm.QueryShutdown(shutdownMode);
					}
					catch (omg.org.CORBA.COMM_FAILURE)
					{
						throw;
					}
					catch (Exception exc)
					{
						// An exception other than a communication failure is shown and treated as
						// a cancel, so the form is not closed after a failed query.
						Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc, Resource.SaveChanges);
						retVal = ShutdownStatus.UserCancel;
					}
					switch (retVal)
					{
						case ShutdownStatus.Done:
							break;
						case ShutdownStatus.UserCancel:
							return ShutdownStatus.UserCancel;
						case ShutdownStatus.UserWantSaveChanges:
							return retVal;
						case ShutdownStatus.UserWantForgetChanges:
							return retVal;

					}
				}
			}
			return ShutdownStatus.Done;
		}

		public event CancelEventHandler OnBeforeShutdown;

		public void RaiseOnBeforeShutdown(CancelEventArgs e)
		{
			// The delegate is copied to a local, so a handler removed between the null check and
			// the call cannot cause a null call.
			CancelEventHandler handler = OnBeforeShutdown;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		public event EventHandler OnAfterShutdown;

		public void RaiseOnAfterShutdown(EventArgs e)
		{
			EventHandler handler = OnAfterShutdown;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		#endregion // IForm Members

		// ----------------

		#region IForm2 Members

		public bool IsNewObject
		{
			get
			{
				return this._IsNew;
			}
		}

		/// <summary>
		/// True as soon as any enabled form with a persist object is dirty. Disabled forms never
		/// make the container dirty.
		/// </summary>
		public bool Dirty
		{
			get
			{
				var formsByPriority = FormsByPriority;
				for (int i = 0; i < formsByPriority.Count; i++)
				{
					InplaceFormHolder inplaceFormHolder = formsByPriority[i];
					if (inplaceFormHolder != null)
					{
						if (inplaceFormHolder.PersistObject != null)
						{
							if (inplaceFormHolder.Enabled)
							{
								if (inplaceFormHolder.PersistObject.Dirty)
								{
									return true;
								}
							}
						}
					}
				}

				return false;
			}
		}

		public void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			// SetSite must have been called first.
			if (this._ViewSite == null)
			{
				throw new InvalidOperationException("_ViewSite == null");
			}
			// Forms are taken in priority order, so higher-priority forms initialize the new
			// object first.
			var formsByPriority = FormsByPriority;
			this._ContextContainerAttribute = contextContainerAttribute;
			this._ObjectSite = objectSite;
			this._IsNew = true;
			this._NewObject = newObject;
			// The recorded state is stored before the forms are initialized. The completion event
			// is raised only after settings, tab selection and event subscriptions are done.
			this._UpdateChildControlsPositions(false);
			Trace.WriteLine("InplControl.InitNewObject:  Id=" + newObject.Id.ToStringRepresentation() + "  CategoryId:" + newObject.CategoryId.ToStringRepresentation() + " (" + newObject.Category.Name + ")");

			foreach (InplaceFormHolder inplaceFormHolder in formsByPriority)
			{
				Trace.WriteLine(string.Format("InplControl.InitNewObject formsByPriority t.InitNewObject: {0}", inplaceFormHolder));
				inplaceFormHolder.InitNewObject(newObject, contextContainerAttribute, this);
			}
			this._AssignIconAndText();
			// When _LoadSettings did not initialize a tab, the currently selected tab is
			// initialized instead.
			if (!this._LoadSettings())
			{
				this._InitializeSelectedTab();
			}
			this._AdviseOnObjectHolderEvents();
			this.UpdateButtonsState();
			this._AdviseOnAttachmentInplaceForm();
            OnInitializationCompleted();
		}

		public void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
		{
			if (this._ViewSite == null)
			{
				throw new InvalidOperationException("_ViewSite == null");
			}
			// Loading follows the same sequence as InitNewObject, except that it marks the object
			// as existing and reads the preview-file user setting before positioning the child
			// controls.
			var formsByPriority = FormsByPriority;
			this._ContextContainerAttribute = contextContainerAttribute;
			this._ObjectSite = objectSite;
			this._IsNew = false;
			this._LoadedObject = loadedObject;
			_GetUserPropertyEnablePreviewFile();

			this._UpdateChildControlsPositions(false);
			foreach (InplaceFormHolder inplaceFormHolder in formsByPriority)
			{
				inplaceFormHolder.LoadObject(loadedObject, contextContainerAttribute, this);
			}
			this._AssignIconAndText();
			if (!this._LoadSettings())
			{
				this._InitializeSelectedTab();
			}
			this._AdviseOnObjectHolderEvents();
			this.UpdateButtonsState();
			this._AdviseOnAttachmentInplaceForm();
            OnInitializationCompleted();
		}

        public event EventHandler InitializationCompleted;

        private void OnInitializationCompleted()
        {
            if (InitializationCompleted != null)
                InitializationCompleted(this, new EventArgs());
        }

		private void _AssignIconAndText()
		{
			// Icon and text come from the main view form. If its text is empty, the object's
			// display name is used. With no main view form, nothing changes.
			InplaceFormHolder mainViewInplaceFormHolder = this.MainViewInplaceForm;
			if (mainViewInplaceFormHolder != null)
			{
				this._FormIcon = mainViewInplaceFormHolder.InplaceForm.FormIcon;
				this.Text = mainViewInplaceFormHolder.InplaceForm.Text;
				if (string.IsNullOrEmpty(this.Text))
				{
					if (this.CurrentObject != null)
					{
						this.Text = this.CurrentObject.DisplayName;
					}
				}
			}
		}

		private void _InitializeSelectedTab()
		{
			// Returns early while the selection is being changed under
			// _DelayInitializeSelectedTab, when there is neither an object nor an object site, or
			// when there are no tab pages.
			if (this._DelayInitializeSelectedTab)
				return;

			if (this.CurrentObject == null && this._ObjectSite == null)
				return;
			if (this._InplaceFormsTabControl.TabPages.Count == 0)
				return;
			using (new SystemWaitCursor())
			{
				_CheckObjectSite();

				TabPage currentTabPage = _InplaceFormsTabControl.SelectedTab;
				// When no tab is selected, the active form is only deactivated.
				if (currentTabPage == null)
				{
					this._DeactivateActiveInplaceFormHolder();
					return;
				}
				if (this.MainToolStrip == _MainToolStrip)
				{
					_MainToolStrip.Visible = true;
				}
				// The previous form is always deactivated before the new one is activated, so at
				// most one form is active.
				if (this._ActiveInplaceFormHolder != null)
				{
					this._DeactivateActiveInplaceFormHolder();
				}
				// Each tab page's Tag holds its InplaceFormHolder.
				InplaceFormHolder inplaceFormHolder = (InplaceFormHolder)currentTabPage.Tag;

				inplaceFormHolder.TryActivate();

				// Handles for the container and the page are forced into existence, so the
				// activated form has created controls even before the container is shown.
				if (!this.Created)
				{
					this.CreateControl();
				}
				if (!inplaceFormHolder.FormPage.Created)
				{
					inplaceFormHolder.FormPage.CreateControl();
				}
				
				// This hack fixes the problem that the label override _Paint from this class is not invoked,
				// and thus the white screen will not be filled with label!
				// (See the similar code in InplaceFormSimpleContainer.)
				_FixWhiteScreen();
			}
		}

		/// <summary>
		/// Grows the height by one pixel and then restores it, forcing two resize passes. For
		/// example, 800x600 becomes 800x601 and then 800x600 again.
		/// </summary>
		private void _FixWhiteScreen()
		{
			Size size = this.Size;
			this.Size = new Size(size.Width, size.Height + 1);
			this.Size = size;
		}

		#endregion // IForm2 Members
	}
}
