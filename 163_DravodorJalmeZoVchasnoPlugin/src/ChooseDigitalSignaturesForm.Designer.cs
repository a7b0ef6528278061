namespace Dravodor.JalmeZo.Vchasno.Plugin {
    partial class ChooseDigitalSignaturesForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseDigitalSignaturesForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._EmployeeSignLabel = new System.Windows.Forms.Label();
            this._StampSignLabel = new System.Windows.Forms.Label();
            this._EmployeeSignComboBox = new System.Windows.Forms.ComboBox();
            this._StampSignComboBox = new System.Windows.Forms.ComboBox();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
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
            // _EmployeeSignLabel
            // 
            resources.ApplyResources(this._EmployeeSignLabel, "_EmployeeSignLabel");
            this._EmployeeSignLabel.Name = "_EmployeeSignLabel";
            // 
            // _StampSignLabel
            // 
            resources.ApplyResources(this._StampSignLabel, "_StampSignLabel");
            this._StampSignLabel.Name = "_StampSignLabel";
            // 
            // _EmployeeSignComboBox
            // 
            this._EmployeeSignComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._EmployeeSignComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._EmployeeSignComboBox, "_EmployeeSignComboBox");
            this._EmployeeSignComboBox.Name = "_EmployeeSignComboBox";
            this._EmployeeSignComboBox.SelectedIndexChanged += new System.EventHandler(this._EmployeeSignComboBox_SelectedIndexChanged);
            // 
            // _StampSignComboBox
            // 
            this._StampSignComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._StampSignComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._StampSignComboBox, "_StampSignComboBox");
            this._StampSignComboBox.Name = "_StampSignComboBox";
            this._StampSignComboBox.SelectedIndexChanged += new System.EventHandler(this._StampSignComboBox_SelectedIndexChanged);
            // 
            // _CancelButton
            // 
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _OKButton
            // 
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // ChooseDigitalSignaturesForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._StampSignComboBox);
            this.Controls.Add(this._EmployeeSignComboBox);
            this.Controls.Add(this._StampSignLabel);
            this.Controls.Add(this._EmployeeSignLabel);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseDigitalSignaturesForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.Label _EmployeeSignLabel;
        private System.Windows.Forms.Label _StampSignLabel;
        private System.Windows.Forms.ComboBox _EmployeeSignComboBox;
        private System.Windows.Forms.ComboBox _StampSignComboBox;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OKButton;
    }
}
