using System;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm
{
	partial class CBaseReportForm
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose( bool disposing )
		{
			if( disposing && this.components != null )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( CBaseReportForm ) );
			this._ReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
			this.ControlInformationBindingSource = new System.Windows.Forms.BindingSource( this.components );
			this.ControlReportBindingSource = new System.Windows.Forms.BindingSource( this.components );
			this._LabelEndOfPeriod = new System.Windows.Forms.Label();
			this._NumericUpDownDeadlineReminders = new System.Windows.Forms.NumericUpDown();
			this._LabelBeginOfPeriod = new System.Windows.Forms.Label();
			this._GroupBoxReportingPeriod = new System.Windows.Forms.GroupBox();
			this._DateTimePickerEndOfPeriod = new System.Windows.Forms.DateTimePicker();
			this._DateTimePickerBeginOfPeriod = new System.Windows.Forms.DateTimePicker();
			this._LabelTratmentType = new System.Windows.Forms.Label();
			this._ComboBoxTratmentType = new System.Windows.Forms.ComboBox();
			this._LabelDeadlineReminders = new System.Windows.Forms.Label();
			this.ControlBindingSource = new System.Windows.Forms.BindingSource( this.components );
			this._GroupBoxSearchCriteria = new System.Windows.Forms.GroupBox();
			this._TableLayoutPanelTop = new System.Windows.Forms.TableLayoutPanel();
			this._ProgressBar = new Dravodor.JalmeZo.EDMS.Reporting.Plugin.Components.Progress();
			( (System.ComponentModel.ISupportInitialize)( this.ControlInformationBindingSource ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.ControlReportBindingSource ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this._NumericUpDownDeadlineReminders ) ).BeginInit();
			this._GroupBoxReportingPeriod.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.ControlBindingSource ) ).BeginInit();
			this._GroupBoxSearchCriteria.SuspendLayout();
			this._TableLayoutPanelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// _ReportViewer
			// 
			resources.ApplyResources( this._ReportViewer, "_ReportViewer" );
			this._ReportViewer.DocumentMapWidth = 95;
			this._ReportViewer.Name = "_ReportViewer";
			// 
			// _LabelEndOfPeriod
			// 
			resources.ApplyResources( this._LabelEndOfPeriod, "_LabelEndOfPeriod" );
			this._LabelEndOfPeriod.Name = "_LabelEndOfPeriod";
			// 
			// _NumericUpDownDeadlineReminders
			// 
			resources.ApplyResources( this._NumericUpDownDeadlineReminders, "_NumericUpDownDeadlineReminders" );
			this._NumericUpDownDeadlineReminders.Minimum = new decimal( new int[] { 1, 0, 0, 0 } );
			this._NumericUpDownDeadlineReminders.Name = "_NumericUpDownDeadlineReminders";
			this._NumericUpDownDeadlineReminders.Value = new decimal( new int[] { 1, 0, 0, 0 } );
			// 
			// _LabelBeginOfPeriod
			// 
			resources.ApplyResources( this._LabelBeginOfPeriod, "_LabelBeginOfPeriod" );
			this._LabelBeginOfPeriod.Name = "_LabelBeginOfPeriod";
			// 
			// _GroupBoxReportingPeriod
			// 
			resources.ApplyResources( this._GroupBoxReportingPeriod, "_GroupBoxReportingPeriod" );
			this._GroupBoxReportingPeriod.Controls.Add( this._LabelEndOfPeriod );
			this._GroupBoxReportingPeriod.Controls.Add( this._LabelBeginOfPeriod );
			this._GroupBoxReportingPeriod.Controls.Add( this._DateTimePickerEndOfPeriod );
			this._GroupBoxReportingPeriod.Controls.Add( this._DateTimePickerBeginOfPeriod );
			this._GroupBoxReportingPeriod.Name = "_GroupBoxReportingPeriod";
			this._GroupBoxReportingPeriod.TabStop = false;
			// 
			// _DateTimePickerEndOfPeriod
			// 
			resources.ApplyResources( this._DateTimePickerEndOfPeriod, "_DateTimePickerEndOfPeriod" );
			this._DateTimePickerEndOfPeriod.Name = "_DateTimePickerEndOfPeriod";
			// 
			// _DateTimePickerBeginOfPeriod
			// 
			resources.ApplyResources( this._DateTimePickerBeginOfPeriod, "_DateTimePickerBeginOfPeriod" );
			this._DateTimePickerBeginOfPeriod.Name = "_DateTimePickerBeginOfPeriod";
			// 
			// _LabelTratmentType
			// 
			resources.ApplyResources( this._LabelTratmentType, "_LabelTratmentType" );
			this._LabelTratmentType.Name = "_LabelTratmentType";
			// 
			// _ComboBoxTratmentType
			// 
			resources.ApplyResources( this._ComboBoxTratmentType, "_ComboBoxTratmentType" );
			this._ComboBoxTratmentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._ComboBoxTratmentType.FormattingEnabled = true;
			this._ComboBoxTratmentType.Name = "_ComboBoxTratmentType";
			// 
			// _LabelDeadlineReminders
			// 
			resources.ApplyResources( this._LabelDeadlineReminders, "_LabelDeadlineReminders" );
			this._LabelDeadlineReminders.Name = "_LabelDeadlineReminders";
			// 
			// _GroupBoxSearchCriteria
			// 
			resources.ApplyResources( this._GroupBoxSearchCriteria, "_GroupBoxSearchCriteria" );
			this._GroupBoxSearchCriteria.Controls.Add( this._LabelTratmentType );
			this._GroupBoxSearchCriteria.Controls.Add( this._ComboBoxTratmentType );
			this._GroupBoxSearchCriteria.Controls.Add( this._NumericUpDownDeadlineReminders );
			this._GroupBoxSearchCriteria.Controls.Add( this._LabelDeadlineReminders );
			this._GroupBoxSearchCriteria.Name = "_GroupBoxSearchCriteria";
			this._GroupBoxSearchCriteria.TabStop = false;
			// 
			// _TableLayoutPanelTop
			// 
			resources.ApplyResources( this._TableLayoutPanelTop, "_TableLayoutPanelTop" );
			this._TableLayoutPanelTop.Controls.Add( this._GroupBoxReportingPeriod, 0, 0 );
			this._TableLayoutPanelTop.Controls.Add( this._GroupBoxSearchCriteria, 1, 0 );
			this._TableLayoutPanelTop.Name = "_TableLayoutPanelTop";
			// 
			// _ProgressBar
			// 
			resources.ApplyResources( this._ProgressBar, "_ProgressBar" );
			this._ProgressBar.Maximum = 100;
			this._ProgressBar.Name = "_ProgressBar";
			this._ProgressBar.Step = 10;
			this._ProgressBar.Value = 0;
			// 
			// CBaseReportForm
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this._TableLayoutPanelTop );
			this.Controls.Add( this._ReportViewer );
			this.Controls.Add( this._ProgressBar );
			this.MinimumSize = new System.Drawing.Size( 980, 0 );
			this.Name = "CBaseReportForm";
			( (System.ComponentModel.ISupportInitialize)( this.ControlInformationBindingSource ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.ControlReportBindingSource ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this._NumericUpDownDeadlineReminders ) ).EndInit();
			this._GroupBoxReportingPeriod.ResumeLayout( false );
			this._GroupBoxReportingPeriod.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.ControlBindingSource ) ).EndInit();
			this._GroupBoxSearchCriteria.ResumeLayout( false );
			this._GroupBoxSearchCriteria.PerformLayout();
			this._TableLayoutPanelTop.ResumeLayout( false );
			this.ResumeLayout( false );
		}

		#endregion

		public System.Windows.Forms.BindingSource ControlInformationBindingSource;
		public System.Windows.Forms.BindingSource ControlReportBindingSource;
		public System.Windows.Forms.BindingSource ControlBindingSource;
		public System.Windows.Forms.Label _LabelEndOfPeriod;
		public System.Windows.Forms.NumericUpDown _NumericUpDownDeadlineReminders;
		public System.Windows.Forms.Label _LabelBeginOfPeriod;
		public System.Windows.Forms.GroupBox _GroupBoxReportingPeriod;
		public System.Windows.Forms.DateTimePicker _DateTimePickerEndOfPeriod;
		public System.Windows.Forms.DateTimePicker _DateTimePickerBeginOfPeriod;
		internal Dravodor.JalmeZo.EDMS.Reporting.Plugin.Components.Progress _ProgressBar;
		private System.Windows.Forms.Label _LabelTratmentType;
		public System.Windows.Forms.ComboBox _ComboBoxTratmentType;
		private System.Windows.Forms.Label _LabelDeadlineReminders;
		public Microsoft.Reporting.WinForms.ReportViewer _ReportViewer;
		private System.Windows.Forms.GroupBox _GroupBoxSearchCriteria;
		private System.Windows.Forms.TableLayoutPanel _TableLayoutPanelTop;
	}
}
