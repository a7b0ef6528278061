namespace Dravodor.JalmeZo.EDI.Plugin
{
    partial class SearchEDIRecordsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchEDIRecordsForm));
            this._InfoLabel = new System.Windows.Forms.Label();
            this._DateRangeLabel = new System.Windows.Forms.Label();
            this._FromDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this._FromLabel = new System.Windows.Forms.Label();
            this._ToLabel = new System.Windows.Forms.Label();
            this._ToDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this._CancelButton = new System.Windows.Forms.Button();
            this._SearchAndAddInQueueButton = new System.Windows.Forms.Button();
            this._OpenLogButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // _DateRangeLabel
            // 
            resources.ApplyResources(this._DateRangeLabel, "_DateRangeLabel");
            this._DateRangeLabel.Name = "_DateRangeLabel";
            // 
            // _FromDateTimePicker
            // 
            this._FromDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this._FromDateTimePicker, "_FromDateTimePicker");
            this._FromDateTimePicker.Name = "_FromDateTimePicker";
            // 
            // _FromLabel
            // 
            resources.ApplyResources(this._FromLabel, "_FromLabel");
            this._FromLabel.Name = "_FromLabel";
            // 
            // _ToLabel
            // 
            resources.ApplyResources(this._ToLabel, "_ToLabel");
            this._ToLabel.Name = "_ToLabel";
            // 
            // _ToDateTimePicker
            // 
            this._ToDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this._ToDateTimePicker, "_ToDateTimePicker");
            this._ToDateTimePicker.Name = "_ToDateTimePicker";
            // 
            // _CancelButton
            // 
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _SearchAndAddInQueueButton
            // 
            resources.ApplyResources(this._SearchAndAddInQueueButton, "_SearchAndAddInQueueButton");
            this._SearchAndAddInQueueButton.Name = "_SearchAndAddInQueueButton";
            this._SearchAndAddInQueueButton.UseVisualStyleBackColor = true;
            this._SearchAndAddInQueueButton.Click += new System.EventHandler(this._SearchAndAddInQueueButton_Click);
            // 
            // _OpenLogButton
            // 
            resources.ApplyResources(this._OpenLogButton, "_OpenLogButton");
            this._OpenLogButton.Name = "_OpenLogButton";
            this._OpenLogButton.UseVisualStyleBackColor = true;
            this._OpenLogButton.Click += new System.EventHandler(this._OpenLogButton_Click);
            // 
            // SearchEDIRecordsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._OpenLogButton);
            this.Controls.Add(this._SearchAndAddInQueueButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._ToDateTimePicker);
            this.Controls.Add(this._ToLabel);
            this.Controls.Add(this._FromLabel);
            this.Controls.Add(this._FromDateTimePicker);
            this.Controls.Add(this._DateRangeLabel);
            this.Controls.Add(this._InfoLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchEDIRecordsForm";
            this.Load += new System.EventHandler(this.SearchEDIRecordsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _InfoLabel;
        private System.Windows.Forms.Label _DateRangeLabel;
        private System.Windows.Forms.DateTimePicker _FromDateTimePicker;
        private System.Windows.Forms.Label _FromLabel;
        private System.Windows.Forms.Label _ToLabel;
        private System.Windows.Forms.DateTimePicker _ToDateTimePicker;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _SearchAndAddInQueueButton;
        private System.Windows.Forms.Button _OpenLogButton;
    }
}
