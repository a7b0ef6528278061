/*
 * Edits an approval route point: a required content text and a due date given in days, plus
 * notification commands handled by PointAgreeNotifyActionsManager. Init fills a default display
 * name and creates the manager. ActivateRoutine loads the content and due date as baselines,
 * configures the controls, and only then subscribes their change handlers. Each edit reports
 * baseline and new value to ProcessValueChanged, and SaveAllowed refuses while content is empty.
 * SaveCompleted advances the baselines, and Shutdown detaches the handlers and shuts the manager
 * down. Component settings calls are forwarded to the manager.
 */
#region

using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.Properties;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.PointAgreeNotify;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.FUIS.TimeSpanControl;

#endregion

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.ApprovalWithDepartmentsHeads
{
	[Browsable(false), ToolboxItem(false)]
	public class ApprovalWithDepartmentsHeadsPointForm : RoutePointControl, IPersistComponentSettings
	{
		public ApprovalWithDepartmentsHeadsPointForm()
		{
			InitializeComponent();
			FontApplier.ApplyFont(this);
		}

		protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
		{
			base.Init(objectHolder, objectSite, creation);

			// A new point with no display name takes its category's display name.
			if (!objectHolder[PropertyTags.DisplayName].Exists)
			{
				objectHolder[PropertyTags.DisplayName].StringValue = objectHolder.Category.DisplayName;
			}

			// The manager is created here and is used without a null check by the action-button
			// methods and ActionPerform, so Init must run before them. This form is passed for
			// four of its arguments.
			_PointAgreeNotifyActionsManager = new PointAgreeNotifyActionsManager(ToolStripProvider, this, this, this,
				this);

			_PointAgreeNotifyActionsManager.Init(objectHolder);
		}


		protected override void InitializeActionsButtons()
		{
			// The notify buttons are set up before the base buttons.
			_PointAgreeNotifyActionsManager.InitializeActionsButtons();
			base.InitializeActionsButtons();
		}

		protected virtual bool IsNotificationsEnabled
		{
			get
			{
				// Example: an existing point that is not active, not closed and opened by its
				// author gives true; once active or closed it gives false for that author.
				return IsNew || IsDesignMode || (!IsPointActive && !IsPointClosed && IsCurrentUserAuthor);
			}
		}
		protected virtual bool IsNotificationsVisible
		{
			get
			{

				// Visibility ignores the point's state, so the author still sees the notify
				// buttons, disabled, on an active or closed point.
				return IsNew || IsDesignMode || IsCurrentUserAuthor;
			}
		}

		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();
			// Runs after the base update so the manager's enable and visible state is applied
			// last.
			_PointAgreeNotifyActionsManager.UpdateActionButtons(IsNotificationsVisible, IsNotificationsEnabled);
		}

		#region App

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

			// Content defaults to empty when the attribute is absent, which SaveAllowed then
			// reports as missing.
			var content = string.Empty;

			var docContent = ObjectHolder[RoutePoint.Attributes.Content.Tag];
			if (docContent != null && docContent.Exists)
			{
				content = docContent.StringValue;
			}

			_ContentTextBox.Text = _OldContent = content;

			_EstimateSpanControl.Filter = TimeSpanEditTypeEnum.Days | TimeSpanEditTypeEnum.Weeks | TimeSpanEditTypeEnum.WithoutTerm;

			// -1 marks a missing due date so _SetTimeSpanEdit can tell it apart from 0, which
			// means no term.
			int dueDate = -1;
			if (ObjectHolder[Reminder.Attributes.DueDate.Tag].Exists)
			{
				dueDate = ObjectHolder[Reminder.Attributes.DueDate.Tag].IntValue;
			}
			_SetTimeSpanEdit(dueDate);
			_EstimateSpanControl.OnValueChanged += _EstimateSpanControl_OnValueChanged;

			// Only the part of the description that matches the resource phrase becomes clickable.
			_LabelDescr.LinkArea =
				new LinkArea(_LabelDescr.Text.IndexOf(Resources.ApprovalWithDepartmentHeadsArreaText),
					Resources.ApprovalWithDepartmentHeadsArreaText.Length);
			_LabelDescr.LinkClicked += _LinkLabelHelp_LinkClicked;
			_ContentTextBox.TextChanged += _ContentTextBox_TextChanged;

			_EnableControls();
		}

		private void _EnableControls()
		{
			bool value = true;

			// Example: a point that is closed and not active disables both editors; every other
			// combination leaves them enabled.
			if (!IsPointActive && IsPointClosed)
			{
				value = false;
			}

			_ContentTextBox.Enabled = value;
			_EstimateSpanControl.Enabled = value;
		}

		private void _ContentTextBox_TextChanged(object sender, EventArgs e)
		{
			_UpdateStatusTextBoxDocumentContent();
			ProcessValueChanged(RoutePoint.Attributes.Content.Tag, _OldContent, _ContentTextBox.Text);
		}

		/// <summary>
		/// Returns whether content is non-empty and shows or clears the error icon accordingly;
		/// SaveAllowed calls it too, so the icon refreshes on each save check.
		/// </summary>
		private bool _UpdateStatusTextBoxDocumentContent()
		{
			var value = true;

			if (string.IsNullOrEmpty(_ContentTextBox.Text))
			{
				value = false;

				// Negative padding draws the icon inside the text box's right edge.
				_ErrorProvider.SetIconPadding(_ContentTextBox, -17);
				_ErrorProvider.SetError(_ContentTextBox, Resources.OneOrMoreFiledsAreEmpty);
			}
			else
			{
				// An empty message clears the error icon.
				_ErrorProvider.SetError(_ContentTextBox, string.Empty);
			}

			return value;
		}

		protected override bool SaveAllowed
		{
			get
			{
				// Before activation the controls hold nothing loaded, so saving is not blocked on
				// them.
				if (!Activated)
					return true;
				// The non-short-circuit & runs the content check even when the base refuses,
				// keeping the error icon current.
				return base.SaveAllowed & _UpdateStatusTextBoxDocumentContent();
			}
		}

		private void _SetTimeSpanEdit(int dueDate)
		{
			// Example: no stored due date sets baseline 0, shows 1 day, and calls the handler by
			// hand because it is not yet subscribed, so 1 is reported as a change from 0.
			if (dueDate < 0)
			{
				_OldDueDate = 0;
				_EstimateSpanControl.SelectedSpanType = TimeSpanEditTypeEnum.Days;
				_EstimateSpanControl.TimeSpanValue = new TimeSpan(1, 0, 0, 0);
				_EstimateSpanControl_OnValueChanged(null, null);
			}
			else if (dueDate == 0)
			{
				_OldDueDate = dueDate;
				_EstimateSpanControl.SelectedSpanType = TimeSpanEditTypeEnum.WithoutTerm;
			}
			else
			{
				// Example: a stored 14 becomes a 14-day span with baseline 14.
				_OldDueDate = dueDate;
				_EstimateSpanControl.TimeSpanValue = new TimeSpan(_OldDueDate, 0, 0, 0);
			}
		}

		private void _EstimateSpanControl_OnValueChanged(object sender, ValueChangedEventArgs e)
		{
			// Only whole days are reported; any part of a day in the span is dropped.
			ProcessValueChanged(Reminder.Attributes.DueDate.Tag, _OldDueDate,
				_EstimateSpanControl.TimeSpanValue.Days);
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();
			// The saved due date and content become the new baselines for later comparisons.
			_OldDueDate = _EstimateSpanControl.TimeSpanValue.Days;
			_OldContent = _ContentTextBox.Text;
		}

		#endregion

		#region Settings

		public virtual bool SaveSettings { get; set; }

		public virtual string SettingsKey
		{
			get { return _SettingsKey; }
			set { _SettingsKey = value; }
		}

		/// <summary>
		/// Only a true result is copied, so a false from the manager leaves SaveSettings unchanged.
		/// </summary>
		public virtual void LoadComponentSettings()
		{
			bool saveSettings;
			_PointAgreeNotifyActionsManager.LoadComponentSettings(out saveSettings);
			if (saveSettings)
			{
				SaveSettings = saveSettings;
			}
		}

		public virtual void ResetComponentSettings()
		{
			_PointAgreeNotifyActionsManager.ResetComponentSettings();
		}

		public virtual void SaveComponentSettings()
		{
			_PointAgreeNotifyActionsManager.SaveComponentSettings();
		}

		#endregion

		/// <summary>
		/// Detaches the handlers attached in ActivateRoutine. The null check covers a form shut
		/// down before Init created the manager.
		/// </summary>
		public override void Shutdown()
		{
			_LabelDescr.LinkClicked -= _LinkLabelHelp_LinkClicked;
			_EstimateSpanControl.OnValueChanged -= _EstimateSpanControl_OnValueChanged;
			_ContentTextBox.TextChanged -= _ContentTextBox_TextChanged;
			if (_PointAgreeNotifyActionsManager != null)
			{
				_PointAgreeNotifyActionsManager.Shutdown();
			}
			base.Shutdown();
		}

		private void _LinkLabelHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Launch failures are caught and ignored.
				Process.Start(_HELP_URL);
			}
			catch (Exception ex)
			{
			}
		}


		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);

			// The base handles the action first; only the notify-point-closed action is passed on
			// to the manager.
			if (actionUniqueName == ActionNames.ActionNotifyPointClosed)
			{
				_PointAgreeNotifyActionsManager.ActionNotifyPointClosed_Perform();
				return;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(ApprovalWithDepartmentsHeadsPointForm));
			_LabelMain = new Label();
			_LabelDescr = new LinkLabel();
			_DueDateLabel = new Label();
			_EstimateSpanControl = new TimeSpanEditControl();
			_ContentTextBox = new TextBox();
			SuspendLayout();
			resources.ApplyResources(_LabelMain, "_LabelMain");
			_LabelMain.Name = "_LabelMain";
			resources.ApplyResources(_LabelDescr, "_LabelDescr");
			_LabelDescr.Name = "_LabelDescr";
			resources.ApplyResources(_DueDateLabel, "_DueDateLabel");
			_DueDateLabel.Name = "_DueDateLabel";
			resources.ApplyResources(_EstimateSpanControl, "_EstimateSpanControl");
			_EstimateSpanControl.Name = "_EstimateSpanControl";
			_EstimateSpanControl.SelectedSpanType = TimeSpanEditTypeEnum.Days;
			resources.ApplyResources(_ContentTextBox, "_ContentTextBox");
			_ContentTextBox.Name = "_ContentTextBox";
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_ContentTextBox);
			Controls.Add(_EstimateSpanControl);
			Controls.Add(_DueDateLabel);
			Controls.Add(_LabelDescr);
			Controls.Add(_LabelMain);
			Name = "ApprovalWithDepartmentsHeadsPointForm";
			ResumeLayout(false);
			PerformLayout();
		}

		private ErrorProvider _ErrorProvider = new ErrorProvider();

		private PointAgreeNotifyActionsManager _PointAgreeNotifyActionsManager;

		private string _SettingsKey = "ApprovalWithDepartmentsHeadsPointForm";
		private const string _HELP_URL =
			"https://help.example/sed-docs/approval-with-departments-heads";
		/// <summary>
		/// Content as last loaded or saved, the baseline for ProcessValueChanged.
		/// </summary>
		private string _OldContent;
		/// <summary>
		/// Due date in days as last loaded or saved; 0 both for no term and for a point that had
		/// none stored.
		/// </summary>
		private int _OldDueDate;

		private IContainer components;
		private Label _LabelMain;
		private LinkLabel _LabelDescr;
		private Label _DueDateLabel;
		private TimeSpanEditControl _EstimateSpanControl;
		private TextBox _ContentTextBox;
	}
}
