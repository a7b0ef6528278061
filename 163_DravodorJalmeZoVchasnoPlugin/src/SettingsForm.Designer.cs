namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    partial class SettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds container-owned components, so the
            // check is needed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class still disposes the child controls, which are owned through the
            // Controls collection.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._GroupBoxMain = new System.Windows.Forms.GroupBox();
            this._StampGroupBox = new System.Windows.Forms.GroupBox();
            this._EmployeeStamp = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._EmployeeStampLabel = new System.Windows.Forms.Label();
            this._GroupBoxUseOtherDepartment = new System.Windows.Forms.GroupBox();
            this._OtherDepartment = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this.label1 = new System.Windows.Forms.Label();
            this._LabelToken = new System.Windows.Forms.Label();
            this._TokenTextBox = new System.Windows.Forms.TextBox();
            this._URLTextBox = new System.Windows.Forms.TextBox();
            this._LabelURL = new System.Windows.Forms.Label();
            this._CheckBoxEnable = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this._GroupBoxMain.SuspendLayout();
            this._StampGroupBox.SuspendLayout();
            this._GroupBoxUseOtherDepartment.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(this._LabelMain, "_LabelMain");
            this._LabelMain.Name = "_LabelMain";
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _GroupBoxMain
            // 
            resources.ApplyResources(this._GroupBoxMain, "_GroupBoxMain");
            this._GroupBoxMain.Controls.Add(this._StampGroupBox);
            this._GroupBoxMain.Controls.Add(this._GroupBoxUseOtherDepartment);
            this._GroupBoxMain.Controls.Add(this._LabelToken);
            this._GroupBoxMain.Controls.Add(this._TokenTextBox);
            this._GroupBoxMain.Controls.Add(this._URLTextBox);
            this._GroupBoxMain.Controls.Add(this._LabelURL);
            this._GroupBoxMain.Controls.Add(this._CheckBoxEnable);
            this._GroupBoxMain.Name = "_GroupBoxMain";
            this._GroupBoxMain.TabStop = false;
            // 
            // _StampGroupBox
            // 
            resources.ApplyResources(this._StampGroupBox, "_StampGroupBox");
            this._StampGroupBox.Controls.Add(this._EmployeeStamp);
            this._StampGroupBox.Controls.Add(this._EmployeeStampLabel);
            this._StampGroupBox.Name = "_StampGroupBox";
            this._StampGroupBox.TabStop = false;
            // 
            // _EmployeeStamp
            // 
            resources.ApplyResources(this._EmployeeStamp, "_EmployeeStamp");
            this._EmployeeStamp.Autocomplete = false;
            this._EmployeeStamp.DisableAutoselect = false;
            this._EmployeeStamp.DisplayAttributeTag = null;
            this._EmployeeStamp.FormManager = null;
            this._EmployeeStamp.Name = "_EmployeeStamp";
            this._EmployeeStamp.ObjectDescriptorsGetter = null;
            this._EmployeeStamp.ReadOnly = false;
            this._EmployeeStamp.RecursiveDictionaryQuery = false;
            this._EmployeeStamp.SelectButtonOnly = false;
            this._EmployeeStamp.SelectIfContentMatched = false;
            // 
            // _EmployeeStampLabel
            // 
            resources.ApplyResources(this._EmployeeStampLabel, "_EmployeeStampLabel");
            this._EmployeeStampLabel.Name = "_EmployeeStampLabel";
            // 
            // _GroupBoxUseOtherDepartment
            // 
            resources.ApplyResources(this._GroupBoxUseOtherDepartment, "_GroupBoxUseOtherDepartment");
            this._GroupBoxUseOtherDepartment.Controls.Add(this._OtherDepartment);
            this._GroupBoxUseOtherDepartment.Controls.Add(this.label1);
            this._GroupBoxUseOtherDepartment.Name = "_GroupBoxUseOtherDepartment";
            this._GroupBoxUseOtherDepartment.TabStop = false;
            // 
            // _OtherDepartment
            // 
            resources.ApplyResources(this._OtherDepartment, "_OtherDepartment");
            this._OtherDepartment.Autocomplete = false;
            this._OtherDepartment.DisableAutoselect = false;
            this._OtherDepartment.DisplayAttributeTag = null;
            this._OtherDepartment.FormManager = null;
            this._OtherDepartment.Name = "_OtherDepartment";
            this._OtherDepartment.ObjectDescriptorsGetter = null;
            this._OtherDepartment.ReadOnly = false;
            this._OtherDepartment.RecursiveDictionaryQuery = false;
            this._OtherDepartment.SelectButtonOnly = false;
            this._OtherDepartment.SelectIfContentMatched = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _LabelToken
            // 
            resources.ApplyResources(this._LabelToken, "_LabelToken");
            this._LabelToken.Name = "_LabelToken";
            // 
            // _TokenTextBox
            // 
            resources.ApplyResources(this._TokenTextBox, "_TokenTextBox");
            this._TokenTextBox.Name = "_TokenTextBox";
            // 
            // _URLTextBox
            // 
            resources.ApplyResources(this._URLTextBox, "_URLTextBox");
            this._URLTextBox.Name = "_URLTextBox";
            // 
            // _LabelURL
            // 
            resources.ApplyResources(this._LabelURL, "_LabelURL");
            this._LabelURL.Name = "_LabelURL";
            // 
            // _CheckBoxEnable
            // 
            resources.ApplyResources(this._CheckBoxEnable, "_CheckBoxEnable");
            this._CheckBoxEnable.Name = "_CheckBoxEnable";
            this._CheckBoxEnable.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxMain);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this.pictureBox1);
            this.Name = "SettingsForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._GroupBoxMain.ResumeLayout(false);
            this._GroupBoxMain.PerformLayout();
            this._StampGroupBox.ResumeLayout(false);
            this._GroupBoxUseOtherDepartment.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Windows Forms Controls

        /// <summary>
        /// Control fields are created in InitializeComponent; the department and stamp pickers are
        /// configured further in ActivateRoutine, where their attributes come from the object's
        /// category.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.GroupBox _GroupBoxMain;
        private System.Windows.Forms.CheckBox _CheckBoxEnable;
        private System.Windows.Forms.Label _LabelURL;
        private System.Windows.Forms.TextBox _URLTextBox;
        private System.Windows.Forms.Label _LabelToken;
        private System.Windows.Forms.TextBox _TokenTextBox;
        private System.Windows.Forms.GroupBox _GroupBoxUseOtherDepartment;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Bound at activation to the attribute naming the department whose settings are reused.
        /// </summary>
        private ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _OtherDepartment;
        private System.Windows.Forms.GroupBox _StampGroupBox;
        /// <summary>
        /// Bound at activation to the attribute holding the signature stamp.
        /// </summary>
        private ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _EmployeeStamp;
        private System.Windows.Forms.Label _EmployeeStampLabel;

        #endregion
    }
}
