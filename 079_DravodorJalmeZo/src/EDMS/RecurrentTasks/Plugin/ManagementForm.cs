/*
 * Shows one check box on an object's properties view that edits the boolean
 * TaskTermIsActivationDate attribute. ActivateRoutine loads the attribute into the box and only
 * then subscribes to CheckedChanged, so loading is not reported as an edit. Each later toggle goes
 * to ProcessValueChanged with the last loaded or saved value as the old value. SaveCompleted makes
 * the current state the new baseline, and Shutdown unsubscribes and clears it.
 */
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.EDMS.RecurrentTasks.Plugin
{
	[ToolboxItem(false), Browsable(false)]
	public class ManagementForm : BasePropertiesControl
	{
		private bool _TaskTermIsActivationDate;

		private IContainer components;

		private CheckBox _CheckBoxTaskTermAsStartDate;

		public ManagementForm()
		{
			InitializeComponent();
		}

		protected override string FormUniqueName
		{
			get
			{
				return ManagementFormInfo.UniqueName;
			}
		}

		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();
			// Reset so an object without the attribute gets false as its baseline; the box itself
			// is set only when the attribute exists.
			_TaskTermIsActivationDate = false;
			IObjectPropertyHolder objectPropertyHolder = base.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema.Library.Attributes.TaskTermIsActivationDate.Tag];
			if (objectPropertyHolder != null && objectPropertyHolder.Exists)
			{
				this._CheckBoxTaskTermAsStartDate.Checked = _TaskTermIsActivationDate = objectPropertyHolder.BoolValue;
			}
			// Each activation subscribes again, so Shutdown must run between activations or every
			// toggle would be reported more than once.
			this._CheckBoxTaskTermAsStartDate.CheckedChanged += new EventHandler(this._CheckBoxTaskTermAsStartDate_CheckedChanged);
		}

		private void _CheckBoxTaskTermAsStartDate_CheckedChanged(object sender, EventArgs e)
		{
			base.ProcessValueChanged<bool>(Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema.Library.Attributes.TaskTermIsActivationDate.Tag, this._TaskTermIsActivationDate, this._CheckBoxTaskTermAsStartDate.Checked);
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();
			this._TaskTermIsActivationDate = this._CheckBoxTaskTermAsStartDate.Checked;
		}

		public override void Shutdown()
		{
			base.Shutdown();
			// A new delegate to the same method on the same instance compares equal, so this
			// removes the handler added in ActivateRoutine.
			this._CheckBoxTaskTermAsStartDate.CheckedChanged -= new EventHandler(this._CheckBoxTaskTermAsStartDate_CheckedChanged);
			this._TaskTermIsActivationDate = false;
		}

		public override void ActionPerform(string actionUniqueName)
		{
			base.ActionPerform(actionUniqueName);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(ManagementForm));
			this._CheckBoxTaskTermAsStartDate = new System.Windows.Forms.CheckBox();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this._CheckBoxTaskTermAsStartDate, "_CheckBoxTaskTermAsStartDate");
			this._CheckBoxTaskTermAsStartDate.Name = "_CheckBoxTaskTermAsStartDate";
			this._CheckBoxTaskTermAsStartDate.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this._CheckBoxTaskTermAsStartDate);
			base.Name = "ManagementForm";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
