/*
 * Hosts the quarterly report form: a split container with the period pickers in the fixed first
 * panel and a report viewer in the second. The host calls actions by name through ActionPerform,
 * which either opens the lazily created report settings or generates the report. Generation needs
 * a saved object so it can take the session from ObjectHolder. It fills the header strings from
 * resources and the settings title, lets the local report compute its tables for the picked
 * period, then points three binding sources at the results before refreshing the viewer.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Microsoft.Reporting.WinForms;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport
{
	/// <summary>
	///  Плагин форм создания отчетов регистраций сообщений
	/// </summary>
	[Browsable(false), ToolboxItem(false)]
	class QuarterlyReport : BasePropertiesControl
	{
		#region Свойства

		/// <summary>
		/// Уникальное имя формы.
		/// </summary>
		public const string UniqueName = "Phisical persons request (Advanced)";

		/// <summary>
		   /// Имя действия Сгенерировать отчёт.
		   /// </summary>
		   public static string ActionGenerateReportName = "QuarterlyReport.ActionGenerateReport";

		   /// <summary>
		   /// Имя действия Настройки отчёта.
		   /// </summary>
		   public static string ActionReportSettingsName = "QuarterlyReport.ActionReportSettings";
		
		// параметры печати
		private ReportSettings _ReportSetting;
		
		#endregion

		
		#region Properties

		/// <summary>
		///  Настройки печати
		/// </summary>
		public ReportSettings ReportSetting
		{
			get
			{
				// Created on first access and kept for the life of the form, so the values chosen
				// in the settings dialog are the ones generation reads later.
				if ( _ReportSetting == null )
				{
					_ReportSetting = new ReportSettings();
				}

				return _ReportSetting;
			}
		}

		#endregion


		/// <summary>
		///  Конструктор по умолчанию
		/// </summary>
		public QuarterlyReport()
		{
			// Controls must exist before the font is applied and the splitter is moved below.
			InitializeComponent();

			Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Settings settings = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Settings.Default;
			FontApplier.ApplyFont( this );

			// The interface text size is clamped to 12; sizes 9 through 12 widen the first panel
			// by 10 per step above 8, so 11 adds 30 and anything over 12 adds 40, while sizes
			// below 9 match no case and leave the splitter as designed.
			int fontDifference = settings.InterfaceElementsTextSize;
			if (fontDifference > 12)
				fontDifference = 12;

			int newSize = 0;
			switch (fontDifference)
			{
				case 12: newSize = 40; break;
				case 11: newSize = 30; break;
				case 10: newSize = 20; break;
				case 9: newSize = 10; break;
			}
			// The extra distance is added to the designer value rather than replacing it, and
			// newSize is never negative, so the first panel only grows here.
			splitContainer1.SplitterDistance += newSize;

		}

		#region BasePropertiesControl Members

		/// <summary>
		/// Уникальное имя формы, используемое для доступа к форме из приложения.
		/// </summary>
		protected override string FormUniqueName
		{
			get
			{
				return UniqueName;
			}
		}

		/// <summary>
		/// Подготовка формы к работе после создания.
		/// </summary>
		protected override void ActivateRoutine()
		{
			// Defaults the period to the current month so far: for a call on 15 March the start
			// becomes 1 March 00:00:00 and the end 15 March 23:59:59.
			base.ActivateRoutine();
		   _DateTimePickerStart.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0);
		   _DateTimePickerEnd.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59);
		}

		/// <summary>
		/// Освобождение ресурсов перед закрытием приложения.
		/// </summary>
		public override void Shutdown()
		{
			base.Shutdown();
		}

		/// <summary>
		/// Builds and shows the report for the picked period; any exception, including one from the
		/// session cast or from generation, is caught and shown through ExceptionForm with
		/// DisplayName instead of being propagated.
		/// </summary>
		private void _ActionGenerateReport_Perform()
		{
			try
			{
				// The wait cursor is restored when the using block ends, even when an exception
				// leaves it.
				using ( new SystemWaitCursor() )
				{
					// A new, unsaved object is skipped silently: nothing is generated and the
					// viewer keeps its previous contents.
					if ( !ObjectHolder.IsNew )
					{
					   // ObjectHolder must also implement ISessionHolder; otherwise the cast
					   // throws and the catch below reports it.
					   Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session = ((Dravodor.JalmeZo.ObjectModel.Data.ISessionHolder)ObjectHolder).Session;

					   //Получить файл отчетной формы.
					   QuaterlyDocumentLocalReport report = new QuaterlyDocumentLocalReport();
                       QuarterlyDocument document = new QuarterlyDocument();
                        document.HeaderAddition = Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport.Resource.Addition;
                        document.HeaderMayor = Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport.Resource.Mayor;
                        document.HeaderСontinuationAddition = Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport.Resource.СontinuationAddition;
                        // The report title from the settings is inserted into the resource format
                        // string for the main heading.
                        document.HeaderAggregatedDataOfAppealsReceivedByTheExecutiveCommitteeAlravanCityCouncilIn = 
                            String.Format(Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport.Resource.AggregatedDataOfAppealsReceivedByTheExecutiveCommitteeIzyumskyCityCouncilIn, ReportSetting._ReportTitle);
					
					   ((QuaterlyDocumentLocalReport)report).Generate(
						   session,
						   _DateTimePickerStart.Value,
						   _DateTimePickerEnd.Value,ReportSetting._WhoReviewed);

                      // These assignments come after Generate because they read the tables it
                      // produced; each binding source is tied in InitializeComponent to a named
                      // report data source, and those names must match the data sets of the
                      // embedded report definition.
                      QuarterlyDocumentTablebindingSource.DataSource = ((QuaterlyDocumentLocalReport)report).DocumentsTable;
                      QuarterlyDocumentbindingSource.DataSource = document;
                      AdditionalQuaterlyDocumentbindingSource.DataSource = ((QuaterlyDocumentLocalReport)report).AdditionalQuaterlyDocument;
                      // Re-renders the report from the newly bound data.
                      _ReportViewer.RefreshReport();
				   }
				}
			}
			catch ( Exception exc )
			{
				ExceptionForm.ShowException( exc, DisplayName );
			}
		}

		/// <summary>
		/// Возвращает имя XML файла по имени файла документа.
		/// </summary>
		/// <param name="documentFileName">Полное имя файла документа.</param>
		/// <returns>Полное имя XML файла.</returns>
		private string _GetXMLFileName( string documentFileName )
		{
			string xmlFileName = null;
			if ( File.Exists( documentFileName ) )
			{
				FileInfo fileInfo = new FileInfo( documentFileName );

				string directoryName = fileInfo.DirectoryName;
				string fileName = fileInfo.Extension.Length == 0 ? fileInfo.Name : fileInfo.Name.Remove( fileInfo.Name.Length - fileInfo.Extension.Length );

				xmlFileName = directoryName + '\\' + fileName + ".xml";
			}

			return xmlFileName;
		}

		/// <summary>
		///  Окно с настройками печати
		/// </summary>
		private void _ActionReportSettings_Perform()
		{
			// Shows the settings with this control as owner; nothing is regenerated here, so new
			// settings take effect on the next generate action.
			ReportSetting.ShowDialog(this);
		}

		/// <summary>
		/// Выполняет методы в зависимости от переданных параметров.
		/// </summary>
		/// <param name="actionUniqueName">Уникальное имя действия.</param>
		public override void ActionPerform( string actionUniqueName )
		{
			// The base class handles its shared actions first; names not matched below fall
			// through with no further effect.
			base.ActionPerform( actionUniqueName );

			if ( actionUniqueName == ActionGenerateReportName)
			{
				_ActionGenerateReport_Perform();
				return;
			}


			if (actionUniqueName == ActionReportSettingsName)
			{
				_ActionReportSettings_Perform();
				return;
			}
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Контейнер компонентов формы.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Освобождение используемых ресурсов.
		/// </summary>
		/// <param name="disposing">true, если управляемые ресурсы должны быть освобождены.</param>
		protected override void Dispose( bool disposing )
		{
			// Disposes the container that owns the three binding sources created in
			// InitializeComponent.
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Создание и размещение элементов управления формы.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( QuarterlyReport ) );
			ReportDataSource reportDataSource1 = new ReportDataSource();
			ReportDataSource reportDataSource2 = new ReportDataSource();
			ReportDataSource reportDataSource3 = new ReportDataSource();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this._GroupBoxPeriod = new System.Windows.Forms.GroupBox();
			this._DateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
			this._DateTimePickerStart = new System.Windows.Forms.DateTimePicker();
			this._LabelEndPeriod = new System.Windows.Forms.Label();
			this._LabelStartPeriod = new System.Windows.Forms.Label();
			this._ReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
			this.QuarterlyDocumentTablebindingSource = new System.Windows.Forms.BindingSource( this.components );
			this.QuarterlyDocumentbindingSource = new System.Windows.Forms.BindingSource( this.components );
			this.AdditionalQuaterlyDocumentbindingSource = new System.Windows.Forms.BindingSource( this.components );
			( (System.ComponentModel.ISupportInitialize)( this.splitContainer1 ) ).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this._GroupBoxPeriod.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.QuarterlyDocumentTablebindingSource ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.QuarterlyDocumentbindingSource ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.AdditionalQuaterlyDocumentbindingSource ) ).BeginInit();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources( this.splitContainer1, "splitContainer1" );
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add( this._GroupBoxPeriod );
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add( this._ReportViewer );
			// 
			// _GroupBoxPeriod
			// 
			this._GroupBoxPeriod.Controls.Add( this._DateTimePickerEnd );
			this._GroupBoxPeriod.Controls.Add( this._DateTimePickerStart );
			this._GroupBoxPeriod.Controls.Add( this._LabelEndPeriod );
			this._GroupBoxPeriod.Controls.Add( this._LabelStartPeriod );
			resources.ApplyResources( this._GroupBoxPeriod, "_GroupBoxPeriod" );
			this._GroupBoxPeriod.Name = "_GroupBoxPeriod";
			this._GroupBoxPeriod.TabStop = false;
			// 
			// _DateTimePickerEnd
			// 
			resources.ApplyResources( this._DateTimePickerEnd, "_DateTimePickerEnd" );
			this._DateTimePickerEnd.Name = "_DateTimePickerEnd";
			// 
			// _DateTimePickerStart
			// 
			resources.ApplyResources( this._DateTimePickerStart, "_DateTimePickerStart" );
			this._DateTimePickerStart.Name = "_DateTimePickerStart";
			// 
			// _LabelEndPeriod
			// 
			resources.ApplyResources( this._LabelEndPeriod, "_LabelEndPeriod" );
			this._LabelEndPeriod.Name = "_LabelEndPeriod";
			// 
			// _LabelStartPeriod
			// 
			resources.ApplyResources( this._LabelStartPeriod, "_LabelStartPeriod" );
			this._LabelStartPeriod.Name = "_LabelStartPeriod";
			// 
			// _ReportViewer
			// 
			resources.ApplyResources( this._ReportViewer, "_ReportViewer" );
			reportDataSource1.Name = "QuarterlyReportDataSet";
			reportDataSource1.Value = this.QuarterlyDocumentTablebindingSource;
			reportDataSource2.Name = "QuarterlyDocumentDataSet";
			reportDataSource2.Value = this.QuarterlyDocumentbindingSource;
			reportDataSource3.Name = "AdditionalQuaterlyDocumentDataSet";
			reportDataSource3.Value = this.AdditionalQuaterlyDocumentbindingSource;
			this._ReportViewer.LocalReport.DataSources.Add( reportDataSource1 );
			this._ReportViewer.LocalReport.DataSources.Add( reportDataSource2 );
			this._ReportViewer.LocalReport.DataSources.Add( reportDataSource3 );
			this._ReportViewer.LocalReport.ReportEmbeddedResource = "Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport.QuarterlyReportCard.rdlc";
			this._ReportViewer.Name = "_ReportViewer";
			// 
			// QuarterlyDocumentTablebindingSource
			// 
			this.QuarterlyDocumentTablebindingSource.DataSource = typeof( QuaterlyDocumentTable );
			// 
			// QuarterlyReport
			// 
			resources.ApplyResources( this, "$this" );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.splitContainer1 );
			this.Name = "QuarterlyReport";
			this.splitContainer1.Panel1.ResumeLayout( false );
			this.splitContainer1.Panel2.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.splitContainer1 ) ).EndInit();
			this.splitContainer1.ResumeLayout( false );
			this._GroupBoxPeriod.ResumeLayout( false );
			this._GroupBoxPeriod.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.QuarterlyDocumentTablebindingSource ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.QuarterlyDocumentbindingSource ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.AdditionalQuaterlyDocumentbindingSource ) ).EndInit();
			this.ResumeLayout( false );
		}

		/// <summary>
		/// Feeds the report data source named QuarterlyReportDataSet; typed as
		/// QuaterlyDocumentTable at design time and replaced with the generated table at run time.
		/// </summary>
		private System.Windows.Forms.BindingSource QuarterlyDocumentTablebindingSource;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.GroupBox _GroupBoxPeriod;
		private Microsoft.Reporting.WinForms.ReportViewer _ReportViewer;
		private System.Windows.Forms.Label _LabelStartPeriod;
		private System.Windows.Forms.Label _LabelEndPeriod;
		private System.Windows.Forms.DateTimePicker _DateTimePickerStart;
		private System.Windows.Forms.DateTimePicker _DateTimePickerEnd;
		private System.Windows.Forms.BindingSource QuarterlyDocumentbindingSource;
		private System.Windows.Forms.BindingSource AdditionalQuaterlyDocumentbindingSource;

		#endregion
	}
}
