/*
 * Edits one flag on a department object, the DontApprovalWithParentDepartmentHead attribute,
 * through a single checkbox, and adds a help link. ActivateRoutine reads the stored flag into a
 * baseline, shows it in the checkbox, and attaches the handlers. Each checkbox toggle reports the
 * baseline and the new value to ProcessValueChanged. SaveCompleted moves the baseline to the saved
 * state, and Shutdown detaches the handlers.
 */
#region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.ApprovalWithDepHeads;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.EDMS.Plugins.Properties;

#endregion

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.ApprovalWithDepartmentsHeads
{
	[Browsable(false), ToolboxItem(false)]
	public class ApprovalWithDepartmentHeadsDepartmentForm : BasePropertiesControl
	{
		public ApprovalWithDepartmentHeadsDepartmentForm()
		{
			InitializeComponent();
			FontApplier.ApplyFont(this);
		}

		public override Icon FormIcon
		{
			get { return Resources.icon_Approval_With_Department_Heads; }
			set
			{
			}
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			// Reset first so that a missing or non-existent attribute shows as unchecked instead
			// of keeping a value from an earlier activation.
			_Initial_DontProcessParentDepartment = false;

			var objPh = ObjectHolder[DepartmentExtender.Attributes.DontApprovalWithParentDepartmentHead.Tag];
			if (objPh != null && objPh.Exists)
			{
				_Initial_DontProcessParentDepartment = objPh.BoolValue;
			}
			// Removing the handler before adding it keeps repeated activations from attaching it
			// more than once.
			_LinkLabelHelp.LinkClicked -= _LinkLabelHelp_LinkClicked;
			_LinkLabelHelp.LinkClicked += _LinkLabelHelp_LinkClicked;
			// The checkbox is filled before CheckedChanged is subscribed, so loading the stored
			// value is not reported as a user edit.
			_CheckBoxDontProcessToParentDepartment.Checked = _Initial_DontProcessParentDepartment;
			_CheckBoxDontProcessToParentDepartment.CheckedChanged += _CheckBoxDontProcessToParentDepartment_CheckedChanged;
		}

		private void _LinkLabelHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Any exception from starting the help URL is caught and ignored, so a failed
				// launch leaves the form unaffected.
				Process.Start(ApprovalWithDepartmentHeadsDepartmentFormInfo.HELP_URL);
			}
			catch (Exception ex)
			{
				return;
			}
		}

		private void _CheckBoxDontProcessToParentDepartment_CheckedChanged(object sender, EventArgs e)
		{
			// Passing the baseline along with the current state lets the base class compare the
			// edit with the stored value and not just with the previous click.
			ProcessValueChanged(DepartmentExtender.Attributes.DontApprovalWithParentDepartmentHead.Tag,
				_Initial_DontProcessParentDepartment,
				_CheckBoxDontProcessToParentDepartment.Checked);
		}

		public override void Shutdown()
		{
			_CheckBoxDontProcessToParentDepartment.CheckedChanged -= _CheckBoxDontProcessToParentDepartment_CheckedChanged;
			_LinkLabelHelp.LinkClicked -= _LinkLabelHelp_LinkClicked;
			base.Shutdown();
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();

			// After a save, later toggles are measured against what was just saved.
			_Initial_DontProcessParentDepartment = _CheckBoxDontProcessToParentDepartment.Checked;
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
			var resources = new ComponentResourceManager(typeof(ApprovalWithDepartmentHeadsDepartmentForm));
			_LabelMain = new Label();
			_LabelDescr = new Label();
			_LinkLabelHelp = new LinkLabel();
			_CheckBoxDontProcessToParentDepartment = new CheckBox();
			_PictureBox = new PictureBox();
			((ISupportInitialize)_PictureBox).BeginInit();
			SuspendLayout();
			resources.ApplyResources(_LabelMain, "_LabelMain");
			_LabelMain.Name = "_LabelMain";
			resources.ApplyResources(_LabelDescr, "_LabelDescr");
			_LabelDescr.Name = "_LabelDescr";
			resources.ApplyResources(_LinkLabelHelp, "_LinkLabelHelp");
			_LinkLabelHelp.Name = "_LinkLabelHelp";
			_LinkLabelHelp.TabStop = true;
			resources.ApplyResources(_CheckBoxDontProcessToParentDepartment, "_CheckBoxDontProcessToParentDepartment");
			_CheckBoxDontProcessToParentDepartment.Name = "_CheckBoxDontProcessToParentDepartment";
			_CheckBoxDontProcessToParentDepartment.UseVisualStyleBackColor = true;
			resources.ApplyResources(_PictureBox, "_PictureBox");
			_PictureBox.Image = Properties.Resources.approval_with_department_heads;
			_PictureBox.Name = "_PictureBox";
			_PictureBox.TabStop = false;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_PictureBox);
			Controls.Add(_CheckBoxDontProcessToParentDepartment);
			Controls.Add(_LinkLabelHelp);
			Controls.Add(_LabelDescr);
			Controls.Add(_LabelMain);
			Name = "ApprovalWithDepartmentHeadsDepartmentForm";
			((ISupportInitialize)_PictureBox).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Stored flag as last loaded or saved; false when the attribute does not exist.
		/// </summary>
		private bool _Initial_DontProcessParentDepartment;

		private IContainer components;
		private Label _LabelMain;
		private Label _LabelDescr;
		private LinkLabel _LinkLabelHelp;
		private CheckBox _CheckBoxDontProcessToParentDepartment;
		private PictureBox _PictureBox;
	}
}
