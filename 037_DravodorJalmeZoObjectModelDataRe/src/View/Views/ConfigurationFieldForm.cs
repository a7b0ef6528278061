/*
 * Shows a fixed-size dialog that wraps an OptionFieldControl and gives it the IFieldSettings
 * passed to the constructor. Pressing OK calls the control's SaveSettingsField before the dialog
 * closes. Pressing Cancel just closes it. Each time the control raises its text-changing event,
 * the OK button's Enabled state is set again from the control's EmptyTextBox value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views
{
    /// <summary>
    /// Custom field metadata filling form
    /// </summary>
    public class ConfigurationFieldForm : Form
    {
        /// <summary>
        /// dotnet generated
        /// <summary>
        private IContainer components;
        private Button CancelButton;
        private OptionFieldControl optionFieldControl1;
        private Button OKButton;

        /// <summary>
        /// dotnet generated override
        /// <summary>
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigurationFieldForm));
            this.CancelButton = new Button();
            this.OKButton = new Button();
            this.optionFieldControl1 = new OptionFieldControl();
            base.SuspendLayout();
            resources.ApplyResources(this.CancelButton, "CancelButton");
            this.CancelButton.DialogResult = DialogResult.Cancel;
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new EventHandler(this.CancelButton_Click);
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            resources.ApplyResources(this.optionFieldControl1, "optionFieldControl1");
            this.optionFieldControl1.FieldSettings = null;
            this.optionFieldControl1.Name = "optionFieldControl1";
            this.optionFieldControl1.TextBoxTextChangingEvent += new OptionFieldControl.TextBoxTextChanging(this.optionFieldControl1_TextBoxTextChangingEvent);
            base.AcceptButton = (IButtonControl) this.OKButton;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.optionFieldControl1);
            base.Controls.Add(this.OKButton);
            base.Controls.Add(this.CancelButton);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "ConfigurationFieldForm";
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Initializes form with friendly fields specified in parameters
        /// </summary>
        /// <param name="fieldSettings">Field settings, containing fields descriptions</param>
        public ConfigurationFieldForm(IFieldSettings fieldSettings)
        {
            this.InitializeComponent();
            // This must come after InitializeComponent, because that method sets FieldSettings to
            // null and would overwrite any earlier assignment.
            optionFieldControl1.FieldSettings = fieldSettings;
        }

        /// <summary>
        /// Event when clicked OKButton - try to set attributes value
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, so a modal dialog closes only after this handler
            // returns, which means saving runs first.
            optionFieldControl1.SaveSettingsField();
        }

        /// <summary>
        /// Event when clicked Cancel - only close form
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Allows save only nonempty Text
        /// </summary>
        private void optionFieldControl1_TextBoxTextChangingEvent()
        {
            // OK is enabled exactly when EmptyTextBox is true. The value is read again on every
            // text change.
            this.OKButton.Enabled = optionFieldControl1.EmptyTextBox;
        }
    }
}
