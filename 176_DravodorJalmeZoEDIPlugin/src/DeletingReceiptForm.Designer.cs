namespace Dravodor.JalmeZo.EDI.Plugin
{
    partial class DeletingReceiptForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeletingReceiptForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._NameLabel = new System.Windows.Forms.Label();
            this._ReceiptNameTextBox = new System.Windows.Forms.TextBox();
            this._CancelButton = new System.Windows.Forms.Button();
            this._DeleteButton = new System.Windows.Forms.Button();
            this._FileNameTextBox = new System.Windows.Forms.TextBox();
            this._LabelFileUniqName = new System.Windows.Forms.Label();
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
            // _NameLabel
            // 
            resources.ApplyResources(this._NameLabel, "_NameLabel");
            this._NameLabel.Name = "_NameLabel";
            // 
            // _ReceiptNameTextBox
            // 
            resources.ApplyResources(this._ReceiptNameTextBox, "_ReceiptNameTextBox");
            this._ReceiptNameTextBox.Name = "_ReceiptNameTextBox";
            this._ReceiptNameTextBox.TextChanged += new System.EventHandler(this._ReceiptNameTextBox_TextChanged);
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _DeleteButton
            // 
            resources.ApplyResources(this._DeleteButton, "_DeleteButton");
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new System.EventHandler(this._DeleteButton_Click);
            // 
            // _FileNameTextBox
            // 
            resources.ApplyResources(this._FileNameTextBox, "_FileNameTextBox");
            this._FileNameTextBox.Name = "_FileNameTextBox";
            this._FileNameTextBox.TextChanged += new System.EventHandler(this._FileNameTextBox_TextChanged);
            // 
            // _LabelFileUniqName
            // 
            resources.ApplyResources(this._LabelFileUniqName, "_LabelFileUniqName");
            this._LabelFileUniqName.Name = "_LabelFileUniqName";
            // 
            // DeletingReceiptForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._LabelFileUniqName);
            this.Controls.Add(this._FileNameTextBox);
            this.Controls.Add(this._DeleteButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._ReceiptNameTextBox);
            this.Controls.Add(this._NameLabel);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeletingReceiptForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.Label _NameLabel;
        private System.Windows.Forms.TextBox _ReceiptNameTextBox;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _DeleteButton;
        private System.Windows.Forms.TextBox _FileNameTextBox;
        private System.Windows.Forms.Label _LabelFileUniqName;
    }
}
