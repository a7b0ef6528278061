namespace Dravodor.JalmeZo.Calendar.Plugin
{
    partial class DateEventForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateEventForm));
            this._CancelButton = new System.Windows.Forms.Button();
            this._OKButton = new System.Windows.Forms.Button();
            this._EventLabel = new System.Windows.Forms.Label();
            this._SummaryTextBox = new System.Windows.Forms.TextBox();
            this._NotWorkCheckBox = new System.Windows.Forms.CheckBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _EventLabel
            // 
            resources.ApplyResources(this._EventLabel, "_EventLabel");
            this._EventLabel.Name = "_EventLabel";
            // 
            // _SummaryTextBox
            // 
            resources.ApplyResources(this._SummaryTextBox, "_SummaryTextBox");
            this._SummaryTextBox.Name = "_SummaryTextBox";
            this._SummaryTextBox.TextChanged += new System.EventHandler(this._SummaryTextBox_TextChanged);
            // 
            // _NotWorkCheckBox
            // 
            resources.ApplyResources(this._NotWorkCheckBox, "_NotWorkCheckBox");
            this._NotWorkCheckBox.Name = "_NotWorkCheckBox";
            this._NotWorkCheckBox.UseVisualStyleBackColor = true;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // DateEventForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._NotWorkCheckBox);
            this.Controls.Add(this._SummaryTextBox);
            this.Controls.Add(this._EventLabel);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DateEventForm";
            this.Load += new System.EventHandler(this.DateEventForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _OKButton;
        private System.Windows.Forms.Label _EventLabel;
        private System.Windows.Forms.TextBox _SummaryTextBox;
        private System.Windows.Forms.CheckBox _NotWorkCheckBox;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
    }
}
