namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    partial class SelectSendedParametersForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSendedParametersForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._FileComboBox = new System.Windows.Forms.ComboBox();
            this._SignsGridView = new System.Windows.Forms.DataGridView();
            this.ColumnSignature = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._AddButton = new System.Windows.Forms.Button();
            this._DeleteButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._FirstCheckBox = new System.Windows.Forms.CheckBox();
            this._SignatureOfOnePartyСheckBox = new System.Windows.Forms.CheckBox();
            this._CategoryLabel = new System.Windows.Forms.Label();
            this._CategoryComboBox = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._SignsGridView)).BeginInit();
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _FileComboBox
            // 
            resources.ApplyResources(this._FileComboBox, "_FileComboBox");
            this._FileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._FileComboBox.FormattingEnabled = true;
            this._FileComboBox.Name = "_FileComboBox";
            this._FileComboBox.SelectedIndexChanged += new System.EventHandler(this._FileComboBox_SelectedIndexChanged);
            // 
            // _SignsGridView
            // 
            this._SignsGridView.AllowUserToAddRows = false;
            this._SignsGridView.AllowUserToDeleteRows = false;
            this._SignsGridView.AllowUserToResizeColumns = false;
            this._SignsGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this._SignsGridView, "_SignsGridView");
            this._SignsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._SignsGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnSignature,
            this.ColumnStamp});
            this._SignsGridView.MultiSelect = false;
            this._SignsGridView.Name = "_SignsGridView";
            this._SignsGridView.RowHeadersVisible = false;
            this._SignsGridView.RowTemplate.Height = 24;
            this._SignsGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SignsGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._SignsGridView_CellDoubleClick);
            this._SignsGridView.SelectionChanged += new System.EventHandler(this._SignsGridView_SelectionChanged);
            // 
            // ColumnSignature
            // 
            this.ColumnSignature.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnSignature, "ColumnSignature");
            this.ColumnSignature.Name = "ColumnSignature";
            this.ColumnSignature.ReadOnly = true;
            // 
            // ColumnStamp
            // 
            resources.ApplyResources(this.ColumnStamp, "ColumnStamp");
            this.ColumnStamp.Name = "ColumnStamp";
            this.ColumnStamp.ReadOnly = true;
            // 
            // _AddButton
            // 
            resources.ApplyResources(this._AddButton, "_AddButton");
            this._AddButton.Name = "_AddButton";
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new System.EventHandler(this._AddButton_Click);
            // 
            // _DeleteButton
            // 
            resources.ApplyResources(this._DeleteButton, "_DeleteButton");
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // _FirstCheckBox
            // 
            resources.ApplyResources(this._FirstCheckBox, "_FirstCheckBox");
            this._FirstCheckBox.Name = "_FirstCheckBox";
            this._FirstCheckBox.UseVisualStyleBackColor = true;
            this._FirstCheckBox.CheckedChanged += new System.EventHandler(this._FirstCheckBox_CheckedChanged);
            // 
            // _SignatureOfOnePartyСheckBox
            // 
            resources.ApplyResources(this._SignatureOfOnePartyСheckBox, "_SignatureOfOnePartyСheckBox");
            this._SignatureOfOnePartyСheckBox.Name = "_SignatureOfOnePartyСheckBox";
            this._SignatureOfOnePartyСheckBox.UseVisualStyleBackColor = true;
            // 
            // _CategoryLabel
            // 
            resources.ApplyResources(this._CategoryLabel, "_CategoryLabel");
            this._CategoryLabel.Name = "_CategoryLabel";
            // 
            // _CategoryComboBox
            // 
            resources.ApplyResources(this._CategoryComboBox, "_CategoryComboBox");
            this._CategoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._CategoryComboBox.FormattingEnabled = true;
            this._CategoryComboBox.Name = "_CategoryComboBox";
            // 
            // SelectSendedParametersForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._CategoryComboBox);
            this.Controls.Add(this._CategoryLabel);
            this.Controls.Add(this._SignatureOfOnePartyСheckBox);
            this.Controls.Add(this._FirstCheckBox);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._DeleteButton);
            this.Controls.Add(this._AddButton);
            this.Controls.Add(this._SignsGridView);
            this.Controls.Add(this._FileComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this.pictureBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectSendedParametersForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._SignsGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _FileComboBox;
        private System.Windows.Forms.DataGridView _SignsGridView;
        private System.Windows.Forms.Button _AddButton;
        private System.Windows.Forms.Button _DeleteButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.CheckBox _FirstCheckBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSignature;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStamp;
        private System.Windows.Forms.CheckBox _SignatureOfOnePartyСheckBox;
        private System.Windows.Forms.Label _CategoryLabel;
        private System.Windows.Forms.ComboBox _CategoryComboBox;
    }
}
