/*
 * Hosts the executor's side of an execution route point: a report text box, a report date and an
 * examination date, all read from and written back to the point's object holder. Reloading copies
 * object values into the controls. Edits flow back through change handlers, and the accept action
 * stamps the report date and saves. A shared enable rule, based on point state, current user and
 * task type, gates editing and also renames the close action to a cancel action while no report
 * date exists. Revision creation is handed to a sibling ExecutionAuthorForm found in the same
 * in-place container, and this form listens for that form's deferred save so it can complete its
 * own.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FUIS = Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.EDMS.Plugins.Approval;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using System.Globalization;
using OID = DS.OID;
using TPropertyTag = DS.TPropertyTag;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes
{
	public class ExecutionExecutorForm : ApprovalBaseForm
	{
		private System.ComponentModel.IContainer components;
		protected TextBox _TextBoxContents;
		private DateTimePicker _DateTimePickerReportDate;
		protected Label _LabelReportDate;
		private TableLayoutPanel _TableLayoutPanel;
		private DateTimePicker _DateTimePickerExamination;
		protected System.Windows.Forms.Label _LabelExaminationDate;
		private SplitContainer _SplitContainer;
		private Label _Label_Status1;
		/// <summary>
		/// Built from the point-execution image at 16 pixels; FormIcon returns it, and callers may
		/// replace it.
		/// </summary>
		private Icon _FormIcon = IconManager.MakeIconFromImage(Resources.image_PointExecution, 16, true);
		private FUIS.Action _ActionAcceptTask;
		/// <summary>
		/// Held so that the Saved subscription can be removed later, whether the save fires,
		/// another revision is started, or the form shuts down.
		/// </summary>
		private IRoutePointDefferedCloser _ExecutionAuthorFormDefferedCloser;
		/// <summary>
		/// Sibling author form located by _GetExecutionAuthorForm; it stays null when no such view
		/// exists, and then the base behaviour applies.
		/// </summary>
		private ExecutionAuthorForm _ExecutionAuthorForm;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExecutionExecutorForm));
			this._TextBoxContents = new System.Windows.Forms.TextBox();
			this._DateTimePickerReportDate = new System.Windows.Forms.DateTimePicker();
			this._LabelReportDate = new System.Windows.Forms.Label();
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._DateTimePickerExamination = new System.Windows.Forms.DateTimePicker();
			this._LabelExaminationDate = new System.Windows.Forms.Label();
			this._SplitContainer = new System.Windows.Forms.SplitContainer();
			this._Label_Status1 = new System.Windows.Forms.Label();
			this._TableLayoutPanel.SuspendLayout();
			this._SplitContainer.Panel1.SuspendLayout();
			this._SplitContainer.Panel2.SuspendLayout();
			this._SplitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TextBox_Contents
			// 
			resources.ApplyResources(this._TextBoxContents, "_TextBoxContents");
			this._TextBoxContents.Name = "_TextBoxContents";
			this._TextBoxContents.TextChanged += new System.EventHandler(this._TextBox_Contents_TextChanged);
			// 
			// _DateTimePicker_ReportDate
			// 
			resources.ApplyResources(this._DateTimePickerReportDate, "_DateTimePickerReportDate");
			this._DateTimePickerReportDate.Checked = false;
			this._DateTimePickerReportDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this._DateTimePickerReportDate.Name = "_DateTimePickerReportDate";
			this._DateTimePickerReportDate.ShowCheckBox = true;
			// 
			// _Label_ReportDate
			// 
			this._LabelReportDate.AutoEllipsis = true;
			resources.ApplyResources(this._LabelReportDate, "_LabelReportDate");
			this._LabelReportDate.Name = "_LabelReportDate";
			// 
			// _TableLayoutPanel
			// 
			resources.ApplyResources(this._TableLayoutPanel, "_TableLayoutPanel");
			this._TableLayoutPanel.Controls.Add(this._DateTimePickerReportDate, 1, 0);
			this._TableLayoutPanel.Controls.Add(this._LabelReportDate, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._DateTimePickerExamination, 3, 0);
			this._TableLayoutPanel.Controls.Add(this._LabelExaminationDate, 2, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			// 
			// _DateTimePickerExamination
			// 
			resources.ApplyResources(this._DateTimePickerExamination, "_DateTimePickerExamination");
			this._DateTimePickerExamination.Checked = false;
			this._DateTimePickerExamination.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this._DateTimePickerExamination.Name = "_DateTimePickerExamination";
			this._DateTimePickerExamination.ShowCheckBox = true;
			// 
			// _LabelExaminationDate
			// 
			resources.ApplyResources(this._LabelExaminationDate, "_LabelExaminationDate");
			this._LabelExaminationDate.AutoEllipsis = true;
			this._LabelExaminationDate.Name = "_LabelExaminationDate";
			// 
			// _SplitContainer
			// 
			resources.ApplyResources(this._SplitContainer, "_SplitContainer");
			this._SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this._SplitContainer.Name = "_SplitContainer";
			// 
			// _SplitContainer.Panel1
			// 
			this._SplitContainer.Panel1.Controls.Add(this._Label_Status1);
			this._SplitContainer.Panel1Collapsed = true;
			// 
			// _SplitContainer.Panel2
			// 
			this._SplitContainer.Panel2.Controls.Add(this._TextBoxContents);
			this._SplitContainer.TabStop = false;
			// 
			// _Label_Status1
			// 
			resources.ApplyResources(this._Label_Status1, "_Label_Status1");
			this._Label_Status1.Name = "_Label_Status1";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._SplitContainer);
			this.Controls.Add(this._TableLayoutPanel);
			this.Name = "ExecutionExecutorForm";
			this._TableLayoutPanel.ResumeLayout(false);
			this._SplitContainer.Panel1.ResumeLayout(false);
			this._SplitContainer.Panel1.PerformLayout();
			this._SplitContainer.Panel2.ResumeLayout(false);
			this._SplitContainer.Panel2.PerformLayout();
			this._SplitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Applies the culture's full date-time pattern and the current time after
		/// InitializeComponent. ValueChanged is hooked only after Value is set, so this initial
		/// assignment does not write ReportDate.
		/// </summary>
		public ExecutionExecutorForm()
			: base()
		{
			this.InitializeComponent();
			_DateTimePickerReportDate.Format = DateTimePickerFormat.Custom;
			_DateTimePickerReportDate.CustomFormat = CultureInfo.CurrentUICulture.DateTimeFormat.FullDateTimePattern;
			_DateTimePickerReportDate.Value = DateTime.Now;
			_DateTimePickerReportDate.ValueChanged += new System.EventHandler(this._DateTimePicker_ReportDate_ValueChanged);
		}

		/// <summary>
		/// Adds CloseTaskOfAnyPersonMember to the requested user info; when that flag is set,
		/// _IsEnabledForm and _UpdateControlsState unlock editing regardless of point state.
		/// </summary>
		protected override UserInfoFields UserInfoFields
		{
			get
			{
				return base.UserInfoFields | UserInfoFields.CloseTaskOfAnyPersonMember;
			}
		}

		protected override bool IsNotificationsVisible
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The accept action is always created, because _UpdateControlsState sets its Enabled flag.
		/// It is added to the toolbar, after a separator, only when IsAcceptTaskVisible, and before
		/// the base class adds its own actions.
		/// </summary>
		protected override void InitializeActionsButtons()
		{
			_ActionAcceptTask = new Dravodor.FUIS.Action();
			_ActionAcceptTask.Name = "Accept task";
			_ActionAcceptTask.Description = Resources.ReportAction;
			_ActionAcceptTask.Image = Resources.image_AcceptTask;
			_ActionAcceptTask.Text = Resources.ReportAction;
			_ActionAcceptTask.Perform += new EventHandler(this.actionAcceptTask_Perform);

			if (IsAcceptTaskVisible)
			{
				_ActionManager.AppendAction(BasePropertiesControl.ActionSeparator);
				_ActionManager.AppendAction(_ActionAcceptTask);
			}

			base.InitializeActionsButtons();
		}

		/// <summary>
		/// With no report date, closing the point means cancelling it, so the user sees the cancel
		/// question instead of the close question.
		/// </summary>
		protected override DialogResult QueryClosePoint()
		{
			return  MessageBox.Show(ReportDate == null ? Resources.CancelTaskQuestion : Resources.CloseTaskQuestion, MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();
			this._ReloadStateFormsAndButtons();
		}

		public override Icon FormIcon
		{
			get
			{
				return this._FormIcon;
			}
			set
			{
				this._FormIcon = value;
			}
		}
		public override void Activate()
		{
			base.Activate();
			this._ReloadStateFormsAndButtons();
			_TextBoxContents.Focus();
		}
		/// <summary>
		/// Appends typical task texts to the report box and loads the controls before the base
		/// activation runs.
		/// </summary>
		protected override void ActivateRoutine()
		{
			TypicalTextResolver.AppendTextBox(_TextBoxContents, TypicalText.Groups.Task.ID);
			this._ReloadForm();
			base.ActivateRoutine();
		}
		/// <summary>
		/// Only an activated form refreshes after a save; an inactive one is loaded again in
		/// ActivateRoutine.
		/// </summary>
		public override void SaveCompleted()
		{
			base.SaveCompleted();
			if (this.Activated)
			{
				this._ReloadForm();
			}
		}

		protected override string MessageBoxCaption
		{
			get
			{
				return Resources.ExecutionExecutorForm_Text;
			}
		}
		protected override string FormText
		{
			get
			{
				return Resources.ExecutionExecutorForm_Text;
			}
		}
		protected override string CreationFormText
		{
			get
			{
				return Resources.ExecutionExecutorForm_Text;
			}
		}
		protected override bool SaveCoordinationData(OID oidResult)
		{
			return base.SaveCoordinationData(oidResult);
		}

		/// <summary>
		/// Does nothing without an object holder. Assigning the text box below raises TextChanged,
		/// which routes through _SetContentsText with the stored value as the old value.
		/// </summary>
		private void _ReloadForm()
		{
			if (ObjectHolder == null)
			{
				return;
			}
			this._ReloadStateFormsAndButtons();

			DateTime? dt = ReportDate;
			_DateTimePickerReportDate.Checked = dt != null;
			if (_DateTimePickerReportDate.Checked)
			{
				_DateTimePickerReportDate.Value = (DateTime)dt;
			}
			// Users allowed to close anyone's task always keep the report date editable,
			// overriding whatever state _ReloadStateFormsAndButtons just set.
			if (UserInfo.CloseTaskOfAnyPersonMember)
			{
				_DateTimePickerReportDate.Enabled = true;
			}

			IObjectPropertyHolder piExamination = this.ObjectHolder[PropertyTags.CA_Task.EDMS_FIELD_DATE_EXAMINATION];
			if (piExamination != null && piExamination.Exists)
			{
				_DateTimePickerExamination.Value = piExamination.DateValue;
				_DateTimePickerExamination.Checked = true;
			}
			else
			{
				_DateTimePickerExamination.Checked = false;
			}

			// A missing report property is shown as empty text instead of being read.
			if(!this._IsEmptyExecutorReport)
				_TextBoxContents.Text = this.ObjectHolder[this.ReportTag].NormalizedMultiLineStringValue;
			else
				_TextBoxContents.Text = string.Empty;
		}
		/// <summary>
		/// Stamps the report date from the session's UTC time converted to local time, but only
		/// when none is set, so a date the user picked is kept. A failed save only shows an error;
		/// the form is still reloaded and its controls are disabled.
		/// </summary>
		private void _Execution()
		{
			if (ObjectHolder == null)
			{
				return;
			}

			if (ReportDate == null)
			{
				ReportDate = ((ISessionHolder)this.ObjectHolder).Session.Session.UTCTime.ToLocalTime();
			}

			if (ObjectSite.SaveObject() == ActionStatus.Failed)
			{
				ExceptionForm.ShowException(new Exception(Resources.CoordinationFaild), this.Text);
			}

			this._ReloadForm();
			this._UpdateControlsState(false);
		}

		/// <summary>
		/// After a successful examination the controls are re-enabled through _UpdateControlsState,
		/// which for examination-type points still applies the IsExecutorExamined check.
		/// </summary>
		protected override bool ExamineExecutor()
		{
			bool Ok = base.ExamineExecutor();
			if (Ok)
			{
				this._UpdateControlsState(true);
			}
			return Ok;
		}

		private void _ReloadStateFormsAndButtons()
		{
			bool enabled = this._IsEnabledForm;
			this._UpdateControlsState(enabled);
			_SplitContainer.Panel1Collapsed = !ShowPanel;
		}
		/// <summary>
		/// For an examination-type point, an enabled form stays enabled only while the executor is
		/// not yet examined. The report date picker is enabled if either the subclass hook or the
		/// enable flag allows it. The close action is labelled as cancel while ReportDate is null.
		/// Example: enabled true on an examination point already examined gives a disabled accept
		/// action and a read-only text box.
		/// </summary>
		private void _UpdateControlsState(bool enabled)
		{
			if (enabled && ObjectHolder != null)
			{
				IObjectPropertyHolder pi = ObjectHolder[PropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE];
				if (pi != null && pi.Exists &&
					OID.Equals(pi.OID, Task.TaskType.Examination))
				{
					enabled = !this.IsExecutorExamined;
				}
			}
			_ActionAcceptTask.Enabled = enabled;
			_TextBoxContents.ReadOnly = TextBoxContentsReadOnly || !enabled;
			_DateTimePickerReportDate.Enabled = this.DateTimePickerReportDateEnabled || enabled;
			if (UserInfo.CloseTaskOfAnyPersonMember)
			{
				_DateTimePickerReportDate.Enabled = true;
				_DateTimePickerExamination.Enabled = true;
				_TextBoxContents.Enabled = true;
			}
			bool cancel = ReportDate == null;
			RenameAction(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionRoutePointClose, cancel ? Resources.ActionCancelText : Resources.ActionCloseText, cancel ? Resources.ActionCancelDesc : Resources.ActionCloseDesc);
		}

		/// <summary>
		/// Hook for subclasses; by default the date picker stays usable while no report date has
		/// been recorded.
		/// </summary>
		protected virtual bool DateTimePickerReportDateEnabled
		{
			get
			{
				return this.IsEmptyReportDate;
			}
		}
		protected virtual bool TextBoxContentsReadOnly
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Finds the sibling author form before the base installation finishes, so
		/// IsActionRevisionVisible and CreateRevisionRoutePoint can delegate to it.
		/// </summary>
		public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
		{
			this._GetExecutionAuthorForm();
			base.InstallInContainerComplete(inplaceFormView);
		}

		public override bool IsActionRevisionVisible
		{
			get
			{
				if (this._ExecutionAuthorForm != null)
				{
					return this._ExecutionAuthorForm.IsActionRevisionVisible;
				}
				return base.IsActionRevisionVisible;
			}
		}

		/// <summary>
		/// Removes any earlier subscription first so that at most one Saved handler is attached,
		/// then listens to the author form's deferred closer so that this form completes once the
		/// revision is saved.
		/// </summary>
		public override IWindowForm CreateRevisionRoutePoint(ICategoryDescriptionHolder routePointCategory, out IObjectHolder createdObject)
		{
			if (this._ExecutionAuthorForm != null)
			{
				this._UnadviseFromDefferedCloser();
				//It is need to close this form after save ExecutionAuthorForm
				this._ExecutionAuthorFormDefferedCloser = this._ExecutionAuthorForm.DefferedCloser;
				if (this._ExecutionAuthorFormDefferedCloser != null)
				{
					this._ExecutionAuthorFormDefferedCloser.Saved += this.DefferedCloser_Saved;
				}
				return this._ExecutionAuthorForm.CreateRevisionRoutePoint(routePointCategory, out createdObject);
			}
			return base.CreateRevisionRoutePoint(routePointCategory, out createdObject);
		}
		private void _UnadviseFromDefferedCloser()
		{
			if (this._ExecutionAuthorFormDefferedCloser != null)
			{
				this._ExecutionAuthorFormDefferedCloser.Saved -= this.DefferedCloser_Saved;
				this._ExecutionAuthorFormDefferedCloser = null;
			}
		}
		/// <summary>
		/// One-shot handler: it detaches itself before running SaveCompleted, so later saves of the
		/// author form do not reach this form.
		/// </summary>
		private void DefferedCloser_Saved(object sender, EventArgs e)
		{
			this._UnadviseFromDefferedCloser();
			this.SaveCompleted();
		}

		/// <summary>
		/// Takes the first matching view whose form really is an ExecutionAuthorForm, and leaves
		/// the field null when the lookup returns null or nothing matches.
		/// </summary>
		private void _GetExecutionAuthorForm()
		{
			this._ExecutionAuthorForm = null;
			IInplaceFormView[] result = InplaceFormCollectionContainer.FindFormView(ExecutionAuthorForm.UniqueName);
			if (result == null)
			{
				return;
			}
			for (int i = 0; i < result.Length; i++)
			{
				this._ExecutionAuthorForm = result[i].InplaceForm as ExecutionAuthorForm;
				if (this._ExecutionAuthorForm != null)
				{
					return;
				}
			}
		}

		public override void Shutdown()
		{
			this._UnadviseFromDefferedCloser();
			this._ExecutionAuthorForm = null;
			base.Shutdown();
		}

		/// <summary>
		/// Changes the view only when exactly one non-null view matches the prefix; hiding disables
		/// it instead of removing it.
		/// </summary>
		private void _HideInplaceForm(string formUniqueNamePrefix, bool hide)
		{
			IInplaceFormView[] result = InplaceFormCollectionContainer.FindFormView(formUniqueNamePrefix);
			if (result != null && result.Length == 1 && result[0] != null)
			{
				result[0].Enabled = !hide;
			}
		}

		protected virtual TPropertyTag ReportTag
		{
			get
			{
				return PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_EXECUTOR_REPORT;
			}
		}
		/// <summary>
		/// Passes the stored report as the old value, or an empty string when the property is
		/// missing, together with the text box's current text as the new value.
		/// </summary>
		private void _SetContentsText()
		{
			if (this.ObjectHolder == null)
			{
				return;
			}
			this.ProcessValueChanged<string>(this.ReportTag, this._IsEmptyExecutorReport ? string.Empty : this.ObjectHolder[this.ReportTag].NormalizedMultiLineStringValue, this._TextBoxContents.Text);
		}
		/// <summary>
		/// Normally editable only while the point is open and active, the current user is its
		/// executor, and no report date is set; users allowed to close anyone's task can always
		/// edit.
		/// </summary>
		private bool _IsEnabledForm
		{
			get
			{
				if (ObjectHolder == null)
				{
					return false;
				}
				bool EnabledFormNormal = !this.IsPointClosed &&
					this.IsCurrentUserExcutor &&
					this.IsPointActive &&
					this.IsEmptyReportDate;
				return this.UserInfo.CloseTaskOfAnyPersonMember? true : EnabledFormNormal;
			}
		}
		public new string WarningMessage
		{
			get
			{
				return string.Empty;
			}
		}
		/// <summary>
		/// Returns false, meaning a report exists, when there is no object holder.
		/// </summary>
		private bool _IsEmptyExecutorReport
		{
			get
			{
				if (this.ObjectHolder == null)
				{
					return false;
				}
				return !this.ObjectHolder[this.ReportTag].Exists;
			}
		}
		private bool _IsEmptyExaminationDate
		{
			get
			{
				if (this.ObjectHolder == null)
				{
					return false;
				}
				return !this.ObjectHolder[PropertyTags.EDMS_Routes_VisePoint.ExaminationDate].Exists;
			}
		}
		private void actionAcceptTask_Perform(object sender, EventArgs e)
		{
			this._Execution();
		}
		/// <summary>
		/// Clearing the picker's check box clears ReportDate; this is what turns the close action
		/// back into a cancel action.
		/// </summary>
		private void _DateTimePicker_ReportDate_ValueChanged(object sender, EventArgs e)
		{
			this.ReportDate = _DateTimePickerReportDate.Checked ? (DateTime?)_DateTimePickerReportDate.Value : null;
		}
		private void _TextBox_Contents_TextChanged(object sender, EventArgs e)
		{
			this._SetContentsText();
		}

		protected virtual bool IsAcceptTaskVisible
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Shows the status panel only when a coordination result exists, and as a side effect
		/// refreshes the status label text.
		/// </summary>
		protected virtual bool ShowPanel
		{
			get
			{
				if (this.ObjectHolder == null)
				{
					return false;
				}
				IObjectPropertyHolder prop = this.ObjectHolder[PropertyTags.EDMS_Routes_VisePoint.CoordinationResult];
				if (prop == null || !prop.Exists)
				{
					return false;
				}
				_Label_Status1.Text = this.LabelStatusText;
				return true;
			}
		}
		/// <summary>
		/// Opens the referenced result object only to read its display name, and disposes it
		/// through the using block.
		/// </summary>
		protected virtual string LabelStatusText
		{
			get
			{
				IObjectPropertyHolder prop = this.ObjectHolder[PropertyTags.EDMS_Routes_VisePoint.CoordinationResult];
				if (prop == null || !prop.Exists)
				{
					return string.Empty;
				}
				using (IObjectHolder objectType = prop.OpenObject(new IAttributeDescriptionHolder[0]))
				{
					return string.Format(Resources.StatusText, objectType.DisplayName);
				}
			}
		}
		/// <summary>
		/// The executor signature type is chosen only when the current user is the executor and not
		/// the author; an author who is also executor signs as author.
		/// </summary>
		protected override OID CurrentDigitalSignatureType
		{
			get
			{
				OID currentDigitalSignatureType = ApprovalBaseForm.TASK_SIGN_TYPE_AS_AUTHOR;
				if (this.IsCurrentUserExcutor && !this.IsCurrentUserAuthor)
				{
					currentDigitalSignatureType = ApprovalBaseForm.TASK_SIGN_TYPE_AS_EXECUTOR;
				}
				return currentDigitalSignatureType;
			}
		}
	}
}
