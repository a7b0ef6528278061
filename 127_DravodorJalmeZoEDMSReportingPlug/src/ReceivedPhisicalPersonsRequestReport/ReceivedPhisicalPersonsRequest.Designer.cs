using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport;

using Msg = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport
{
    public partial class ReceivedPhisicalPersonsRequest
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReceivedPhisicalPersonsRequest));
            this._SplitContainer = new System.Windows.Forms.SplitContainer();
            this._CompareYearsGroupBox = new System.Windows.Forms.GroupBox();
            this._ButtonStop = new System.Windows.Forms.Button();
            this._LabelBuildProgress = new System.Windows.Forms.Label();
            this._InfoLabel = new System.Windows.Forms.Label();
            this._SecondDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this._FirstDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this._WebBrowser = new System.Windows.Forms.WebBrowser();
            this._BackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this._LabelSearchMode = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).BeginInit();
            this._SplitContainer.Panel1.SuspendLayout();
            this._SplitContainer.Panel2.SuspendLayout();
            this._SplitContainer.SuspendLayout();
            this._CompareYearsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SplitContainer
            // 
            resources.ApplyResources(this._SplitContainer, "_SplitContainer");
            this._SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this._SplitContainer.Name = "_SplitContainer";
            // 
            // _SplitContainer.Panel1
            // 
            this._SplitContainer.Panel1.Controls.Add(this._CompareYearsGroupBox);
            // 
            // _SplitContainer.Panel2
            // 
            this._SplitContainer.Panel2.Controls.Add(this._WebBrowser);
            // 
            // _CompareYearsGroupBox
            // 
            this._CompareYearsGroupBox.Controls.Add(this._LabelSearchMode);
            this._CompareYearsGroupBox.Controls.Add(this._ButtonStop);
            this._CompareYearsGroupBox.Controls.Add(this._LabelBuildProgress);
            this._CompareYearsGroupBox.Controls.Add(this._InfoLabel);
            this._CompareYearsGroupBox.Controls.Add(this._SecondDateTimePicker);
            this._CompareYearsGroupBox.Controls.Add(this._FirstDateTimePicker);
            resources.ApplyResources(this._CompareYearsGroupBox, "_CompareYearsGroupBox");
            this._CompareYearsGroupBox.Name = "_CompareYearsGroupBox";
            this._CompareYearsGroupBox.TabStop = false;
            // 
            // _ButtonStop
            // 
            resources.ApplyResources(this._ButtonStop, "_ButtonStop");
            this._ButtonStop.Name = "_ButtonStop";
            this._ButtonStop.UseVisualStyleBackColor = true;
            // 
            // _LabelBuildProgress
            // 
            resources.ApplyResources(this._LabelBuildProgress, "_LabelBuildProgress");
            this._LabelBuildProgress.Name = "_LabelBuildProgress";
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // _SecondDateTimePicker
            // 
            resources.ApplyResources(this._SecondDateTimePicker, "_SecondDateTimePicker");
            this._SecondDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._SecondDateTimePicker.Name = "_SecondDateTimePicker";
            this._SecondDateTimePicker.ShowUpDown = true;
            // 
            // _FirstDateTimePicker
            // 
            resources.ApplyResources(this._FirstDateTimePicker, "_FirstDateTimePicker");
            this._FirstDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._FirstDateTimePicker.Name = "_FirstDateTimePicker";
            this._FirstDateTimePicker.ShowUpDown = true;
            // 
            // _WebBrowser
            // 
            resources.ApplyResources(this._WebBrowser, "_WebBrowser");
            this._WebBrowser.Name = "_WebBrowser";
            // 
            // _BackgroundWorker
            // 
            this._BackgroundWorker.WorkerReportsProgress = true;
            this._BackgroundWorker.WorkerSupportsCancellation = true;
            // 
            // _LabelSearchMode
            // 
            resources.ApplyResources(this._LabelSearchMode, "_LabelSearchMode");
            this._LabelSearchMode.AutoEllipsis = true;
            this._LabelSearchMode.Name = "_LabelSearchMode";
            // 
            // ReceivedPhisicalPersonsRequest
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SplitContainer);
            this.Name = "ReceivedPhisicalPersonsRequest";
            this._SplitContainer.Panel1.ResumeLayout(false);
            this._SplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).EndInit();
            this._SplitContainer.ResumeLayout(false);
            this._CompareYearsGroupBox.ResumeLayout(false);
            this._CompareYearsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox _CompareYearsGroupBox;
        private System.Windows.Forms.Label _InfoLabel;
        private System.Windows.Forms.DateTimePicker _SecondDateTimePicker;
        private System.Windows.Forms.DateTimePicker _FirstDateTimePicker;
        private System.Windows.Forms.SplitContainer _SplitContainer;
        private System.Windows.Forms.WebBrowser _WebBrowser;
        private System.Windows.Forms.Button _ButtonStop;
        private System.Windows.Forms.Label _LabelBuildProgress;
        private System.ComponentModel.BackgroundWorker _BackgroundWorker;
        private System.Windows.Forms.Label _LabelSearchMode;
    }
}
