/*
 * Property page with one check box that mirrors a boolean object property identified by a fixed
 * tag. ActivateRoutine loads the stored value into the box and only then subscribes to
 * CheckedChanged. Each later change reports the tag with its baseline and current value through
 * ProcessValueChanged. SaveCompleted moves the baseline to the saved value, and Shutdown removes
 * the subscription.
 */
using System;

namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin
{
    using System.ComponentModel;
    using System.Windows.Forms;

    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;


    [Browsable(false)]
    [ToolboxItem(false)]
    public class ManagementForm : BasePropertiesControl
    {
        /// <summary>
        /// Baseline for change reporting: the value loaded on activation, later the value at the
        /// last completed save; it stays false if the property is absent.
        /// </summary>
        private bool _CheckForDuplicationInitValue;

        private System.ComponentModel.IContainer components = null;

        private CheckBox _CheckForDuplicationCheckBox;

        private DS.TPropertyTag _CheckForDuplicationTag = PropertyTag.FromString("0x8700000B");

        public ManagementForm()
        {
            this.InitializeComponent();
        }

        protected override string FormUniqueName { get { return ManagementFormInfo.UniqueName; } }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            var prop = this.ObjectHolder[this._CheckForDuplicationTag];
            if (prop != null && prop.Exists)
            {
                // The handler is attached only after this assignment, so setting the box here
                // raises no change report.
                this._CheckForDuplicationInitValue = this._CheckForDuplicationCheckBox.Checked = prop.BoolValue;
            }

            this._CheckForDuplicationCheckBox.CheckedChanged += this._CheckForDuplicationCheckBox_CheckedChanged;
        }

        private void _CheckForDuplicationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ProcessValueChanged<bool>(this._CheckForDuplicationTag, this._CheckForDuplicationInitValue, this._CheckForDuplicationCheckBox.Checked);
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();

            // Resetting the baseline makes the saved state the reference for later edits.
            this._CheckForDuplicationInitValue = this._CheckForDuplicationCheckBox.Checked;
        }

        public override void Shutdown()
        {
            base.Shutdown();

            // Undoes the subscription made in ActivateRoutine.
            this._CheckForDuplicationCheckBox.CheckedChanged -= this._CheckForDuplicationCheckBox_CheckedChanged;
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagementForm));
            this._CheckForDuplicationCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _CheckForDuplicationCheckBox
            // 
            resources.ApplyResources(this._CheckForDuplicationCheckBox, "_CheckForDuplicationCheckBox");
            this._CheckForDuplicationCheckBox.Name = "_CheckForDuplicationCheckBox";
            this._CheckForDuplicationCheckBox.UseVisualStyleBackColor = true;
            // 
            // ManagementForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._CheckForDuplicationCheckBox);
            this.Name = "ManagementForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
