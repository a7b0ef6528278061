namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizensAppealsByCodifier
{
    partial class CitizensAppealsByCodifier
    {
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
        	this.components = new System.ComponentModel.Container();
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CitizensAppealsByCodifier));
        	this.splitContainer1 = new System.Windows.Forms.SplitContainer();
        	this._PeriodGroupBox = new System.Windows.Forms.GroupBox();
        	this._NameTextBox = new System.Windows.Forms.TextBox();
        	this._NameLabel = new System.Windows.Forms.Label();
        	this._DateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
        	this._DateTimePickerStart = new System.Windows.Forms.DateTimePicker();
        	this._LabelEndPeriod = new System.Windows.Forms.Label();
        	this._LabelStartPeriod = new System.Windows.Forms.Label();
        	this._WebBrowser = new System.Windows.Forms.WebBrowser();
        	this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
        	((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
        	this.splitContainer1.Panel1.SuspendLayout();
        	this.splitContainer1.Panel2.SuspendLayout();
        	this.splitContainer1.SuspendLayout();
        	this._PeriodGroupBox.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
        	this.SuspendLayout();
        	// 
        	// splitContainer1
        	// 
        	resources.ApplyResources(this.splitContainer1, "splitContainer1");
        	this._ErrorProvider.SetError(this.splitContainer1, resources.GetString("splitContainer1.Error"));
        	this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
        	this._ErrorProvider.SetIconAlignment(this.splitContainer1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitContainer1.IconAlignment"))));
        	this._ErrorProvider.SetIconPadding(this.splitContainer1, ((int)(resources.GetObject("splitContainer1.IconPadding"))));
        	this.splitContainer1.Name = "splitContainer1";
        	// 
        	// splitContainer1.Panel1
        	// 
        	resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
        	this.splitContainer1.Panel1.Controls.Add(this._PeriodGroupBox);
        	this._ErrorProvider.SetError(this.splitContainer1.Panel1, resources.GetString("splitContainer1.Panel1.Error"));
        	this._ErrorProvider.SetIconAlignment(this.splitContainer1.Panel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitContainer1.Panel1.IconAlignment"))));
        	this._ErrorProvider.SetIconPadding(this.splitContainer1.Panel1, ((int)(resources.GetObject("splitContainer1.Panel1.IconPadding"))));
        	// 
        	// splitContainer1.Panel2
        	// 
        	resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
        	this.splitContainer1.Panel2.Controls.Add(this._WebBrowser);
        	this._ErrorProvider.SetError(this.splitContainer1.Panel2, resources.GetString("splitContainer1.Panel2.Error"));
        	this._ErrorProvider.SetIconAlignment(this.splitContainer1.Panel2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("splitContainer1.Panel2.IconAlignment"))));
        	this._ErrorProvider.SetIconPadding(this.splitContainer1.Panel2, ((int)(resources.GetObject("splitContainer1.Panel2.IconPadding"))));
        	// 
        	// _PeriodGroupBox
        	// 
        	resources.ApplyResources(this._PeriodGroupBox, "_PeriodGroupBox");
        	this._PeriodGroupBox.Controls.Add(this._NameTextBox);
        	this._PeriodGroupBox.Controls.Add(this._NameLabel);
        	this._PeriodGroupBox.Controls.Add(this._DateTimePickerEnd);
        	this._PeriodGroupBox.Controls.Add(this._DateTimePickerStart);
        	this._PeriodGroupBox.Controls.Add(this._LabelEndPeriod);
        	this._PeriodGroupBox.Controls.Add(this._LabelStartPeriod);
        	this._ErrorProvider.SetError(this._PeriodGroupBox, resources.GetString("_PeriodGroupBox.Error"));
        	this._ErrorProvider.SetIconAlignment(this._PeriodGroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PeriodGroupBox.IconAlignment"))));
        	this._ErrorProvider.SetIconPadding(this._PeriodGroupBox, ((int)(resources.GetObject("_PeriodGroupBox.IconPadding"))));
        	this._PeriodGroupBox.Name = "_PeriodGroupBox";
        	this._PeriodGroupBox.TabStop = false;
        	// 
        	// _NameTextBox
        	// 
        	resources.ApplyResources(this._NameTextBox, "_NameTextBox");
        	this._ErrorProvider.SetError(this._NameTextBox, resources.GetString("_NameTextBox.Error"));
        	this._ErrorProvider.SetIconAlignment(this._NameTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_NameTextBox.IconAlignment"))));
        	this._ErrorProvider.SetIconPadding(this._NameTextBox, ((int)(resources.GetObject("_NameTextBox.IconPadding"))));
        	this._NameTextBox.Name = "_NameTextBox";
        	// 
        	// _NameLabel
        	// 
        	resources.ApplyResources(this._NameLabel, "_NameLabel");
        	this._ErrorProvider.SetError(this._NameLabel, resources.GetString("_NameLabel.Error"));
        	this._ErrorProvider.SetIconAlignment(this._NameLabel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_NameLabel.IconAlignment"))));
        	this._ErrorProvider.SetIconPadding(this._NameLabel, ((int)(resources.GetObject("_NameLabel.IconPadding"))));
        	this._NameLabel.Name = "_NameLabel";
        	// 
        	// _DateTimePickerEnd
        	// 
        	resources.ApplyResources(this._DateTimePickerEnd, "_DateTimePickerEnd");
        	this._ErrorProvider.SetError(this._DateTimePickerEnd, resources.GetString("_DateTimePickerEnd.Error"));
        	this._ErrorProvider.SetIconAlignment(this._DateTimePickerEnd, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DateTimePickerEnd.IconAlignment"))));
        	this._ErrorProvider.SetIconPadding(this._DateTimePickerEnd, ((int)(resources.GetObject("_DateTimePickerEnd.IconPadding"))));
        	this._DateTimePickerEnd.Name = "_DateTimePickerEnd";
        	// 
        	// _DateTimePickerStart
        	// 
        	resources.ApplyResources(this._DateTimePickerStart, "_DateTimePickerStart");
        	this._ErrorProvider.SetError(this._DateTimePickerStart, resources.GetString("_DateTimePickerStart.Error"));
        	this._ErrorProvider.SetIconAlignment(this._DateTimePickerStart, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_DateTimePickerStart.IconAlignment"))));
        	this._ErrorProvider.SetIconPadding(this._DateTimePickerStart, ((int)(resources.GetObject("_DateTimePickerStart.IconPadding"))));
        	this._DateTimePickerStart.Name = "_DateTimePickerStart";
        	// 
        	// _LabelEndPeriod
        	// 
        	resources.ApplyResources(this._LabelEndPeriod, "_LabelEndPeriod");
        	this._ErrorProvider.SetError(this._LabelEndPeriod, resources.GetString("_LabelEndPeriod.Error"));
        	this._ErrorProvider.SetIconAlignment(this._LabelEndPeriod, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelEndPeriod.IconAlignment"))));
        	this._ErrorProvider.SetIconPadding(this._LabelEndPeriod, ((int)(resources.GetObject("_LabelEndPeriod.IconPadding"))));
        	this._LabelEndPeriod.Name = "_LabelEndPeriod";
        	// 
        	// _LabelStartPeriod
        	// 
        	resources.ApplyResources(this._LabelStartPeriod, "_LabelStartPeriod");
        	this._ErrorProvider.SetError(this._LabelStartPeriod, resources.GetString("_LabelStartPeriod.Error"));
        	this._ErrorProvider.SetIconAlignment(this._LabelStartPeriod, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelStartPeriod.IconAlignment"))));
        	this._ErrorProvider.SetIconPadding(this._LabelStartPeriod, ((int)(resources.GetObject("_LabelStartPeriod.IconPadding"))));
        	this._LabelStartPeriod.Name = "_LabelStartPeriod";
        	// 
        	// _WebBrowser
        	// 
        	resources.ApplyResources(this._WebBrowser, "_WebBrowser");
        	this._ErrorProvider.SetError(this._WebBrowser, resources.GetString("_WebBrowser.Error"));
        	this._ErrorProvider.SetIconAlignment(this._WebBrowser, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_WebBrowser.IconAlignment"))));
        	this._ErrorProvider.SetIconPadding(this._WebBrowser, ((int)(resources.GetObject("_WebBrowser.IconPadding"))));
        	this._WebBrowser.Name = "_WebBrowser";
        	// 
        	// _ErrorProvider
        	// 
        	this._ErrorProvider.ContainerControl = this;
        	resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
        	// 
        	// CitizensAppealsByCodifier
        	// 
        	resources.ApplyResources(this, "$this");
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.Controls.Add(this.splitContainer1);
        	this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
        	this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
        	this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
        	this.Name = "CitizensAppealsByCodifier";
        	this.splitContainer1.Panel1.ResumeLayout(false);
        	this.splitContainer1.Panel2.ResumeLayout(false);
        	((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
        	this.splitContainer1.ResumeLayout(false);
        	this._PeriodGroupBox.ResumeLayout(false);
        	this._PeriodGroupBox.PerformLayout();
        	((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
        	this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox _PeriodGroupBox;
        private System.Windows.Forms.Label _LabelStartPeriod;
        private System.Windows.Forms.Label _LabelEndPeriod;
        private System.Windows.Forms.DateTimePicker _DateTimePickerStart;
        private System.Windows.Forms.DateTimePicker _DateTimePickerEnd;
        private System.Windows.Forms.WebBrowser _WebBrowser;
        private System.Windows.Forms.Label _NameLabel;
        private System.Windows.Forms.TextBox _NameTextBox;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
    }
}
