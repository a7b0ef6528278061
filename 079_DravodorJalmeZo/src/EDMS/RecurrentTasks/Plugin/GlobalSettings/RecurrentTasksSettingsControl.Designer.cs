using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace Dravodor.JalmeZo.EDMS.RecurrentTasks.Plugin.GlobalSettings
{
	partial class RecurrentTasksSettingsControl
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.GroupBox _RecurrentTasksGroupBox;
		private System.Windows.Forms.DateTimePicker _DefaultTime;
		private System.Windows.Forms.Label _DefaultTimeLabel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecurrentTasksSettingsControl));
			this._RecurrentTasksGroupBox = new System.Windows.Forms.GroupBox();
			this._DefaultTime = new System.Windows.Forms.DateTimePicker();
			this._DefaultTimeLabel = new System.Windows.Forms.Label();
			this._RecurrentTasksGroupBox.SuspendLayout();
			this.SuspendLayout();
			resources.ApplyResources(this._RecurrentTasksGroupBox, "_RecurrentTasksGroupBox");
			this._RecurrentTasksGroupBox.Controls.Add(this._DefaultTime);
			this._RecurrentTasksGroupBox.Controls.Add(this._DefaultTimeLabel);
			this._RecurrentTasksGroupBox.Name = "_RecurrentTasksGroupBox";
			this._RecurrentTasksGroupBox.TabStop = false;
			resources.ApplyResources(this._DefaultTime, "_DefaultTime");
			this._DefaultTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this._DefaultTime.Name = "_DefaultTime";
			this._DefaultTime.ShowUpDown = true;
			this._DefaultTime.ValueChanged += new System.EventHandler(this._DefaultTime_ValueChanged);
			resources.ApplyResources(this._DefaultTimeLabel, "_DefaultTimeLabel");
			this._DefaultTimeLabel.Name = "_DefaultTimeLabel";
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._RecurrentTasksGroupBox);
			this.Name = "RecurrentTasksSettingsControl";
			this._RecurrentTasksGroupBox.ResumeLayout(false);
			this._RecurrentTasksGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
