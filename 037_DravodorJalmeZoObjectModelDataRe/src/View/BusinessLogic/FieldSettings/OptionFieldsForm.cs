/*
 * Lets the user pick one of a set of field settings from a list and edit it in an embedded option
 * field control. The constructor takes the settings array and an initial index, and the Load
 * handler fills the list and shows the chosen entry in the control. Changing the list selection
 * swaps which settings object the control edits. OK saves the control's current settings, while
 * text changes in the control switch the OK button and the list on or off together.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FieldSettings {
    public class OptionFieldsForm : Form {
        private readonly IFieldSettings[] _FieldsCollection;
        /// <summary>
        /// Starts at -1 and always holds a valid index after construction, or 0 when the array is
        /// empty.
        /// </summary>
        private int _SelectedIndex = -1;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox _FieldsListBox;
        private System.Windows.Forms.GroupBox FieldsGroupBox;
        private System.Windows.Forms.Button _OKButton;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views.OptionFieldControl optionFieldControl1;
        private System.Windows.Forms.Button _CancelButton;

        /// <summary>
        /// An index outside the array falls back to 0; for example, a value of 5 with three
        /// settings, or -1, both select the first entry.
        /// </summary>
        public OptionFieldsForm(IFieldSettings[] fieldsCollection, Int32 selectedIndex) {
            if (fieldsCollection == null) {
                throw new NullReferenceException("fieldsCollection is null");
            }
            _FieldsCollection = fieldsCollection;
            if (selectedIndex > -1 && selectedIndex < _FieldsCollection.Length) {
                _SelectedIndex = selectedIndex;
            } else {
                _SelectedIndex = 0;
            }
            InitializeComponent();
        }

        private void OptionFieldsControl_Load(object sender, EventArgs e) {
            // With an empty array the list stays empty and the control is left without settings,
            // which also keeps index 0 from being read.
            if (_FieldsCollection.Length != 0) {
                for (Int32 i = 0; i < _FieldsCollection.Length; i++) {
                    IFieldSettings settings = _FieldsCollection[i];
                    _FieldsListBox.Items.Add(settings.DisplayName);
                }
                // Setting the list selection raises SelectedIndexChanged, which assigns the same
                // settings to the control again.
                _FieldsListBox.SelectedIndex = _SelectedIndex;
                optionFieldControl1.FieldSettings = _FieldsCollection[_SelectedIndex];
            }
        }

        private void FieldsListBox_SelectedIndexChanged(object sender, EventArgs e) {
            _SelectedIndex = ((ListBox)sender).SelectedIndex;
            // The list reports -1 when nothing is selected, so the control keeps what it last
            // showed.
            if (_SelectedIndex != -1) {
                optionFieldControl1.FieldSettings = _FieldsCollection[_SelectedIndex];
            }
        }

        private void _OKButton_Click(object sender, EventArgs e) {
            // The button's DialogResult of OK closes the dialog after this save runs.
            optionFieldControl1.SaveSettingsField();
        }

        private void _CancelButton_Click(object sender, EventArgs e) {
            Close();
        }

        private void optionFieldControl1_TextBoxTextChangingEvent() {
            // The OK button and the list are enabled only while EmptyTextBox is true.
            _OKButton.Enabled = optionFieldControl1.EmptyTextBox;
            _FieldsListBox.Enabled = optionFieldControl1.EmptyTextBox;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionFieldsForm));
            this._FieldsListBox = new System.Windows.Forms.ListBox();
            this.FieldsGroupBox = new System.Windows.Forms.GroupBox();
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this.optionFieldControl1 = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views.OptionFieldControl();
            this.FieldsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _FieldsListBox
            // 
            resources.ApplyResources(this._FieldsListBox, "_FieldsListBox");
            this._FieldsListBox.FormattingEnabled = true;
            this._FieldsListBox.Name = "_FieldsListBox";
            this._FieldsListBox.SelectedIndexChanged += new System.EventHandler(this.FieldsListBox_SelectedIndexChanged);
            // 
            // FieldsGroupBox
            // 
            this.FieldsGroupBox.Controls.Add(this._FieldsListBox);
            resources.ApplyResources(this.FieldsGroupBox, "FieldsGroupBox");
            this.FieldsGroupBox.Name = "FieldsGroupBox";
            this.FieldsGroupBox.TabStop = false;
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // optionFieldControl1
            // 
            this.optionFieldControl1.FieldSettings = null;
            resources.ApplyResources(this.optionFieldControl1, "optionFieldControl1");
            this.optionFieldControl1.Name = "optionFieldControl1";
            this.optionFieldControl1.TextBoxTextChangingEvent += new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Views.OptionFieldControl.TextBoxTextChanging(this.optionFieldControl1_TextBoxTextChangingEvent);
            // 
            // OptionFieldsForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this.optionFieldControl1);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this.FieldsGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionFieldsForm";
            this.Load += new System.EventHandler(this.OptionFieldsControl_Load);
            this.FieldsGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
