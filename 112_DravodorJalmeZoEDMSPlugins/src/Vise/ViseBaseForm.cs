/*
 * Edits a route point: an author reference, a creation date, a content text, a send-to-author
 * flag, a list of child route points and a combo box that marks one child as the responsible
 * executor. Init calls InitializeControls; each ActivateRoutine wraps the column value provider,
 * loads property values into the controls, sets read-only state and validates. Control change
 * handlers report edits through ProcessValueChanged against baseline fields that are reset on load
 * and after save. SaveRoutine syncs child points and can ask for the route to start; SaveCompleted
 * writes the responsible-executor flag across the children. The add action runs a route wizard,
 * which calls back SaveRoute and OnPageLoad, and a custom layout engine stacks the controls top to
 * bottom.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using Dravodor.JalmeZo.EDMS.Plugins.RouteSign;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.Routes;
using Dravodor.JalmeZo.EDMS.Plugins.Vise;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using System.Collections.Generic;
using System.Configuration;
using DS;
using Action = Dravodor.FUIS.Action;
using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;

namespace Dravodor.JalmeZo.EDMS.Plugins.Vise
{
	/// <summary>
	/// ViseForm.
	/// </summary>
	public partial class ViseBaseForm : Approval.ApprovalBaseForm, IRouteWizardSite3
	{
		#region Nested Declarations

		/// <summary>
		/// Stacks the form's controls in rows: author label, author editor, date label and date
		/// picker on top; then the optional send-to-author panel; then the responsible-executor
		/// panel; the split container fills whatever height is left.
		/// </summary>
		private class ViseBaseFormLayoutEngine : LayoutEngine
		{
			#region Static Members

			#region Properties

			/// <summary>
			/// Created on first read of Instance and then shared by every form, since the engine
			/// keeps no per-form state.
			/// </summary>
			private static ViseBaseFormLayoutEngine _Instance;
			public static ViseBaseFormLayoutEngine Instance
			{
				get
				{
					if (_Instance == null)
						_Instance = new ViseBaseFormLayoutEngine();
					return _Instance;
				}
			}
			#endregion

			#endregion

			#region Class Members

			/// <summary>
			/// Invoke when control need to layout it's children.
			/// </summary>
			/// <param name="container">Container control.</param>
			/// <param name="layoutEventArgs">Event arguments.</param>
			public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
			{
				// Precondition: container must be a ViseBaseForm; this engine is only handed out
				// by that form's LayoutEngine override, and any other container would leave form
				// null.
				var form = container as ViseBaseForm;
				int topPadding = 0;
				const int avgPadding = 10;
				int leftPadding = 0;
				int x = 10;
				form._LabelAuthor.SetBounds(x, 10, form._LabelAuthor.Width, form._LabelAuthor.Height);
				x += form._LabelAuthor.Width + avgPadding;

				// The author editor takes the width left by the other three top-row controls.
				// Example: form 800, author label 60, date label 40, picker 150 gives
				// 800-60-40-150-50 = 500; the label sits at x 10, the editor at 80, the date label
				// at 590 and the picker at 640, ending at 790 with 10 pixels spare.
				int nWidth = form.Width - form._LabelAuthor.Width - form._LabelDate.Width - form._Date.Width - 50;
				form._Author.SetBounds(x, 6, nWidth, form._Author.Height);
				x += nWidth + avgPadding;

				form._LabelDate.SetBounds(x, 10, form._LabelDate.Width, form._LabelDate.Height);
				x += form._LabelDate.Width + avgPadding;

				form._Date.SetBounds(x, 6, form._Date.Width, form._Date.Height);

				// The gap below the top row depends on the interface text size setting: below 9 it
				// is 10 pixels, otherwise 2. With an author editor 24 high, the next row starts at
				// 34 or 26.
				if (Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize < 9)
					topPadding += form._Author.Height + avgPadding;
				else
					topPadding += form._Author.Height + 2;
				// When ShowPanelToVise is false the checkbox panel is not placed and the rows
				// below move up by its height plus 2.
				if (form.ShowPanelToVise)
				{
					var top = form._SendToAuthor.Height + 10;
					form._PanelSendToVise.SetBounds(leftPadding, topPadding, form.Width, top);
					form._SendToAuthor.SetBounds(avgPadding, 3, form._SendToAuthor.Width, form._SendToAuthor.Height);

					topPadding += top + 2;
				}

				// The responsible-executor panel spans the form width and is 10 pixels taller than
				// its combo box.
				var height = form._ComboBoxResponsibleExecutor.Height + 10;
				form._PanelResponsibleExecutor.SetBounds(leftPadding, topPadding, form.Width, height);

				var labelX = 10;
				var labelY = 8;

				form._LabelResponsibleExecutor.SetBounds(labelX, labelY, form._LabelResponsibleExecutor.Width, form._LabelResponsibleExecutor.Height);
				labelX += form._LabelResponsibleExecutor.Width + avgPadding;

				// The combo starts 10 pixels after the label and stops 5 pixels short of the panel
				// edge. Example: panel 800, label 120: the label sits at x 10, the combo at x 140
				// with width 800-120-25 = 655, ending at 795.
				var labelWidth = form._PanelResponsibleExecutor.Width - form._LabelResponsibleExecutor.Width - 25;
				form._ComboBoxResponsibleExecutor.SetBounds(labelX, 4, labelWidth, form._ComboBoxResponsibleExecutor.Height);

				topPadding += height + 2;

				// Example: form height 600 and topPadding 80 give the split container the
				// remaining 520 pixels.
				var containerHeight = form.Height - topPadding;
				form._SplitContainer.SetBounds(leftPadding, topPadding, form.Width, containerHeight);

				// Under the LayoutEngine contract, returning true asks the container's parent to
				// lay out again.
				return true;
			}
			#endregion
		}

		/// <summary>
		/// One combo box entry: Name is the executor's display name shown through ToString,
		/// PointOID is the child route point that would carry the ResponsibleExecutor flag.
		/// </summary>
		private class ResponsibleExecutorItem
		{
			public ResponsibleExecutorItem(string name, OID pointOID)
			{
				Name = name;
				PointOID = pointOID;
			}
			
			public string Name { get; set; }
			public OID PointOID { get; set; }

			public override string ToString()
			{
				return Name;
			}
		}
		#endregion
		#region Fields

		#region Protected

		/// <summary>
		/// Opened from the "Next route points" property in LoadControlsValues and bound to the
		/// container control; _ReleaseAll detaches and disposes it.
		/// </summary>
		protected IObjectContainer _ExecutorsContainer;

		#endregion

		#region Private

		/// <summary>
		/// Baselines passed to ProcessValueChanged so an edit is judged against the loaded or last
		/// saved value; SaveCompleted refreshes them.
		/// </summary>
		private OID _AuthorOIDInitialValue = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
		private DateTime _DateInitialValue;
		/// <summary>
		/// Set at the end of LoadControlsValues and cleared in Shutdown; CanSave treats an existing
		/// object as savable while this is false.
		/// </summary>
		private bool _ControlsValuesLoaded;
		/// <summary>
		/// Non-null only inside _ActionAdd_Perform while the wizard is configured and shown;
		/// SaveRoute returns at once when it is null.
		/// </summary>
		private IRouteWizard _RouteWizard;
		private bool _SendToAuthorInitialValue;
		private Settings _Settings;
		private TimeSpanColumnValueProvider _TimeSpanColumnValueProvider;
		/// <summary>
		/// Added to base.Dirty by the Dirty override; set by the combo handler and cleared in
		/// SaveCompleted.
		/// </summary>
		private bool _ResponsibleExecutorDirty;
		/// <summary>
		/// The child point that carries the ResponsibleExecutor flag as last loaded or saved;
		/// SaveCompleted compares the current combo selection against it to decide whether to
		/// write.
		/// </summary>
		private ResponsibleExecutorItem _SelectedResponsibleExecutorItem = null;
		#endregion
		#endregion

		#region .Ctor

		/// <summary>
		/// ShowContent false collapses the split container's second panel, hiding the content text
		/// box until a derived form turns it on.
		/// </summary>
		public ViseBaseForm()
		{
			InitializeComponent();

			ShowContent = false;
			FontApplier.ApplyFont(this);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Uses the base display name only when the object already has a DisplayName property;
		/// otherwise falls back to DefaultDisplayName, which derived forms can override.
		/// </summary>
		protected override string CurrentDisplayName
		{
			get
			{
				if (ObjectHolder != null && ObjectHolder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].Exists)
				{
					return base.CurrentDisplayName;
				}
				else
				{
					return DefaultDisplayName;
				}
			}
		}

		protected virtual string DefaultDisplayName
		{
			get
			{
				return base.CurrentDisplayName;
			}
		}

		/// <summary>
		/// Maps straight onto the author editor: a null editor value reads as an empty OID?, and
		/// assigning null clears the editor.
		/// </summary>
		public override OID? Executor
		{
			get
			{
				return _Author.Value == null ? new OID?() : (OID)_Author.Value;
			}
			set
			{
				_Author.Value = value;
			}
		}
		#endregion
		/// <summary>
		/// The base class handles the action first; then at most one of the four known names is
		/// dispatched here and any other name is ignored.
		/// </summary>
		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
			if (actionUniqueName == ActionNames.ActionStartRouteOnSave)
				_ActionStartRouteOnSave_Perform();
			else if (actionUniqueName == Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionAdd)
				_ActionAdd_Perform();
			else if (actionUniqueName == Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionEdit)
				_ActionEdit_Perform();
			else if (actionUniqueName == Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionDelete)
				_ActionDelete_Perform();
			else return;
		}

		/// <summary>
		/// Order matters: the column provider must wrap the container control before values are
		/// loaded, and the read-only state and validation both read the controls that
		/// LoadControlsValues fills.
		/// </summary>
		protected override void ActivateRoutine()
		{
			_InstallColumnValueProvider();
			LoadControlsValues();
			UpdateReadOnlyState(IsFormEnabled);

			ValidateControlsValues();
			base.ActivateRoutine();
		}

		/// <summary>
		/// InitializeControls runs after base.Init because it reads ObjectHolder.Category and
		/// FormManager, which are available only then.
		/// </summary>
		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
			base.Init(objectHolder, objectSite, creation);
			InitializeControls();
		}

		/// <summary>
		/// Must be true has a form if all properties contains right values.
		/// </summary>
		public override bool CanSave
		{
			// An inactive form never blocks saving.
			get
			{
				if (!Activated)
					return true;
				if (!ValidateControlsValues())
					if (Dirty)//Таким образом мы позволим пользователю отменить любые изменения, даже если они не верны.
						return false;

				// An existing object whose controls were never loaded, or that has no changes, is
				// always savable; only loaded, changed or new objects reach the base check.
				if (!IsNew)
					if (!_ControlsValuesLoaded || !Dirty)
						return true;

				return base.CanSave;
			}
		}

		/// <summary>
		/// Both error icons are cleared first, so a field that became valid loses its stale icon,
		/// and a closed point always passes. The author is always required; at least one executor
		/// is required when the send-to-author box is unchecked or the author is the acting user,
		/// unless _IsSaveCoordinationDataNotAgree is set. Negative icon padding draws the icon
		/// inside the control's bounds.
		/// </summary>
		protected virtual bool ValidateControlsValues()
		{
			bool result = true;
			_ErrorProvider.SetError(_Author, string.Empty);
			_ErrorProvider.SetError(_ExecutorsContainerControl, string.Empty);
			if (IsPointClosed)
				return result;
			if (_Author.Value == null)
			{
				_ErrorProvider.SetIconPadding(_Author, -55);
				_ErrorProvider.SetError(_Author, Resource.ViseBaseForm_AuthorValueIsNeeded);
				result = false;
			}
			if (_ExecutorsContainer != null)
				if (_SendToAuthor.Checked == false || (_Author.Value != null && Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals((OID)_Author.Value, ((ISessionHolder)ObjectHolder).Session.ActAsUserOID)))
				{
					if (_ExecutorsContainer.Count == 0 && !_IsSaveCoordinationDataNotAgree)
					{
						_ErrorProvider.SetIconPadding(_ExecutorsContainerControl, -30);
						_ErrorProvider.SetError(_ExecutorsContainerControl, NeedToAppendExecutor);
						result = false;
					}
				}
			return result;
		}

		/// <summary>
		/// Nothing is written for an unchanged or never-activated form.
		/// </summary>
		protected override void SaveRoutine()
		{
			if (!Dirty) return;

			if (!Activated) return;
			
			//Сохраняем образователя виз в случае нового документа до валидации данных
			if (IsNew && !IsDesignMode)
				Author = ((ISessionHolder)ObjectHolder).Session.ActAsUserOID;

			// Every child point is passed through PreprocessChildObject, so each child's author
			// follows this form's Executor before the base save.
			if (_ExecutorsContainer != null)
			{
				var childrenObjects = _ExecutorsContainer.QueryObjects(0, true);
				foreach (var holder in childrenObjects)
				{
					PreprocessChildObject(holder);
				}
			}

			if (!IsDesignMode)
			{
                	// New points ask the deferred saver to validate the route as part of this
                	// save.
                	if (IsNew)
                		DefferedSaver.ValidateRoute = true;

				// The route starts on save only when the start-on-save toggle is both visible and
				// checked; the RouteStarted handler then performs the signing step once the route
				// has started.
				var actionStart = _FindFUISActionByName(ActionNames.ActionStartRouteOnSave);
				if (actionStart != null && actionStart.Visible && actionStart.Checked == true)
				{
					_SendAutorForViseIfNeed();
					DefferedSaver.StartRoute = true;
					DefferedSaver.RouteStarted += new EventHandler(DefferedSaver_RouteStarted);
				}
			}

			base.SaveRoutine();
		}

		/// <summary>
		/// Returns null when there is no action manager; callers other than UpdateActionsButtons
		/// check for null before use.
		/// </summary>
		private IAction _FindActionByName(string name)
		{
			if (_ActionManager == null) return null;

			return _ActionManager.FindAction(name);
		}

		/// <summary>
		/// Same lookup as _FindActionByName but returns the FUIS action, whose Checked state drives
		/// start-on-save.
		/// </summary>
		private Action _FindFUISActionByName(string name)
		{
			if (_ActionManager == null) return null;
			
			return _ActionManager.FindFUISAction(name);
		}

		/// <summary>
		/// The handler unsubscribes itself first, so one subscription made in SaveRoutine signs at
		/// most once.
		/// </summary>
		private void DefferedSaver_RouteStarted(object sender, EventArgs e)
		{
			#region заглушка для цифровых подписей

			if (DefferedSaver != null)
				DefferedSaver.RouteStarted -= DefferedSaver_RouteStarted;

			if (!LinkedDocument.HasValue) 
				return;

			// Route points are signed only when the linked document exists, the point's
			// coordination result is the Agree result and the digital signature setting is on.
			var coordinationResult = ObjectHolder[PropertyTags.EDMS_Routes_VisePoint.CoordinationResult];
			if (coordinationResult != null && coordinationResult.Exists && OIDExtensions.IsEquals(coordinationResult.OID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema.Result.AgreeOID))
			{
				if (SignRoutePointsWithDigitalSignatureMember)
				{
					var routeSign = new Dravodor.JalmeZo.EDMS.Plugins.RouteSign.RouteSign(((ISessionHolder)ObjectHolder).Session);
					routeSign.SignRoutePoints(RouteObject.Id);
				}
			}
			#endregion
		}

		/// <summary>
		/// The checkbox changes whether executors are required, so validation runs again before the
		/// edit is reported against its baseline.
		/// </summary>
		void _SendToAuthor_CheckedChanged(object sender, EventArgs e)
		{
			ValidateControlsValues();
			ProcessValueChanged<bool>(PropertyTags.EDMS_Routes_VisePoint.SendToAuthor, _SendToAuthorInitialValue,
				                          _SendToAuthor.Checked);
		}

		/// <summary>
		/// Triggers ProcessAuthorAgreement only when the checkbox is enabled and unchecked and an
		/// author other than the acting user is set; called both when starting on save and from
		/// StartRoute.
		/// </summary>
		private void _SendAutorForViseIfNeed()
		{
			if (_SendToAuthor.Enabled)
				if (!_SendToAuthor.Checked)
					if (_Author.Value != null && !Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals((OID)_Author.Value, ((ISessionHolder)ObjectHolder).Session.ActAsUserOID))
					{
						ProcessAuthorAgreement();
					}
		}

		protected override void StartRoute()
		{
			_SendAutorForViseIfNeed();
			base.StartRoute();
		}

		/// <summary>
		/// Notifications are editable for new points, or for points neither active nor closed when
		/// the current user is the author or the executor.
		/// </summary>
		protected override bool IsNotificationsEnabled
		{
			get
			{
				return IsNew || (!IsPointActive && !IsPointClosed && (IsCurrentUserAuthor || IsCurrentUserExcutor));
			}
		}

		protected override bool IsNotificationsVisible
		{
			get
			{
				return base.IsNotificationsVisible || IsCurrentUserExcutor;
			}
		}

		/// <summary>
		/// Method is called before child point created or modified. Since adding point has not a form.
		/// </summary>
		/// <param name="objectHolder"></param>
		protected virtual void PreprocessChildObject(IObjectHolder objectHolder)
		{
			// Overwrites the child's Author with this form's Executor only when both exist and
			// differ; SaveChanges is called on every child either way.
			var routeAuthor = objectHolder[RoutePoint.Attributes.Author.Tag];
			if (routeAuthor != null && routeAuthor.Exists)
				if (Executor.HasValue)
					if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(routeAuthor.OID, Executor.Value))
					{
						routeAuthor.OID = Executor.Value;
					}
			objectHolder.SaveChanges();
		}

		/// <summary>
		/// Baselines are refreshed first so later edits are compared with what was just saved.
		/// </summary>
		public override void SaveCompleted()
		{
			UpdateReadOnlyState(IsFormEnabled);
			if (_Author.Value != null)
				_AuthorOIDInitialValue = (OID)_Author.Value;
			_SendToAuthorInitialValue = _SendToAuthor.Checked;
			
			// When the selected point matches the last saved one nothing is written; otherwise it
			// becomes the new saved selection.
			if (_ComboBoxResponsibleExecutor.SelectedItem != null)
		    {
		        var selectedItem = (ResponsibleExecutorItem) _ComboBoxResponsibleExecutor.SelectedItem;
		        var save = true;
		        if (_SelectedResponsibleExecutorItem != null && _SelectedResponsibleExecutorItem.PointOID.IsEquals(selectedItem.PointOID))
		            save = false;
		        else
		            _SelectedResponsibleExecutorItem = selectedItem;
		        
                // Clears the flag on every child, then sets it to true on the selected point, so
                // at most one child carries it after this step.
                if (save)
                {
                    var childrenObjects = _ExecutorsContainer.QueryObjects(0, true);

                    var guids = new List<OID>();
                    foreach (var children in childrenObjects)
                    {
                        guids.Add(children.Id);
                    }

                    // DeleteProperties takes one tag list per object, so each row of the jagged
                    // array holds only the ResponsibleExecutor tag for the matching child.
                    var properties = new TPropertyTag[guids.Count][];
                    for (int i = 0; i < guids.Count; i++)
                    {
                        properties[i] = new[] {PropertyTags.EDMS_Routes_BasePoint.ResponsibleExecutor};
                    }
                    
                    ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.DeleteProperties(guids.ToArray(), properties);

                    ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.SetProperties(_SelectedResponsibleExecutorItem.PointOID, new[] { ObjectPropertyBuilder.Create(true, PropertyTags.EDMS_Routes_BasePoint.ResponsibleExecutor) });
                }
		    }
            
            // Cleared even when nothing is selected, so a combo change that was not written no
            // longer keeps the form dirty.
            _ResponsibleExecutorDirty = false;
            
			base.SaveCompleted();
		}

		/// <summary>
		/// Route start is offered only for a saved point whose current user is the route author, on
		/// a route neither active nor closed, with at least one child point; the close action is
		/// always hidden here.
		/// </summary>
		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();
			_UpdateActionButtons(IsFormEnabled && !IsDesignMode, IsPointActive);

			_FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionRouteStart).Visible = (!IsNew) && IsCurrentUserRouteAuthor && (!IsRouteActive) && (!IsRouteClosed) && _ExecutorsContainer.Count != 0;
			var actionClose = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionRoutePointClose);
			if (actionClose != null)
				actionClose.Visible = false;

            // New points always allow choosing the responsible executor; saved points allow it
            // only for the route author or the executor.
            if (IsNew)
                _ComboBoxResponsibleExecutor.Enabled = true;
            else
                _ComboBoxResponsibleExecutor.Enabled = IsCurrentUserRouteAuthor || IsCurrentUserExcutor;
		}
		/// <summary>
		/// The RouteStarted handler is removed inside a try, because reaching DefferedSaver through
		/// a disposed holder or route throws ObjectDisposedException, which is ignored; the
		/// container is released after base.Shutdown.
		/// </summary>
		public override void Shutdown()
		{
			_ControlsValuesLoaded = false;
			try
			{
				if (ObjectHolder != null)
					if (RouteObject != null)
						if (DefferedSaver != null)
							DefferedSaver.RouteStarted -= DefferedSaver_RouteStarted;
			}
			catch (System.ObjectDisposedException)
			{
			}
			_UnadviseOnValuesChanged();
			base.Shutdown();
			_ReleaseAll();
		}

		/// <summary>
		/// Validation message shown when executors are required but none exist; derived forms may
		/// replace it.
		/// </summary>
		protected virtual string NeedToAppendExecutor
		{
			get
			{
				return Resource.ViseBaseForm_NeedToAppendExecutor;
			}
		}

		protected virtual string ChooseExecutorsWizardCaption
		{
			get { return Resource.ViseBaseForm_ChooseExecutorsWizardCaption; }
		}

		/// <summary>
		/// Binds the author editor to the category's Executor attribute and limits the content text
		/// to two characters below the server's maximum string size, for example 4000 becomes 3998;
		/// InitColumns is a hook for derived forms.
		/// </summary>
		protected virtual void InitializeControls()
		{
			_Author.Attribute = ObjectHolder.Category[RoutePoint.Attributes.Executor.Tag];
			_Author.FormManager = FormManager;
			var maxStringLength = ((ISessionHolder)ObjectHolder).Session.FeaturesProvider.MaxStringPropertySize - 2;
			_TextBoxContent.MaxLength = maxStringLength;
			TypicalTextResolver.AppendTextBox(_TextBoxContent, TypicalText.Groups.Resolution.ID);
			InitColumns();
		}

		/// <summary>
		/// By default the author may be changed only while the route is not active.
		/// </summary>
		protected virtual bool CanChangeAuthorValue
		{
			get
			{
				return !IsRouteActive;
			}
		}

		/// <summary>
		/// Read by the layout engine on every layout; any exception from CanChangeAuthorValue is
		/// swallowed and the panel is shown.
		/// </summary>
		public bool ShowPanelToVise
		{
			get
			{
				try
				{
					return CanChangeAuthorValue;
				}
				catch
				{
					// Какое-то неизвестное исключение
					return true;
				}
			}
		}


		/// <summary>
		/// Must be assigned in sender derived classes.
		/// </summary>
		protected virtual ICategoryDescriptionHolder ContainedExecutionPointCategory
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		protected virtual void InitColumns()
		{ }


		/// <summary>
		/// When disabled, every editable control is locked. When enabled, the author stays editable
		/// only if CanChangeAuthorValue allows it, and the checkbox is always enabled for the
		/// administrator user; for anyone else it depends on the send-on-behalf setting and on the
		/// route not being active.
		/// </summary>
		protected virtual void UpdateReadOnlyState(bool enabled)
		{
			_Author.ReadOnly = !enabled;
			_Date.Enabled = enabled;
			_SendToAuthor.Enabled = enabled;
			_TextBoxContent.ReadOnly = !enabled;
			if (enabled)
			{
				_Author.ReadOnly = !CanChangeAuthorValue;
				if (OIDExtensions.IsEquals(((ISessionHolder)this.ObjectHolder).Session.ActAsUserOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
					_SendToAuthor.Enabled = true;
				else
				{
					if (SendTaskBehalfAnotherPersonMember)
						_SendToAuthor.Enabled = !IsRouteActive;
					else
						_SendToAuthor.Enabled = false;
				}
			}
		}


		/// <summary>
		/// New points subscribe to change events before values are assigned, so their initial
		/// values are reported as edits against the Unspecified baseline; existing points subscribe
		/// at the end, so loading is not counted as editing.
		/// </summary>
		protected virtual void LoadControlsValues()
		{
			if (IsNew)
				_AdviseOnValuesChanged();
			IObjectPropertyHolder propertyHolder = ObjectHolder[RoutePoint.Attributes.Executor.Tag];
			//сначала всегда null, потому что может быть анонимная точка. Присваиваем значение только если оно есть
			_AuthorOIDInitialValue = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			_Author.Value = null;
			if (propertyHolder != null && propertyHolder.Exists)
			{
				_Author.Value = propertyHolder.OID;
				// Only existing points take the loaded OID as baseline; a new point keeps
				// Unspecified, so any author counts as a change.
				if (!IsNew)
					_AuthorOIDInitialValue = propertyHolder.OID;
			}
			// A new point without a creation date gets the session's UTC time converted to local
			// time, written to the property, the picker and the baseline at once.
			propertyHolder = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Resolution.Attributes.EDMS_FIELD_DATE_CREATION.Tag];
			if (propertyHolder != null && propertyHolder.Exists)
				_DateInitialValue = _Date.Value = propertyHolder.DateValue;
			else if (IsNew)
				propertyHolder.DateValue =
					_DateInitialValue = _Date.Value = ((ISessionHolder)ObjectHolder).Session.Session.UTCTime.ToLocalTime();
			// The combo is rebuilt on every load.
			_ComboBoxResponsibleExecutor.Items.Clear();
			propertyHolder = ObjectHolder["Next route points"];
			if (propertyHolder != null)
			{
				_ExecutorsContainer = propertyHolder.OpenChildrenObjectsContainer();
				_ExecutorsContainerControl.ObjectContainer = _ExecutorsContainer;
			    if (propertyHolder.Exists)
			    {
			        var children = propertyHolder.OIDs;
			        if (children != null && children.Length > 0)
			        {
			            // Executor and ResponsibleExecutor are read for all children in one call;
			            // row i holds child i's values in that tag order.
			            var properties = ((ISessionHolder) ObjectHolder).Session.ObjectDataManager.GetProperties(children, new TPropertyTag[] { RoutePoint.Attributes.Executor.Tag, PropertyTags.EDMS_Routes_BasePoint.ResponsibleExecutor });
			            var names = new List<string>();
			            var selectedIndex = -1;
			            if (properties != null && properties.Length > 0)
			            {
			                for (int i = 0; i < children.Length; i++)
			                {
			                    // A name is collected only when the first returned value really is
			                    // the Executor; the second value marks the first child flagged
			                    // true as selected.
			                    if (properties[i][0].PropertyTag.IsEquals(RoutePoint.Attributes.Executor.Tag))
			                        names.Add(((ISessionHolder)ObjectHolder).Session.GetObjectDisplayName(properties[i][0].Value.GetoidVal()));
                                if (selectedIndex == -1 && properties[i][1].PropertyTag.IsEquals(PropertyTags.EDMS_Routes_BasePoint.ResponsibleExecutor))
                                {
                                    if (properties[i][1].Value.GetbVal())
                                        selectedIndex = i;
                                }
			                }
			                // The combo is filled only when every child produced a name; otherwise
			                // it stays empty. Example: three children with the second flagged give
			                // items 0 to 2 and SelectedIndex 1; with no flag the index stays -1
			                // and nothing is selected.
			                if (names.Count == children.Length)
			                {
			                    for (int i = 0;i < children.Length;i++)
			                    {
			                        var responsibleExecutorItem = new ResponsibleExecutorItem(names[i], children[i]);
                                    if (selectedIndex == i)
			                            _SelectedResponsibleExecutorItem = responsibleExecutorItem;
			                        _ComboBoxResponsibleExecutor.Items.Add(responsibleExecutorItem);
                                }
                                _ComboBoxResponsibleExecutor.SelectedIndex = selectedIndex;
                            }
			            }
			        }
			    }
			}
			// Missing content shows as an empty string rather than keeping text from an earlier
			// load.
			propertyHolder = ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Resolution.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag];
			if (propertyHolder != null && propertyHolder.Exists)
				_TextBoxContent.Text = propertyHolder.NormalizedMultiLineStringValue;
			else
				_TextBoxContent.Text = string.Empty;
			// A point without a SendToAuthor property gets true written to the property, the
			// checkbox and the baseline.
			propertyHolder = ObjectHolder[PropertyTags.EDMS_Routes_VisePoint.SendToAuthor];
			if (propertyHolder != null && propertyHolder.Exists)
				_SendToAuthorInitialValue = _SendToAuthor.Checked = propertyHolder.BoolValue;
			else
			{
				ObjectHolder[PropertyTags.EDMS_Routes_VisePoint.SendToAuthor].BoolValue = true;
				_SendToAuthorInitialValue = _SendToAuthor.Checked = true;
			}
			if (!IsNew)
				_AdviseOnValuesChanged();
			_ControlsValuesLoaded = true;
		}

		/// <summary>
		/// Unsubscribing first keeps each handler attached once even when this runs again; the
		/// first call also removes the checkbox handler wired in InitializeComponent before
		/// re-adding it.
		/// </summary>
		private void _AdviseOnValuesChanged()
		{
			_UnadviseOnValuesChanged();
			_SendToAuthor.CheckedChanged += new EventHandler(_SendToAuthor_CheckedChanged);
			_Author.OnValueChanged += new EventHandler(_Author_OnValueChanged);
			_Date.ValueChanged += new EventHandler(_Date_ValueChanged);
			_TextBoxContent.TextChanged += new EventHandler(_TextBoxContent_TextChanged);
			_ExecutorsContainerControl.SelectionChanged += new EventHandler(_ExecutorsContainerControl_SelectionChanged);
			_ExecutorsContainerControl.SelectedObjectsChoosed += new System.ComponentModel.CancelEventHandler(_ExecutorsContainerControl_SelectedObjectsChoosed);
            _ComboBoxResponsibleExecutor.SelectedValueChanged += new EventHandler(_ComboBoxResponsibleExecutor_SelectedValueChanged);
		}


		/// <summary>
		/// Removal with a new delegate works because delegates compare equal when target and method
		/// match.
		/// </summary>
		private void _UnadviseOnValuesChanged()
		{
			_SendToAuthor.CheckedChanged -= new EventHandler(_SendToAuthor_CheckedChanged);
			_Author.OnValueChanged -= new EventHandler(_Author_OnValueChanged);
			_Date.ValueChanged -= new EventHandler(_Date_ValueChanged);
			_TextBoxContent.TextChanged -= new EventHandler(_TextBoxContent_TextChanged);
			_ExecutorsContainerControl.SelectionChanged -= _ExecutorsContainerControl_SelectionChanged;
			_ExecutorsContainerControl.SelectedObjectsChoosed -= _ExecutorsContainerControl_SelectedObjectsChoosed;
            _ComboBoxResponsibleExecutor.SelectedValueChanged -= new EventHandler(_ComboBoxResponsibleExecutor_SelectedValueChanged);
		}

		/// <summary>
		/// The start-on-save toggle is shown only for new points, and Agree is enabled only while
		/// child points exist. Add, edit and delete are handled only when all three actions are
		/// found; they are shown when enabled, and edit and delete also need a selected row.
		/// </summary>
		private void _UpdateActionButtons(bool enabled, bool isPointActive)
		{
			var action = _FindActionByName(ActionNames.ActionStartRouteOnSave);
			if (action != null)
				action.Visible = IsNew;

			var actionAgree = _FindActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionAgree);
			if (actionAgree != null)
			{
				if (actionAgree.Visible)
					if (_ExecutorsContainer != null)
						actionAgree.Enabled = _ExecutorsContainer.Count != 0;
			}

			var actionAdd = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionAdd);
			var actionDelete = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionDelete);
			var actionEdit = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionEdit);
			if (actionAdd == null || actionDelete == null || actionEdit == null)
				return;
			actionAdd.Visible = actionDelete.Visible = actionEdit.Visible = enabled;
			if (enabled)
			{
				actionAdd.Enabled = true;
				actionDelete.Enabled = actionEdit.Enabled = (_ExecutorsContainerControl.Selection.GetFirstSelectedIndex() >= 0);
			}
		}


		/// <summary>
		/// Runs from both Shutdown and Dispose; the control is detached from the container before
		/// the container is disposed.
		/// </summary>
		private void _ReleaseAll()
		{
			if (_ExecutorsContainerControl.Columns != null)
				_ExecutorsContainerControl.Columns.Clear();
			_ExecutorsContainerControl.ObjectContainer = null;
			Disposable.TryDisposeAndClear(ref _ExecutorsContainer);
		}



		/// <summary>
		/// Choosing rows in the container opens them for editing, like the edit action.
		/// </summary>
		void _ExecutorsContainerControl_SelectedObjectsChoosed(object sender, System.ComponentModel.CancelEventArgs e)
		{
			_ActionEdit_Perform();
		}

		/// <summary>
		/// Edit and delete depend on there being a selection, so buttons are refreshed on every
		/// selection change.
		/// </summary>
		void _ExecutorsContainerControl_SelectionChanged(object sender, EventArgs e)
		{
			UpdateActionsButtons();
		}

		private void _TextBoxContent_TextChanged(object sender, EventArgs e)
		{
			ProcessStringValueChanged(sender as Control, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Resolution.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag);
		}

		private void _Date_ValueChanged(object sender, EventArgs e)
		{
			ProcessValueChanged<DateTime>(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Resolution.Attributes.EDMS_FIELD_DATE_CREATION.Tag, _DateInitialValue, _Date.Value);
		}

		/// <summary>
		/// Clearing the author to null is not reported or validated here; only a set value goes
		/// through ProcessValueChanged.
		/// </summary>
		private void _Author_OnValueChanged(object sender, EventArgs e)
		{
			if (_Author.Value != null)
			{
				ProcessValueChanged<OID>(RoutePoint.Attributes.Executor.Tag, _AuthorOIDInitialValue, (OID)_Author.Value);
				ValidateControlsValues();
			}
		}

		/// <summary>
		/// Only toggles the checked state; SaveRoutine reads it at save time to decide whether to
		/// start the route.
		/// </summary>
		private void _ActionStartRouteOnSave_Perform()
		{
			Action action = _FindFUISActionByName(ActionNames.ActionStartRouteOnSave);
			if (action != null)
				action.Checked = !action.Checked;
		}

		/// <summary>
		/// Collects every selected row's OID by walking first and next selected indexes, after a
		/// Yes/No confirmation.
		/// </summary>
		private void _ActionDelete_Perform()
		{
			int selectedIndex = _ExecutorsContainerControl.Selection.GetFirstSelectedIndex();
			if (selectedIndex < 0)
				return;
			if (MessageBox.Show(Resource.ViseBaseForm_DoYouWantToRemoveRecord, MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
				return;
			using (new SystemWaitCursor())
			{
				List<OID> objectsToRemove = new List<OID>();

				while (selectedIndex >= 0)
				{
					objectsToRemove.Add(_ExecutorsContainerControl.Selection.GetObjectOID(selectedIndex));
					selectedIndex = _ExecutorsContainerControl.Selection.GetNextSelectedIndex(selectedIndex);
				}

				// A new point removes the children from its local holder; a saved point removes
				// them through IRouteManager3 when the route manager supports it.
				if (IsNew)
					ObjectHolder.RemoveObjects(ObjectHolder.Category[RoutePoint.Attributes.NextRoutePoints.Tag], objectsToRemove.ToArray());
				else
				{
					var manager2 = RouteManager.Obj as IRouteManager3;
					if (manager2 != null)
            			manager2.RemovePoints(objectsToRemove.ToArray());
				}
			
				// After removal the list is reloaded, validation rerun, the combo rebuilt and a
				// dirty change raised so the save state updates.
				_ExecutorsContainerControl.Reload();
				ValidateControlsValues();
				_UpdateResponsibleExecutorControl();
				RaiseDirtyChanged(EventArgs.Empty);
			}
		}
		/// <summary>
		/// Opens one form per selected child point; each form rebuilds the responsible-executor
		/// combo when it shuts down, and the point is marked as read.
		/// </summary>
		private void _ActionEdit_Perform()
		{
			int selectedIndex = _ExecutorsContainerControl.Selection.GetFirstSelectedIndex();
			while (selectedIndex >= 0)
			{
				var oid = _ExecutorsContainerControl.Selection.GetObjectOID(selectedIndex);
            	var form = FormManager.OpenForm(ObjectHolder, ObjectHolder.Category[RoutePoint.Attributes.NextRoutePoints.Tag], oid, this);
			    form.OnAfterShutdown += Form_OnAfterShutdown;
				Dravodor.JalmeZo.ObjectModel.Data.ObjectHolderReadingHelper.SetReadingFlags(((ISessionHolder)ObjectHolder).Session, true, new OID[] { oid });
				selectedIndex = _ExecutorsContainerControl.Selection.GetNextSelectedIndex(selectedIndex);
			}
		}

		private void Form_OnAfterShutdown(object sender, EventArgs e)
		{
            _UpdateResponsibleExecutorControl();
		}

		/// <summary>
		/// Needs an object holder and an execution point category; without a route object the user
		/// is warned and nothing opens.
		/// </summary>
		private void _ActionAdd_Perform()
		{
			if (ObjectHolder != null)
				if (ContainedExecutionPointCategory != null)
				{
					if (RouteObject == null)
					{
						MessageBox.Show(Resource.RouteObjectNULL, Resource.RouteObjectNULL, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					using (new SystemWaitCursor())
						try
						{
							_RouteWizard = ViewSite.BusinessLogic.CreateRouteWizard();
							try
							{
								var persistableWizard = _RouteWizard as IPersistComponentSettings;
								var session = ((ISessionHolder)ObjectHolder).Session;
								var manager = RouteManager.Obj;

								_RouteWizard.RouteObject = RouteObject;
								_RouteWizard.WizardSite = this;
								_RouteWizard.Caption = ChooseExecutorsWizardCaption;
								_RouteWizard.Session = session;
								_RouteWizard.DepartmentControl.MultiSelect = true;
								_RouteWizard.DepartmentControl.DepartamentSelect = true;
								_RouteWizard.CanCreatePointToMySelf = true;
								_RouteWizard.ShowStartRoutePage = false;
								InitializeRouteWizard(_RouteWizard);

								// Used as a set keyed with the OID comparer: executors already
								// present among the children and the author are hidden in the
								// wizard's user picker, each listed once.
								var hiddenUsersDictionary = new System.Collections.Generic.Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
								var childrenObjects = _ExecutorsContainer.QueryObjects(0, true);
								if (childrenObjects != null && childrenObjects.Length != 0)
								{
									for (int i = 0; i < childrenObjects.Length; i++)
									{
										var routePointObjectHolder = childrenObjects[i];
										var routePointExecutorProperty = routePointObjectHolder[RoutePoint.Attributes.Executor.Tag];
										if (routePointExecutorProperty != null && routePointExecutorProperty.Exists)
											hiddenUsersDictionary[routePointExecutorProperty.OID] = null;
									}
								}
								if (_Author.Value != null)
									hiddenUsersDictionary[(OID)_Author.Value] = null;
								if (hiddenUsersDictionary.Count != 0)
									_RouteWizard.DepartmentControl.HiddenUsers = hiddenUsersDictionary.GetKeyArray();

								_RouteWizard.RoutePointObject = ObjectHolder;
								_RouteWizard.RoutePointsCategory = ContainedExecutionPointCategory;

								// Wizard settings are stored under this form's full type name, so
								// each derived form keeps its own wizard layout.
								if (persistableWizard != null)
								{
									persistableWizard.SettingsKey = this.GetType().FullName;
									persistableWizard.LoadComponentSettings();
								}

								// Only a confirmed wizard refreshes validation, buttons and the
								// combo; settings are saved whether or not it was confirmed.
								if (_RouteWizard.WizardMasterForm.ShowDialog() == DialogResult.OK)
								{
									ValidateControlsValues();
									UpdateActionsButtons();
									_UpdateResponsibleExecutorControl();
								}

								if (persistableWizard != null)
									persistableWizard.SaveComponentSettings();
							}
							finally
							{
								// The wizard is disposed and the field nulled in nested finally
								// blocks, so SaveRoute ignores later calls even when the wizard
								// throws.
								if (_RouteWizard != null)
									_RouteWizard.Dispose();
							}
						}
						finally
						{
							_RouteWizard = null;
						}
				}
		}

		/// <summary>
		/// Keeps the current selection across the rebuild by matching point OIDs. Example: children
		/// A without an executor, B and C, with C selected before: the items become B and C and
		/// index 1 is selected.
		/// </summary>
		private void _UpdateResponsibleExecutorControl()
		{
		    ResponsibleExecutorItem selectedItem = null;

            if (_ComboBoxResponsibleExecutor.SelectedItem != null)
		        selectedItem = (ResponsibleExecutorItem) _ComboBoxResponsibleExecutor.SelectedItem;
            
            _ComboBoxResponsibleExecutor.Items.Clear();
		    
			var childrenObjects = _ExecutorsContainer.QueryObjects(0, true);
			if (childrenObjects != null && childrenObjects.Length > 0)
			{
				// If the earlier selection is gone, the first item is selected. The index counts
				// combo box items, so a child without an executor does not shift it.
				var selectedIndex = 0;
				for (int i = 0;i < childrenObjects.Length; i++)
				{
					var routePointExecutorProperty = childrenObjects[i][RoutePoint.Attributes.Executor.Tag];
					if (routePointExecutorProperty != null && routePointExecutorProperty.Exists)
                    {
                        var item = new ResponsibleExecutorItem(((ISessionHolder)ObjectHolder).Session.GetObjectDisplayName(routePointExecutorProperty.OID), childrenObjects[i].Id);
                        _ComboBoxResponsibleExecutor.Items.Add(item);
                        if (selectedItem != null && selectedItem.PointOID.IsEquals(item.PointOID))
					        selectedIndex = _ComboBoxResponsibleExecutor.Items.Count - 1;
                    }
				}
                // When no child has an executor the combo is left with nothing selected.
                _ComboBoxResponsibleExecutor.SelectedIndex = _ComboBoxResponsibleExecutor.Items.Count > 0 ? selectedIndex : -1;
			}
		    else
		    {
                _ComboBoxResponsibleExecutor.SelectedIndex = -1;
		    }
		}

		protected virtual void InitializeRouteWizard(IRouteWizard routeWizard)
		{ }

		#region Properties
		/// <summary>
		/// Caption of the executors group box, exposed for derived forms.
		/// </summary>
		protected string ExecutorsLabel
		{
			get { return _GroupBoxExecutors.Text; }
			set { _GroupBoxExecutors.Text = value; }
		}
		#endregion
		#region IRouteManagerCustomizer Members

		/// <summary>
		/// Когда параметр CustomSaving равен true, значит мы можем правильно установить свойства в целевой объект.
		/// </summary>
		public bool CustomSaving
		{
			// Constant true for every instance.
			get { return true; }
		}

		/// <summary>
		/// Вызывается перед сохранением объекта целевого маршрута.
		/// </summary>
		/// <param name="progressInfo">Менеджер процесса</param>
		public virtual void OnBeforeSave(IProgressInfo progressInfo)
		{ }

		/// <summary>
		/// Вызывавется после сохранения объекта целевого маршрута.
		/// </summary>
		/// <param name="completed">Если значение равно true, класс успешно завершен в своей логике.</param>
		public virtual void OnAfterSave(bool completed)
		{ _ExecutorsContainerControl.Reload(); }

		#endregion
		#region IRoutePointManagerCustomizer2 Members


		/// <summary>
		/// The progress step is taken on every call; the rest runs only while the add wizard is
		/// open and set to apply to all executors.
		/// </summary>
		public virtual void SaveRoute(IProgressInfo progressInfo)
		{
			progressInfo.DoStep();

			if (_RouteWizard == null)
				return;

			if (!_RouteWizard.ApplyToAllExecutors)
				return;

			var newRoutePointTemplateObject = _RouteWizard.NewRoutePointTemplateObject;
			var executors = _RouteWizard.TemplateRoutePointExecutors2;
			var executorsCategoryDisplayName = _RouteWizard.RoutePointsCategory.DisplayName;

			// A new template is copied into one new child point per executor, each named "category
			// display name. executor address"; afterwards the route is validated only when both
			// the route and this point are already saved.
			if (newRoutePointTemplateObject.IsNew)
			{
				for (var i = 0; i < executors.Length; i++)
				{
					var executor = executors[i];

					using (var resultMasterPoint = ObjectHolder.CreateObject(ObjectHolder.Category[RoutePoint.Attributes.NextRoutePoints.Tag], _RouteWizard.RoutePointsCategory))
					{
						newRoutePointTemplateObject.CopyTo(resultMasterPoint);
						Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RoutePointExecutor.CreateExecutorAddressInPoint(resultMasterPoint, executor);
						string executorHumanReadableAddress = executor.ToString();

						string displayName = string.Format("{0}. {1}", executorsCategoryDisplayName, executorHumanReadableAddress);
						resultMasterPoint[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = displayName;
						resultMasterPoint.SaveChanges();
					}
				}
				if (RouteObject != null)
				{
					if (!RouteObject.IsNew)
					{
						if (!ObjectHolder.IsNew)
						{
							var documentOID = RouteObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.LinkedDocument.Tag].OID;
							RouteManager.Obj.ValidateRoute(RouteObject.Id, documentOID);
						}
					}
				}
			}
			else
			{
				if (executors != null && executors.Length != 0)
				{
					var session = ((ISessionHolder)ObjectHolder).Session;
					// The template's id is repeated once per executor so CopyObjects makes that
					// many copies inside the route; copies[i] is then paired with executors[i].
					OID[] oids = OIDExtensions.CreateArray(newRoutePointTemplateObject.Id, executors.Length);
					TPropertyTag[] attributesNotToCopy = new TPropertyTag[] 
					{ 
						RoutePoint.Attributes.Executor.Tag,
						RoutePoint.Attributes.NextRoutePoints.Tag,
						RoutePoint.Attributes.LinkedRoutePoints.Tag
					};

					OID[] copies = session.ObjectDataManager.CopyObjects(oids, RouteObject.Id, Route.Attributes.RoutePoints.Tag, attributesNotToCopy);

					for (var i = 0; i < executors.Length; i++)
					{
						OID copiedObjectId = copies[i];
						var executor = executors[i];

						using (var resultMasterPoint = session.OpenObject(copiedObjectId))
						{
							Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RoutePointExecutor.CreateExecutorAddressInPoint(resultMasterPoint, executor);
							string executorHumanReadableAddress = executor.ToString();

							string displayName = string.Format("{0}. {1}", executorsCategoryDisplayName, executorHumanReadableAddress);
							resultMasterPoint[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = displayName;
							resultMasterPoint.SaveChanges();
						}
					}
					// The copies are created under the route's RoutePoints first and only then
					// attached as this point's next route points.
					session.ObjectDataManager.AddChildren(ObjectHolder.Id, RoutePoint.Attributes.NextRoutePoints.Tag, copies);
				}
			}
		}

		/// <summary>
		/// Unique name of the inplace form that OnPageLoad looks for on a wizard page; derived
		/// forms may name another.
		/// </summary>
		protected virtual string ExecutionFormUniqueName
		{
			get
			{
				return Dravodor.JalmeZo.EDMS.Plugins.Routes.ExecutionAuthorExecutorForm.ExecutionAuthorExecutorFormInfo.UniqueName;
			}
		}

		/// <summary>
		/// On a route point page the close-main-form and start-on-finish options are hidden. When
		/// the page holds the execution form, its first view is activated and receives this form's
		/// content if it is not empty and the author if Executor is set.
		/// </summary>
		public virtual void OnPageLoad(object pageObject, IForm pageForm)
		{
			if (pageForm == null)
				return;

			var routePageObject = pageObject as Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard.RoutePointFormPage;
			if (routePageObject != null)
			{
				routePageObject.CloseMainFormAfterWizardFinishedVisible = false;
                routePageObject.StartRouteOnFinishVisible = false;
			}

			var pageFormCollectionContainer = pageForm as IInplaceFormCollectionContainer;
			if (pageFormCollectionContainer == null)
				return;

			var resultFormViewCollection = pageFormCollectionContainer.FindFormView(ExecutionFormUniqueName);
			if (resultFormViewCollection != null && resultFormViewCollection.Length > 0)
			{
				var executionForm = resultFormViewCollection[0].InplaceForm as IExecutionAuthorForm;
				if (executionForm != null)
				{
					resultFormViewCollection[0].Activate();
					if (!string.IsNullOrEmpty(_TextBoxContent.Text))
					{
						executionForm.Content = _TextBoxContent.Text;
					}
					if (Executor.HasValue == true)
					{
						executionForm.Author = Executor.Value;
					}
				}
			}
		}

		/// <summary>
		/// Метод вызывается после создания дочерней точки, если она не была создана ранее. Для точек типа ViseForm не габотает.
		/// </summary>
		public bool ApplyRoutePointAuthor(IObjectHolder routePointObject, OID authorOID)
		{
			// Returns false for every call without touching routePointObject.
			return false;
		}

		/// <summary>
		/// Метод вызывается после создания дочерней точки, если она не была создана ранее. Не для всех форм работает.
		/// </summary>
		public bool ApplyRoutePointExecutor(IObjectHolder routePointObject, OID executorOID)
		{
			// Returns false for every call without touching routePointObject.
			return false;
		}
		#endregion

		#region IRouteWizardSite Members
		/// <summary>
		/// Inverted view of the split container's Panel2Collapsed, which holds the content text
		/// box.
		/// </summary>
		protected bool ShowContent
		{
			get { return !_SplitContainer.Panel2Collapsed; }
			set { _SplitContainer.Panel2Collapsed = !value; }
		}
		#endregion

		#region IPersistComponentSettings Members

	/// <summary>
	/// Settings are reloaded first. New points turn on settings saving, restore the start-on-save
	/// toggle and check the send-to-author box.
	/// </summary>
	public override void LoadComponentSettings()
		{
			Settings.Reload();
			if (IsNew)
			{
				SaveSettings = true;
				var startRouteOnSaveSetting = _FindFUISActionByName(ActionNames.ActionStartRouteOnSave);
				if (startRouteOnSaveSetting != null)
					startRouteOnSaveSetting.Checked = Settings.StartRouteOnSave;
				_SendToAuthor.Checked = true;
			}
			// The saved SendToAuthor setting is applied only when the box is enabled and the
			// object has no SendToAuthor property.
			if (_SendToAuthor.Enabled)//Определялся пользователем
			{
				var sendToAuthorProperty = ObjectHolder[PropertyTags.EDMS_Routes_VisePoint.SendToAuthor];
				if (sendToAuthorProperty == null || !sendToAuthorProperty.Exists)
					_SendToAuthor.Checked = Settings.SendToAuthor;
			}
			base.LoadComponentSettings();
		}

		public override void SaveComponentSettings()
		{
			// SaveSettings is switched on only for new points in LoadComponentSettings, so
			// settings are written back only when one was opened.
			if (SaveSettings)
			{
				var startRouteOnSaveSetting = _FindFUISActionByName(ActionNames.ActionStartRouteOnSave);
				if (startRouteOnSaveSetting != null)
					Settings.StartRouteOnSave = startRouteOnSaveSetting.Checked;
				Settings.SendToAuthor = _SendToAuthor.Checked;
				Settings.Save();
			}
			base.SaveComponentSettings();
		}

		#region IPersistComponentSettings Members

		/// <summary>
		/// Reads from Settings but writes to both the base and Settings, keeping the two keys
		/// equal.
		/// </summary>
		public override string SettingsKey
		{
			get
			{
				return Settings.SettingsKey;
			}
			set
			{
				base.SettingsKey = value;
				Settings.SettingsKey = value;
			}
		}

		#endregion

		#endregion


		/// <summary>
		/// Created on first use; LoadComponentSettings reloads it before reading.
		/// </summary>
		internal Settings Settings
		{
			get
			{
				if (_Settings == null)
					_Settings = new Settings();
				return _Settings;
			}
		}

		#region IRouteWizardSite Members

		public void ObjectHolderInitCompleted(object pageObject, IObjectHolder objectHolder)
		{
			// Does nothing with the page or holder.
			return;
		}

		#endregion
		#region IRouteWizardSite3 Members

	    public object[] AlternativeWizardPages
		{
			// Always null; assignments are ignored.
			get { return null; }
			set { }
		}

		#endregion
		#region Private Member

		/// <summary>
		/// The null check wraps the container control's column provider only once, although
		/// ActivateRoutine calls this on every activation.
		/// </summary>
		private void _InstallColumnValueProvider()
		{
			if (_TimeSpanColumnValueProvider == null)
			{
				_TimeSpanColumnValueProvider = new TimeSpanColumnValueProvider(_ExecutorsContainerControl, _ExecutorsContainerControl.ColumnValueProvider);
				_ExecutorsContainerControl.ColumnValueProvider = _TimeSpanColumnValueProvider;
			}
		}

		#endregion
	
		public override LayoutEngine LayoutEngine
		{
			get
			{
				// Every instance returns the shared engine, which lays out this form's own
				// controls.
				return ViseBaseFormLayoutEngine.Instance;
			}
		}

		public override bool Dirty
		{
			get
			{
				// A form whose only change is the responsible-executor choice still counts as
				// dirty and can be saved.
				return base.Dirty || _ResponsibleExecutorDirty;
			}
		}

	    private void _ComboBoxResponsibleExecutor_SelectedValueChanged(object sender, EventArgs e)
	    {
            // Starts from not dirty on every change, so choosing back the saved point clears the
            // flag; example: saved P1, choosing P2 sets it and choosing P1 again clears it. With
            // no saved point any change counts.
            _ResponsibleExecutorDirty = false;
            if (_SelectedResponsibleExecutorItem != null)
            {
                // An empty selection is not counted; the flag is set only when the selection differs
                // from the last saved lead reviewer.
                var selectedItem = _ComboBoxResponsibleExecutor.SelectedItem as ResponsibleExecutorItem;
                if (selectedItem != null && !_SelectedResponsibleExecutorItem.PointOID.IsEquals(selectedItem.PointOID))
                    _ResponsibleExecutorDirty = true;
             }
            else
            {
                _ResponsibleExecutorDirty = true;
            }

             // Raised on every selection change so the save state refreshes even when the flag did
             // not change.
             RaiseDirtyChanged(EventArgs.Empty);
	    }
	}
}	
