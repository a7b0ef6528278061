namespace Dravodor.JalmeZo.EDMS.Reporting.ReportOnControl
{
	partial class ReportOnControl
	{
		/// <summary> 
		/// Требуется переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Компонент конструктора форм

		/// <summary> 
		/// Обязательный метод для поддержки конструктора - не изменяйте 
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportOnControl));
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._LabelBegin = new System.Windows.Forms.Label();
            this._DateTimeEnd = new System.Windows.Forms.DateTimePicker();
            this._LabelEnd = new System.Windows.Forms.Label();
            this._DateTimeBegin = new System.Windows.Forms.DateTimePicker();
            this._ReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.ControlBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ControlBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this._ObjectContainerControl);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel2);
            // 
            // _ObjectContainerControl
            // 
            resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
            this._ObjectContainerControl.AllowDrop = true;
            this._ObjectContainerControl.AutoSortRoots = true;
            this._ObjectContainerControl.CheckBoxes = true;
            this._ObjectContainerControl.DragNDropEnabled = false;
            this._ObjectContainerControl.Name = "_ObjectContainerControl";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._ReportViewer, 1, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._LabelBegin, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._DateTimeEnd, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._LabelEnd, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._DateTimeBegin, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _LabelBegin
            // 
            resources.ApplyResources(this._LabelBegin, "_LabelBegin");
            this._LabelBegin.Name = "_LabelBegin";
            // 
            // _DateTimeEnd
            // 
            resources.ApplyResources(this._DateTimeEnd, "_DateTimeEnd");
            this._DateTimeEnd.Name = "_DateTimeEnd";
            // 
            // _LabelEnd
            // 
            resources.ApplyResources(this._LabelEnd, "_LabelEnd");
            this._LabelEnd.Name = "_LabelEnd";
            // 
            // _DateTimeBegin
            // 
            resources.ApplyResources(this._DateTimeBegin, "_DateTimeBegin");
            this._DateTimeBegin.Name = "_DateTimeBegin";
            // 
            // _ReportViewer
            // 
            resources.ApplyResources(this._ReportViewer, "_ReportViewer");
            reportDataSource1.Name = "Dravodor_JalmeZo_EDMS_Reporting_ReportOnControl_FormReport_Control";
            reportDataSource1.Value = this.ControlBindingSource;
            this._ReportViewer.LocalReport.DataSources.Add(reportDataSource1);
            this._ReportViewer.LocalReport.ReportEmbeddedResource = "Dravodor.JalmeZo.EDMS.Reporting.ReportOnControl.FormReport.OnControl.rdlc";
            this._ReportViewer.Name = "_ReportViewer";
            // 
            // ControlBindingSource
            // 
            this.ControlBindingSource.DataSource = typeof(Dravodor.JalmeZo.EDMS.Reporting.ReportOnControl.FormReport.ControlReport);
            // 
            // ReportOnControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ReportOnControl";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ControlBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

		#endregion

        private Dravodor.FUIS.Action _ActionGeneratorReport;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl _ObjectContainerControl;
        private Microsoft.Reporting.WinForms.ReportViewer _ReportViewer;
        private System.Windows.Forms.DateTimePicker _DateTimeBegin;
        private System.Windows.Forms.DateTimePicker _DateTimeEnd;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label _LabelBegin;
        private System.Windows.Forms.Label _LabelEnd;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.BindingSource ControlBindingSource;
        private System.Windows.Forms.ErrorProvider ErrorDate = new System.Windows.Forms.ErrorProvider();
    }
}
