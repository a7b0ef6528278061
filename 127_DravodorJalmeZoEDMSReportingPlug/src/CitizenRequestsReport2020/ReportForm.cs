/*
 * Shows a report period picker and builds the citizen requests report on a BackgroundWorker, then
 * fills an Excel template with the results. A build starts from the action
 * "ActionGenerateReport_CN_CitizenRequests2020". The template is extracted to a temp directory, a
 * Report2020 is created with the period and a log path, and both go to the worker inside a
 * ReportHost. On the worker thread the report is built with this form passed in, then written into
 * two sheets of the template, and Excel is made visible. Handlers are attached in ActivateRoutine
 * and detached in Shutdown, and _UpdateControls keeps the stop button and the action in step with
 * IsBusy.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;

using Microsoft.Office.Interop.Excel;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using ApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizenRequestsReport2020
{
  /// <summary>
  /// Report 2020
  /// </summary>
  [ToolboxItem(false), Browsable(false)]
  public class ReportForm : BasePropertiesControl, ICancelReportBuild
  {
    #region Fields

    /// <summary>
    /// Report template resource file.
    /// </summary>
    private const string _RESOURCE_FILE_REPORT_TEMPLATE = "zvit_kmu_zver.xls";

    private System.ComponentModel.IContainer components;
    private ReportPeriodControl _ReportPeriod;
    private System.Windows.Forms.Label _LabelProgress;
    private System.Windows.Forms.Button _ButtonStop;
    /// <summary>
    /// WorkerReportsProgress and WorkerSupportsCancellation are turned on in InitializeComponent,
    /// and ReportProgress and CancelAsync below depend on both.
    /// </summary>
    private System.ComponentModel.BackgroundWorker _BackgroundWorker;

    #endregion Fields

    public ReportForm()
    {
      InitializeComponent();
    }

    #region Properties

    #region ICancelReportBuild Members

    /// <summary>
    /// Reflects the worker's CancellationPending, which CancelAsync sets; the form is passed to
    /// report.Build, and DoWork also checks it before the Excel step.
    /// </summary>
    public bool CancellationRequested
    {
      get { return (_BackgroundWorker.CancellationPending); }
    }

    #endregion ICancelReportBuild Members

    #endregion Properties

    #region Methods

    public void ReportProgress(int processedCount, int totalCount)
    {
      double max = totalCount;
      // The percent is 100 / totalCount * processedCount, rounded with Math.Round's default
      // round-to-even rule: 3 of 8 gives 12.5 * 3 = 37.5, which becomes 38, and 1 of 8 gives 12.5,
      // which becomes 12. Holding the total in a double keeps 100 / max from being integer
      // division, which would give 0 for any total above 100.
      int progressPercent = (int)Math.Round(100 / max * processedCount, 0);
      // BackgroundWorker.ReportProgress raises ProgressChanged on the thread that called
      // RunWorkerAsync, so _LabelProgress is only touched on the UI thread.
      _BackgroundWorker.ReportProgress(progressPercent);
    }
    #endregion Methods

    protected override void ActivateRoutine()
    {
      _LabelProgress.Text = string.Empty;

      base.ActivateRoutine();
      DateTime now = DateTime.Now;
      // The default period runs from the first day of the current month at 00:00:00 to today at
      // 23:59:59, so on day 15 it covers days 1 through 15 inclusive.
      _ReportPeriod.From = new DateTime(now.Year, now.Month, 1, 0, 0, 0);
      _ReportPeriod.To = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59);

      // Each subscription here is removed in Shutdown; the two lists must stay matched, or a later
      // activation would attach the handlers a second time.
      _BackgroundWorker.RunWorkerCompleted += _BackgroundWorker_RunWorkerCompleted;
      _BackgroundWorker.DoWork += _BackgroundWorker_DoWork;
      _BackgroundWorker.ProgressChanged += _BackgroundWorker_ProgressChanged;
      _ButtonStop.Click += _ButtonStop_Click;

      _UpdateControls();
    }
    void _BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      _LabelProgress.Text = string.Format(Resource.ProgressPercents, e.ProgressPercentage);
    }
    void _ButtonStop_Click(object sender, EventArgs e)
    {
      // Only an OK answer cancels; any other result leaves the build running.
      if (MessageBox.Show(this, Resource.CancelReportBuild, Resource.CancelReportBuildTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question)
        != DialogResult.OK)
      {
        return;
      }

      // CancelAsync only sets CancellationPending, and work ends only where CancellationRequested
      // is polled, such as in DoWork after the build. Disabling the button stops the request from
      // being repeated while the worker winds down.
      _BackgroundWorker.CancelAsync();
      _ButtonStop.Enabled = false;
    }

    public override void Shutdown()
    {
      // Handlers are detached before cancelling, so a run still in flight finishes without showing
      // messages or opening the log on this form.
      _BackgroundWorker.RunWorkerCompleted -= _BackgroundWorker_RunWorkerCompleted;
      _BackgroundWorker.DoWork -= _BackgroundWorker_DoWork;
      _BackgroundWorker.ProgressChanged -= _BackgroundWorker_ProgressChanged;
      _ButtonStop.Click -= _ButtonStop_Click;

      if (_BackgroundWorker.IsBusy)
      {
        _BackgroundWorker.CancelAsync();
      }

      base.Shutdown();
    }
    void _BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      ReportHost host = (ReportHost) e.Argument;
      Report2020 report = host.ReportToBuild;
      string excelFileName = host.ExcelFileName;
      // Result is set before building so RunWorkerCompleted still receives the report when DoWork
      // returns early.
      e.Result = report;

      // Build the report.
      report.Build(this);

      // Returning here skips the Excel step but does not set e.Cancel, so e.Cancelled stays false
      // and the completed handler reaches its result branch with the report.
      if (CancellationRequested)
      {
        return;
      }

      // Excel is driven from this worker thread too, and any exception from here or from Build is
      // caught by BackgroundWorker and arrives as e.Error.
      this._FillExcelReport(report, excelFileName);
    }

    void _BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      if (e.Cancelled)
      {
      }
      else if (e.Error != null)
      {
        // Error is checked before Result is read because reading Result while Error is set throws.
        ExceptionForm.ShowException(e.Error, Resource.Error);
      }
      else
      {
        // HasProblems takes precedence and shows a warning; otherwise an information message
        // appears only when BuildFinished is true, and if neither holds nothing is shown or
        // opened.
        Report2020 report = (Report2020)e.Result;

        // Show done message and open log file to the user.
        if (report.HasProblems)
        {
          MessageBox.Show(this, Resource.ReportBuildDoneWithErrors, Resource.Done, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          try
          {
            // Process.Start opens the log with its associated program, and a failure to open it is
            // swallowed without affecting completion.
            Process.Start(report.LogFileName);
          }
          catch (Exception)
          {
          }
        }
        else if (report.BuildFinished)
        {
          MessageBox.Show(this, Resource.ReportBuildDone, Resource.Done, MessageBoxButtons.OK, MessageBoxIcon.Information);
          try
          {
            Process.Start(report.LogFileName);
          }
          catch (Exception)
          {
          }
        }
      }

      // By the time this handler runs the worker is no longer busy, so this hides the progress
      // label and stop button and enables the action again.
      _UpdateControls();
    }

    private void _UpdateControls()
    {
      bool isBusy = _BackgroundWorker.IsBusy;
      _LabelProgress.Visible = isBusy;
      _ButtonStop.Visible = isBusy;
      _ButtonStop.Enabled = isBusy;

      // Enable or disable action GenerateReport.
      Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IAction action = this._ActionManager.FindAction("ActionGenerateReport_CN_CitizenRequests2020");
      // The name must equal ReportFormInfo.ACTION_GENERATE_REPORT for the lookup to match, and a
      // null result leaves only the controls changed.
      if (action != null)
      {
        action.Enabled = !isBusy;
      }
    }

    #region IChildForm Members
    public override void ActionPerform(string actionUniqueName)
    {
      base.ActionPerform(actionUniqueName);
      // Base handling runs first for every action, and only an ordinal match on the report action
      // starts a build.
      if (string.Equals(actionUniqueName,"ActionGenerateReport_CN_CitizenRequests2020",StringComparison.Ordinal))
      {
        this._GenerateReport_Perform();
        return;
      }
    }

    private void _GenerateReport_Perform()
    {
      try
      {
        // A second request during a build gets a message instead, since RunWorkerAsync throws when
        // the worker is already busy.
        if (_BackgroundWorker.IsBusy)
        {
          MessageBox.Show(this, Resource.ReportIsBuildingNow, Resource.ReportIsBuildingNow,
            MessageBoxButtons.OK, MessageBoxIcon.Information);

          return;
        }

        // The resource name is this method's declaring type namespace, a dot and the file name;
        // the loader's TempDir and FileName then give the directory and template path used below.
        using (new SystemWaitCursor())
        {
          // Get resource file.
          ResourceFileLoader loader =
            new ResourceFileLoader(
              MethodInfo.GetCurrentMethod().DeclaringType.Namespace + "." + _RESOURCE_FILE_REPORT_TEMPLATE,
              _RESOURCE_FILE_REPORT_TEMPLATE);

          // Temp directory is the place where the template file and
          // the log file will be created.
          string tempDir = loader.TempDir;

          // Get "From" and "To".
          DateTime from = _ReportPeriod.From;
          // The period is read here on the UI thread, before the worker starts.
          DateTime to = _ReportPeriod.To;

          // Create new instance of Report2020 class.
          string reportLogFileName = Path.Combine(tempDir, "CitizenRequestsReport2020.log");
          // The log file sits beside the template in the loader's temp directory under a fixed
          // name.
          Report2020 report = new Report2020(this.Session, from, to, reportLogFileName);

          // Create ReportHost that will be transmitted to the background worker thread at a time.
          ReportHost host = new ReportHost();
          // RunWorkerAsync takes a single argument, so the report and template path travel
          // together and DoWork unpacks them.
          host.ReportToBuild = report;
          host.ExcelFileName = loader.FileName;

          // Build and fill Excel report in a background thread.
          _BackgroundWorker.RunWorkerAsync(host);
        } // End of using.

        // Runs after RunWorkerAsync so IsBusy is already true, which shows the stop button and
        // disables the action.
        _UpdateControls();
      }
      catch (Exception x)
      {
        // Only failures during setup land here; failures on the worker thread come back through
        // RunWorkerCompleted.
        ExceptionForm.ShowException(x, Resource.Error);
      }
    }

    private void _FillExcelReport(Report2020 report, string excelFileName)
    {
      // Create new instance of Excel application.
      object excel = null;
      // Both references stay null until created, which tells the catch and finally blocks what
      // there is to close or release.
      Workbook excelWorkBook = null;
      var misValue = Missing.Value;
      try
      {
        var app = new ApplicationClass();
        excel = app;

        // Open the template workbook.
        excelWorkBook = app.Workbooks.Open(excelFileName, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

        // Get worksheets.
        Worksheet worksheet1 = ((Worksheet)excelWorkBook.Sheets[1]);
        // Sheets is 1-based; sheet 1 receives the ColumnToValue1 values and sheet 2 the
        // ColumnToValue2 values.
        Worksheet worksheet2 = ((Worksheet)excelWorkBook.Sheets[2]);

        // Wrap worksheet.
        ExcelSheet sheet1 = new ExcelSheet(worksheet1);
        ExcelSheet sheet2 = new ExcelSheet(worksheet2);

        // Dates are written as text with a zero-padded day and month and a four-digit year,
        // separated by dots.
        var reportDateStart = string.Format("{0:dd.MM.yyyy}", report.ReportDateStart);
        var reportDateEnd = string.Format("{0:dd.MM.yyyy}", report.ReportDateEnd);

        // Both sheets get the start date in E6 and the end date in H6, and the license owner in B2
        // below.
        sheet1.SetCellValue(6, "E", reportDateStart);
        sheet1.SetCellValue(6,"H", reportDateEnd);

        sheet2.SetCellValue(6,"E",reportDateStart);
        sheet2.SetCellValue(6,"H",reportDateEnd);

        var managerName = report.Session.GetLicenseValue("LicenseOwner");
        sheet1.SetCellValue(2,"B",managerName);
        sheet2.SetCellValue(2,"B",managerName);

        for (int rowIndex = 0; rowIndex < report.Rows.Length; rowIndex++)
        {
          ReportRow data1 = report.Rows[rowIndex];
          // Each row carries its own target row number, so array order does not decide placement;
          // the column letters are the keys set in ReportRow.BuildRow.
          var excelRowIndex = data1.RowIndex;
          foreach (var pair in data1.ColumnToValue1)
          {
            sheet1.SetCellValue(excelRowIndex, pair.Key, pair.Value);
          }
          foreach (var pair in data1.ColumnToValue2)
          {
            sheet2.SetCellValue(excelRowIndex, pair.Key, pair.Value);
          }
        }

        // Making Excel visible hands the filled, unsaved workbook to the user, and on success
        // nothing is closed or quit.
        app.Visible = true;

      } // End of try.
      catch
      {
        // On failure the invisible Excel instance is closed so it does not keep the file open.
        if (excel != null)
        {
          try
          {
            if (excelWorkBook != null)
            {
              excelWorkBook.Close(false);
            }
            ((ApplicationClass)excel).Quit();
          }
          catch (Exception)
          {
          }
        }
        // A bare throw keeps the original stack trace, and BackgroundWorker then reports the
        // exception as e.Error.
        throw;
      }
      finally
      {
        // Release the Excel application.
        if (excel != null)
        {
          // Releases this thread's reference to the Excel application on success and failure
          // alike; on success Excel stays open for the user.
          System.Runtime.InteropServices.Marshal.ReleaseComObject(excel);
        }
      } // End of finally.
    }

    #endregion IChildForm Members

    #region Designer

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

    #region Windows.Forms.Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportForm));
      this._ReportPeriod = new Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportPeriodControl();
      this._LabelProgress = new System.Windows.Forms.Label();
      this._ButtonStop = new System.Windows.Forms.Button();
      this._BackgroundWorker = new System.ComponentModel.BackgroundWorker();
      this.SuspendLayout();
      // 
      // _ReportPeriod
      // 
      resources.ApplyResources(this._ReportPeriod, "_ReportPeriod");
      this._ReportPeriod.From = new System.DateTime(2019, 6, 12, 12, 16, 26, 32);
      this._ReportPeriod.Name = "_ReportPeriod";
      this._ReportPeriod.To = new System.DateTime(2019, 6, 12, 12, 16, 26, 28);
      // 
      // _LabelProgress
      // 
      resources.ApplyResources(this._LabelProgress, "_LabelProgress");
      this._LabelProgress.Name = "_LabelProgress";
      // 
      // _ButtonStop
      // 
      resources.ApplyResources(this._ButtonStop, "_ButtonStop");
      this._ButtonStop.Name = "_ButtonStop";
      this._ButtonStop.UseVisualStyleBackColor = true;
      // 
      // _BackgroundWorker
      // 
      this._BackgroundWorker.WorkerReportsProgress = true;
      this._BackgroundWorker.WorkerSupportsCancellation = true;
      // 
      // ReportForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._ButtonStop);
      this.Controls.Add(this._LabelProgress);
      this.Controls.Add(this._ReportPeriod);
      this.Name = "ReportForm";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion Windows.Forms.Designer generated code

    #endregion Designer
  }
}
