/*
 * Shows a report of outgoing letters for a chosen period inside a document's properties form. A
 * "Generate report" action looks up the file name stored in the document's RdlcFileForReport
 * attribute. It then finds the attached file with that name, loads it as the RDLC report
 * definition and fills it with OutgoingLettersReport data for the picked start and end. The two
 * binding sources feed the report's two data sources.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.OutgoingLetters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using XchgData;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using Microsoft.Reporting.WinForms;

namespace Dravodor.JalmeZo.EDMS.Reporting.OutgoingLetters
{
	/// <summary>
	/// Apart from the action and the default period, the base-class hooks are empty: nothing is
	/// refreshed, saved or advised, and validation always passes.
	/// </summary>
	public class OutgoingLettersForm : BasePropertiesControlEasy 
	{
		#region Constructor

		public OutgoingLettersForm()
		{
			InitializeComponent();
		}

		#endregion

		#region Fields

		/// <summary>
		/// Public and static so it can be read without an instance; FormUniqueName returns it.
		/// </summary>
		public static string UniqueName = typeof(OutgoingLettersForm).FullName;
		private Dravodor.FUIS.Action _ActionGenerateReport = new Dravodor.FUIS.Action();

		#endregion

		#region Overrides

		/// <summary>
		/// Fills in the action's text, image and handler, adds it to the action manager, then lets
		/// the base class set up its own buttons.
		/// </summary>
		protected override void InitializeActionsButtons()
		{
			_ActionGenerateReport.Description = Resource.ActionGenerateReport_Description;
			_ActionGenerateReport.Name = "ActionGenerateReport";
			_ActionGenerateReport.Text = Resource.ActionGenerateReport_Description;
            _ActionGenerateReport.Image = ReportOnControl.Resource.document_gear;
			_ActionGenerateReport.Perform += new System.EventHandler(_ActionGenerateReport_Perform);

			this._ActionManager.AppendAction(_ActionGenerateReport);

			base.InitializeActionsButtons();
		}

		protected override string FormUniqueName
		{
			get { return UniqueName; }
		}

		protected override void _LoadControlsValues()
		{
			// Default start is day 1 of the current month at 00:00:00.
			_DateTimePickerStart.Value = new System.DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, 1, 0, 0, 0);
			// Default end is today at 23:59:59, so the whole current day falls inside the period.
			_DateTimePickerEnd.Value = new System.DateTime(System.DateTime.Today.Year, System.DateTime.Today.Month, System.DateTime.Today.Day, 23, 59, 59);
		}

		protected override void _InitialValuesRefresh()
		{
		}

		protected override void _InitialValuesSave()
		{
		}
		protected override void _AdviseControlEvents()
		{
		}

		protected override void _UnadviseControlEvents()
		{
		}

		protected override bool _ValidateForm(bool shutDown)
		{
			// Returns true whatever shutDown is, so the form never blocks saving or closing.
			return true;
		}
		#endregion

		#region Event handlers

		/// <summary>
		/// Stops with a warning if the name attribute is missing or no matching attachment exists.
		/// Otherwise it loads the report definition, generates the data and refreshes the viewer.
		/// </summary>
		private void _ActionGenerateReport_Perform(object sender, System.EventArgs e)
		{
			//Если документ новый, файла данных для 
			//построения отчёта нет, поэтому выходим.
			if (this.ObjectHolder.IsNew)
				return;

			// The explicit cast throws InvalidCastException if the holder does not implement
			// ISessionHolder.
			IJalmeZoSession session = ((ISessionHolder)this.ObjectHolder).Session;
			
			IObjectPropertyHolder localReport = this.ObjectHolder[Category.Attributes.RdlcFileForReport.Tag];
			// Without a stored file name there is nothing to search for, so the user is warned and
			// the handler returns.
			if (!localReport.Exists)
			{
				MessageBox.Show(Resource.RDLCFileNotSpecified, Resource.OutgoingLettersForm_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			string RDLCFileName = localReport.StringValue;
			// Limits the attachment search to children whose FileName property matches the stored
			// name.
			PropertyRestrictionHelper restrictionProperty = new PropertyRestrictionHelper(AttachedFile.Attributes.FileName.Tag, RDLCFileName, ResultColumnAccess.MakeIndependentCopy);
			TableRestrictionHelper tableRestriction = new TableRestrictionHelper(ResultColumnAccess.MakeIndependentCopy, restrictionProperty);

			IObjectDataManager _om = session.ObjectDataManager;
			DS.OID[] oidsOfAttachment = _om.GetChildren(new DS.OID[] { this.ObjectHolder.Id }, new DS.TPropertyTag[] { Document.Attributes.AttachedFiles.Tag }, tableRestriction.GetTableRestriction(), true, true);
			// A null or empty result both mean the named file is not attached; the warning message
			// includes the name.
			if(oidsOfAttachment == null || oidsOfAttachment.Length == 0)
			{
				string message = string.Format(Resource.RDLCFileNotFound, RDLCFileName);
				MessageBox.Show(message, Resource.OutgoingLettersForm_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;				
			}

			// If several attachments match, only the first one returned is used.
			DS.OID oidOfAttachment = oidsOfAttachment[0];

			// The wait cursor stays up through loading and generation. The nested usings release
			// the stream first, then the attachment holder.
			using (SystemWaitCursor wait = new SystemWaitCursor())
			{
				using (IObjectHolder attachmentHolder = session.OpenObject(oidOfAttachment))
				{
					IObjectPropertyHolder attachmentDataStreamProp = attachmentHolder[Attachment.PR_ATTACH_DATA_BIN];
					using (System.IO.Stream stream = attachmentDataStreamProp.OpenStream(BinaryStreamAccessMode.Read, false))
					{
						// The definition must be loaded before the data is bound and the viewer is
						// refreshed.
						_ReportViewer.LocalReport.LoadReportDefinition(stream);
						//Получаем данные для отчёта (документы)
						OutgoingLettersReport outgoingLetterReport = new OutgoingLettersReport();
						// The picker values are passed unchanged, so the period uses the exact
						// times chosen, such as the default 00:00:00 to 23:59:59.
						outgoingLetterReport.Generate(((ISessionHolder)this.ObjectHolder).Session, _DateTimePickerStart.Value, _DateTimePickerEnd.Value);
						// The report object and its Documents list go to separate binding sources.
						// Each one is registered in InitializeComponent under a data source name
						// that must match a dataset name in the RDLC file.
						OutgoingLetterBindingSource_Report.DataSource = outgoingLetterReport;
						OutgoingLetterBindingSource_Documents.DataSource = outgoingLetterReport.Documents;
						// Renders only after both data sources have been assigned.
						_ReportViewer.RefreshReport();
					}
				}
			}
		}

		#endregion

		#region InitializeComponent

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutgoingLettersForm));
			Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
			Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this._GroupBoxPeriod = new System.Windows.Forms.GroupBox();
			this._DateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
			this._DateTimePickerStart = new System.Windows.Forms.DateTimePicker();
			this._LabelEndPeriod = new System.Windows.Forms.Label();
			this._LabelStartPeriod = new System.Windows.Forms.Label();
			this._ReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
			this.OutgoingLetterBindingSource_Documents = new System.Windows.Forms.BindingSource(this.components);
			this.OutgoingLetterBindingSource_Report = new System.Windows.Forms.BindingSource(this.components);
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this._GroupBoxPeriod.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.OutgoingLetterBindingSource_Documents)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.OutgoingLetterBindingSource_Report)).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.AccessibleDescription = null;
			this.splitContainer1.AccessibleName = null;
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.BackgroundImage = null;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Font = null;
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.AccessibleDescription = null;
			this.splitContainer1.Panel1.AccessibleName = null;
			resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
			this.splitContainer1.Panel1.BackgroundImage = null;
			this.splitContainer1.Panel1.Controls.Add(this._GroupBoxPeriod);
			this.splitContainer1.Panel1.Font = null;
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.AccessibleDescription = null;
			this.splitContainer1.Panel2.AccessibleName = null;
			resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
			this.splitContainer1.Panel2.BackgroundImage = null;
			this.splitContainer1.Panel2.Controls.Add(this._ReportViewer);
			this.splitContainer1.Panel2.Font = null;
			// 
			// _GroupBoxPeriod
			// 
			this._GroupBoxPeriod.AccessibleDescription = null;
			this._GroupBoxPeriod.AccessibleName = null;
			resources.ApplyResources(this._GroupBoxPeriod, "_GroupBoxPeriod");
			this._GroupBoxPeriod.BackgroundImage = null;
			this._GroupBoxPeriod.Controls.Add(this._DateTimePickerEnd);
			this._GroupBoxPeriod.Controls.Add(this._DateTimePickerStart);
			this._GroupBoxPeriod.Controls.Add(this._LabelEndPeriod);
			this._GroupBoxPeriod.Controls.Add(this._LabelStartPeriod);
			this._GroupBoxPeriod.Font = null;
			this._GroupBoxPeriod.Name = "_GroupBoxPeriod";
			this._GroupBoxPeriod.TabStop = false;
			// 
			// _DateTimePickerEnd
			// 
			this._DateTimePickerEnd.AccessibleDescription = null;
			this._DateTimePickerEnd.AccessibleName = null;
			resources.ApplyResources(this._DateTimePickerEnd, "_DateTimePickerEnd");
			this._DateTimePickerEnd.BackgroundImage = null;
			this._DateTimePickerEnd.CalendarFont = null;
			this._DateTimePickerEnd.CustomFormat = null;
			this._DateTimePickerEnd.Font = null;
			this._DateTimePickerEnd.Name = "_DateTimePickerEnd";
			// 
			// _DateTimePickerStart
			// 
			this._DateTimePickerStart.AccessibleDescription = null;
			this._DateTimePickerStart.AccessibleName = null;
			resources.ApplyResources(this._DateTimePickerStart, "_DateTimePickerStart");
			this._DateTimePickerStart.BackgroundImage = null;
			this._DateTimePickerStart.CalendarFont = null;
			this._DateTimePickerStart.CustomFormat = null;
			this._DateTimePickerStart.Font = null;
			this._DateTimePickerStart.Name = "_DateTimePickerStart";
			// 
			// _LabelEndPeriod
			// 
			this._LabelEndPeriod.AccessibleDescription = null;
			this._LabelEndPeriod.AccessibleName = null;
			resources.ApplyResources(this._LabelEndPeriod, "_LabelEndPeriod");
			this._LabelEndPeriod.Font = null;
			this._LabelEndPeriod.Name = "_LabelEndPeriod";
			// 
			// _LabelStartPeriod
			// 
			this._LabelStartPeriod.AccessibleDescription = null;
			this._LabelStartPeriod.AccessibleName = null;
			resources.ApplyResources(this._LabelStartPeriod, "_LabelStartPeriod");
			this._LabelStartPeriod.Font = null;
			this._LabelStartPeriod.Name = "_LabelStartPeriod";
			// 
			// _ReportViewer
			// 
			this._ReportViewer.AccessibleDescription = null;
			this._ReportViewer.AccessibleName = null;
			resources.ApplyResources(this._ReportViewer, "_ReportViewer");
			this._ReportViewer.BackgroundImage = null;
			this._ReportViewer.Font = null;
			reportDataSource1.Name = "Dravodor_JalmeZo_EDMS_Reporting_OutgoingLetters_OutgoingLetter";
			reportDataSource1.Value = this.OutgoingLetterBindingSource_Documents;
			reportDataSource2.Name = "Dravodor_JalmeZo_EDMS_Reporting_OutgoingLetters_OutgoingLettersReport";
			reportDataSource2.Value = this.OutgoingLetterBindingSource_Report;
			this._ReportViewer.LocalReport.DataSources.Add(reportDataSource1);
			this._ReportViewer.LocalReport.DataSources.Add(reportDataSource2);
			this._ReportViewer.Name = "_ReportViewer";
			// 
			// OutgoingLetterBindingSource_Documents
			// 
			this.OutgoingLetterBindingSource_Documents.DataSource = typeof(Dravodor.JalmeZo.EDMS.Reporting.OutgoingLetters.OutgoingLetter);
			// 
			// OutgoingLetterBindingSource_Report
			// 
			this.OutgoingLetterBindingSource_Report.DataSource = typeof(Dravodor.JalmeZo.EDMS.Reporting.OutgoingLetters.OutgoingLettersReport);
			// 
			// OutgoingLettersForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.splitContainer1);
			this.Font = null;
			this.Name = "OutgoingLettersForm";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this._GroupBoxPeriod.ResumeLayout(false);
			this._GroupBoxPeriod.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.OutgoingLetterBindingSource_Documents)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.OutgoingLetterBindingSource_Report)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#region Private fields

		private SplitContainer splitContainer1;
		private GroupBox _GroupBoxPeriod;
		private ReportViewer _ReportViewer;
		private Label _LabelEndPeriod;
		private Label _LabelStartPeriod;
		private DateTimePicker _DateTimePickerEnd;
		private DateTimePicker _DateTimePickerStart;
		/// <summary>
		/// Typed at design time to OutgoingLetter and replaced at run time by the Documents list.
		/// </summary>
		private BindingSource OutgoingLetterBindingSource_Documents;
		/// <summary>
		/// Typed at design time to OutgoingLettersReport and replaced at run time by the generated
		/// report object.
		/// </summary>
		private BindingSource OutgoingLetterBindingSource_Report;
		private IContainer components;

		#endregion
	}
}
