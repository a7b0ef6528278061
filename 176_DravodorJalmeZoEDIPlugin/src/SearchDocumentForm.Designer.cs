namespace Dravodor.JalmeZo.EDI.Plugin
{
    partial class SearchDocumentForm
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchDocumentForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._LabelMain = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._DocumentTextBox = new System.Windows.Forms.TextBox();
            this._OpenButton = new System.Windows.Forms.Button();
            this._DocumentLabel = new System.Windows.Forms.Label();
            this._NameTextBox = new System.Windows.Forms.TextBox();
            this._SearchButton = new System.Windows.Forms.Button();
            this._NameLabel = new System.Windows.Forms.Label();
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
            // _DocumentTextBox
            // 
            resources.ApplyResources(this._DocumentTextBox, "_DocumentTextBox");
            this._DocumentTextBox.Name = "_DocumentTextBox";
            this._DocumentTextBox.ReadOnly = true;
            // 
            // _OpenButton
            // 
            resources.ApplyResources(this._OpenButton, "_OpenButton");
            this._OpenButton.Name = "_OpenButton";
            this._OpenButton.UseVisualStyleBackColor = true;
            // 
            // _DocumentLabel
            // 
            resources.ApplyResources(this._DocumentLabel, "_DocumentLabel");
            this._DocumentLabel.Name = "_DocumentLabel";
            // 
            // _NameTextBox
            // 
            resources.ApplyResources(this._NameTextBox, "_NameTextBox");
            this._NameTextBox.Name = "_NameTextBox";
            // 
            // _SearchButton
            // 
            resources.ApplyResources(this._SearchButton, "_SearchButton");
            this._SearchButton.Name = "_SearchButton";
            this._SearchButton.UseVisualStyleBackColor = true;
            // 
            // _NameLabel
            // 
            resources.ApplyResources(this._NameLabel, "_NameLabel");
            this._NameLabel.Name = "_NameLabel";
            // 
            // SearchDocumentForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DocumentTextBox);
            this.Controls.Add(this._OpenButton);
            this.Controls.Add(this._DocumentLabel);
            this.Controls.Add(this._NameTextBox);
            this.Controls.Add(this._SearchButton);
            this.Controls.Add(this._NameLabel);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelMain);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchDocumentForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label _LabelMain;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.TextBox _DocumentTextBox;
        private System.Windows.Forms.Button _OpenButton;
        private System.Windows.Forms.Label _DocumentLabel;
        private System.Windows.Forms.TextBox _NameTextBox;
        private System.Windows.Forms.Button _SearchButton;
        private System.Windows.Forms.Label _NameLabel;
    }
}
