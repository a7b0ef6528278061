/*
 * Runs a period report over route points and shows the result as HTML. The user sets a report name
 * and a date range. Generating saves the object and makes sure it has a "report.xml" settings
 * attachment and a "result.htm" template attachment. It then finds route points started in the
 * range and keeps those whose linked document category is listed in the settings, if the settings
 * list any. The kept tasks become table rows that are merged with the dates and the current user
 * into the template. That HTML is shown in the browser and kept for the save action. Name edits
 * are validated and sent on as DisplayName changes, with the handler attached on activation and
 * removed on shutdown.
 */
using DS;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using SortOrderSet = DS.SortOrderSet;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using OID = DS.OID;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorsStatisticsByPeriod
{
  using Control = System.Windows.Forms.Control;

  [Browsable(false)]
  [ToolboxItem(false)]
  public class ExecutorsStatisticsByPeriod : BaseReport2.BaseReport2
  {
    /// <summary>
    /// Name of the template attachment; the lookup and creation code use the same literal, so a
    /// change must be made there too.
    /// </summary>
    private const string RESULT_HTM_FILE = "result.htm";
    private const string REPORT_SETTINGS_FILE = "report.xml";
    private IContainer components;
    private SplitContainer splitContainer1;
    private GroupBox _PeriodGroupBox;
    private Label _LabelStartPeriod;
    private Label _LabelEndPeriod;
    private DateTimePicker _DateTimePickerStart;
    private DateTimePicker _DateTimePickerEnd;
    private WebBrowser _WebBrowser;
    private Label _NameLabel;
    private TextBox _NameTextBox;
    private ErrorProvider _ErrorProvider;

    public ExecutorsStatisticsByPeriod() => this.InitializeComponent();

    /// <summary>
    /// Runs on every activation and resets the form, so no HTML from an earlier session can be
    /// saved. The period defaults to the month to date: on the 14th it is the 1st at 00:00:00
    /// through the 14th at 23:59:59.
    /// </summary>
    protected override void ActivateRoutine()
    {
      base.ActivateRoutine();
      this._LastGeneratedHTML = string.Empty;
      this._DateTimePickerStart.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, 0, 0, 0);
      this._DateTimePickerEnd.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 23, 59, 59);
      // _Name holds the last saved name and is the "old" value reported by ProcessValueChanged.
      this._NameTextBox.Text = this._Name = string.Empty;
      if (!this.IsNew)
      {
        IObjectPropertyHolder objectPropertyHolder = this.ObjectHolder[PropertyTags.DisplayName];
        if (objectPropertyHolder != null && objectPropertyHolder.Exists)
          this._NameTextBox.Text = this._Name = objectPropertyHolder.StringValue;
      }
      // Passing true only clears the error icons, so a new, empty form opens without a "name not
      // specified" mark. Events are subscribed after the text is set, so filling the box here
      // raises no change.
      this._ValidateControls(true);
      this._SubscribeEvents();
    }

    private void _SubscribeEvents() => this._NameTextBox.TextChanged += new EventHandler(this._NameTextBox_TextChanged);

    private void _UnsubscribeEvents() => this._NameTextBox.TextChanged -= new EventHandler(this._NameTextBox_TextChanged);

    /// <summary>
    /// Each keystroke revalidates and reports a DisplayName change from the saved name to the
    /// current text.
    /// </summary>
    private void _NameTextBox_TextChanged(object sender, EventArgs e)
    {
      this._ValidateControls(false);
      this.ProcessValueChanged<string>(PropertyTags.DisplayName, this._Name, this._NameTextBox.Text);
    }

    /// <summary>
    /// Returns at the first failed rule, and the name is checked before the period, so an empty
    /// name hides any period error.
    /// </summary>
    private bool _ValidateControls(bool fromActivateRoutine)
    {
      this._ErrorProvider.SetError((Control) this._NameTextBox, string.Empty);
      this._ErrorProvider.SetError((Control) this._DateTimePickerStart, string.Empty);
      this._ErrorProvider.SetError((Control) this._DateTimePickerEnd, string.Empty);
      if (fromActivateRoutine)
        return true;
      if (string.IsNullOrWhiteSpace(this._NameTextBox.Text))
      {
        this._ErrorProvider.SetError((Control) this._NameTextBox, Resource.NameNotSpecified);
        return false;
      }
      this._ErrorProvider.SetError((Control) this._NameTextBox, string.Empty);
      // Equal start and end values pass; the comparison includes the pickers' time of day.
      if (this._DateTimePickerStart.Value > this._DateTimePickerEnd.Value)
      {
        this._ErrorProvider.SetError((Control) this._DateTimePickerStart, Resource.InvalidReportPeriod);
        return false;
      }
      return true;
    }

    public override bool CanSave
    {
      get
      {
        // Validation only blocks saving once the form is activated; before that the base rule
        // decides alone.
        if (this.Activated && !this._ValidateControls(false))
          return false;
        return base.CanSave;
      }
    }

    public override void SaveCompleted()
    {
      base.SaveCompleted();
      // After a successful save, the current text becomes the baseline for later change reports.
      this._Name = this._NameTextBox.Text;
    }

    public override void Shutdown()
    {
      this._UnsubscribeEvents();
      base.Shutdown();
    }

    /// <summary>
    /// Returns true without asking when both attachments already exist on the object. If either is
    /// missing, the user is asked; on OK two new attachments are created and filled from embedded
    /// resources, and their IDs are returned. Cancel returns false.
    /// </summary>
    private bool _ValidateReportSettings(out OID htmlAttachID, out OID xmlAttachID)
    {
      SettingsFile settingsFile = new SettingsFile(this.Session, this.ObjectHolder.Id, "report.xml");
      xmlAttachID = settingsFile.AttachID;
      SettingsFile xmlHelper = new SettingsFile(this.Session, this.ObjectHolder.Id, "result.htm");
      htmlAttachID = xmlHelper.AttachID;
      if (!htmlAttachID.IsEmptyOrUnspecified() && !xmlAttachID.IsEmptyOrUnspecified())
        return true;
      if (MessageBox.Show((IWin32Window) this.Parent, Resource.ReportSettingsFileNotFoundCreateSample, Resource.GenerateReport, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
        return false;
      IObjectDataManager objectDataManager = this.Session.ObjectDataManager;
      Attach attach1 = new Attach("result.htm");
      attach1.CreateAttach(this.Session.Session, this.ObjectHolder.Id, false);
      OID id1 = htmlAttachID = attach1.ID;
      this._WriteUTF8Body(id1, Resource.result);
      Attach attach2 = new Attach("report.xml");
      attach2.CreateAttach(this.Session.Session, this.ObjectHolder.Id, false);
      OID id2 = xmlAttachID = attach2.ID;
      this._WriteUTF8Body(id2, Resource.report);
      return true;
    }

    protected override void _ActionGenerateReport_Perform(object sender, EventArgs e)
    {
      // Generation stops when the object cannot be saved.
      if (this.ObjectSite.SaveObject() == ActionStatus.Failed)
        return;
      OID htmlAttachID;
      OID xmlAttachID;
      if (!this._ValidateReportSettings(out htmlAttachID, out xmlAttachID))
        return;
      // Any exception from building is shown in an error dialog, and the browser keeps its
      // previous content.
      using (new SystemWaitCursor())
      {
        try
        {
          this._BuildReport(this._DateTimePickerStart.Value, this._DateTimePickerEnd.Value, htmlAttachID, xmlAttachID);
        }
        catch (Exception ex)
        {
          ExceptionForm.ShowException(ex.Message, ex.ToString(), Resource.GenerateReport);
        }
      }
    }

    /// <summary>
    /// Cuts the time to midnight so the whole first day is included (start date &gt;= that value).
    /// </summary>
    private IRestrictionHelper _GetTableRestrictionStartDateTask(
      DateTime fromDate)
    {
      DateTime dateTime = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 0, 0, 0);
      return (IRestrictionHelper) new PropertyRestrictionHelper(RoutePoint.Attributes.StartDate.Tag, dateTime, DS.relopGE.ConstVal);
    }

    /// <summary>
    /// Extends to 23:59:59 of the last day. Both bounds test the route point's StartDate: a
    /// 1st–14th period takes points started from 1st 00:00:00 through 14th 23:59:59.
    /// </summary>
    private IRestrictionHelper _GetTableRestrictionEndDateTask(
      DateTime toDate)
    {
      DateTime dateTime = new DateTime(toDate.Year, toDate.Month, toDate.Day, 23, 59, 59);
      return (IRestrictionHelper) new PropertyRestrictionHelper(RoutePoint.Attributes.StartDate.Tag, dateTime, DS.relopLE.ConstVal);
    }

    /// <summary>
    /// Joins the conditions with AND; a null or empty array yields an AND of no conditions.
    /// </summary>
    private TableRestriction _CreateTableRestriction(
      params IRestrictionHelper[] restrictionHelper)
    {
      List<IRestrictionHelper> restrictionHelperList = new List<IRestrictionHelper>();
      if (restrictionHelper != null && restrictionHelper.Length > 0)
        restrictionHelperList.AddRange((IEnumerable<IRestrictionHelper>) restrictionHelper);
      return new TableRestrictionHelper(DS.resAND.ConstVal, restrictionHelperList.ToArray()).GetTableRestriction();
    }

    /// <summary>
    /// Printing goes through the browser's print dialog for whatever it shows; reportOID is not
    /// used.
    /// </summary>
    protected override void PrintReportForObject(OID reportOID) => this._WebBrowser.ShowPrintDialog();

    private void _BuildReport(
      DateTime fromDate,
      DateTime toDate,
      OID htmlReportAttachID,
      OID xmlAttachID)
    {
      ReportSettings.ReportData reportData;
      // The settings XML is read from the attachment's binary data; a missing body throws, and the
      // caller shows the error.
      IPropertyValueHolder[] properties1 = this.Session.GetObjectProperties(xmlAttachID, new TPropertyTag[1]
      {
        Attachment.PR_ATTACH_DATA_BIN
      });
      if (properties1 != null && properties1.Length > 0 && properties1[0].Exists)
        reportData = ReportSettings.ReportData.Deserialize(properties1[0].Property.GetbinVal());
      else
        throw new ApplicationException(Resource.ReportTemplateOrSettingsFileNotFound);
      Dictionary<OID, object> documentTypes = reportData.GetDocumentTypes();
      List<IRestrictionHelper> restrictionHelperList = new List<IRestrictionHelper>();
      restrictionHelperList.Add(this._GetTableRestrictionStartDateTask(this._DateTimePickerStart.Value));
      restrictionHelperList.Add(this._GetTableRestrictionEndDateTask(this._DateTimePickerEnd.Value));
      TableRestriction restriction = this._CreateTableRestriction(restrictionHelperList.ToArray());
      IObjectDataManager objectDataManager = this.Session.ObjectDataManager;
      // Collects the route points held in RoutePoints containers that pass the date restriction.
      OID[] objectsInContainers = objectDataManager.GetObjectsInContainers(new TPropertyTag[1]
      {
        Route.Attributes.RoutePoints.Tag
      }, restriction, default (SortOrderSet));
      ReportData reportData1 = new ReportData(this.Session);
      if (objectsInContainers != null && objectsInContainers.Length > 0)
      {
        // The order of these tags fixes the indices 0–3 used below.
        TPropertyTag[] propertyTag = new TPropertyTag[4]
        {
          RoutePoint.Attributes.Executor.Tag,
          RoutePoint.Attributes.EstimatedFinishDate.Tag,
          Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE,
          RoutePoint.Attributes.LinkedDocument.Tag
        };
        // Caches each linked document's category so a document shared by several tasks is queried
        // only once.
        Dictionary<OID, OID> dictionary = new Dictionary<OID, OID>((IEqualityComparer<OID>) Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
        ObjectProperty[][] objectPropertyArray = objectDataManager.GetProperties(objectsInContainers, propertyTag);
        for (int index1 = 0; index1 < objectsInContainers.Length; ++index1)
        {
          ObjectProperty[] objectPropertyArray1 = objectPropertyArray[index1];
          if (objectPropertyArray1 != null)
          {
            OID id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            // Each value is read only when its slot carries the expected tag. Otherwise the
            // executor stays Unspecified and the dates stay DateTime.MinValue.
            if (objectPropertyArray1[0].PropertyTag.IsEquals(RoutePoint.Attributes.Executor.Tag))
              id = objectPropertyArray1[0].Value.GetoidVal();
            DateTime dateTime1 = DateTime.MinValue;
            if (objectPropertyArray1[1].PropertyTag.IsEquals(RoutePoint.Attributes.EstimatedFinishDate.Tag))
              dateTime1 = DateTime.FromFileTime(objectPropertyArray1[1].Value.GettVal()).ToLocalTime();
            DateTime dateTime2 = DateTime.MinValue;
            if (objectPropertyArray1[2].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE))
              dateTime2 = DateTime.FromFileTime(objectPropertyArray1[2].Value.GettVal()).ToLocalTime();
            // Filtering applies only when the settings list document types; with none, every route
            // point is added. A point is skipped if it has no linked document, if its category
            // cannot be read, or if that category is not listed.
            if (documentTypes != null && documentTypes.Count > 0)
            {
              if (!objectPropertyArray1[3].PropertyTag.IsEquals(RoutePoint.Attributes.LinkedDocument.Tag))
                continue;
              OID key = objectPropertyArray1[3].Value.GetoidVal();
              OID objectCategoryOid;
              if (!dictionary.TryGetValue(key, out objectCategoryOid))
              {
                IPropertyValueHolder[] objectProperties = this.Session.GetObjectProperties(key, new TPropertyTag[1]
                {
                  PropertyTags.ObjectCategoryOID
                });
                if (objectProperties != null && objectProperties.Length != 0 && objectProperties[0] != null)
                {
                  if (objectProperties[0].Exists)
                    objectCategoryOid = objectProperties[0].Property.GetoidVal();
                  else
                    continue;
                }
                else
                  continue;
                // Only successful lookups are cached; a document whose category could not be read
                // is queried again for its next task.
                dictionary[key] = objectCategoryOid;
              }
              if (!documentTypes.ContainsKey(objectCategoryOid))
                continue;
            }
            TaskInfo taskInfo = new TaskInfo();
            taskInfo.ID = objectsInContainers[index1];
            taskInfo.DueDate = dateTime1;
            taskInfo.ExecutorID = id;
            taskInfo.ReportDate = dateTime2;
            reportData1.AddTask(taskInfo);
          }
        }
      }
      // The grouping into report items is done inside ReportData from the added tasks.
      DepartmentReportItem[] reportItems = reportData1.GetReportItems();
      string str1 = string.Empty;
      if (reportItems != null)
      {
        for (int index = 0; index < reportItems.Length; ++index)
        {
          // A newline goes before each row once the text built so far is not blank.
          if (!string.IsNullOrWhiteSpace(str1))
            str1 += Environment.NewLine;
          str1 += reportItems[index].GetHTMLRow();
        }
      }
      string str2 = string.Empty;
      IPropertyValueHolder[] properties2 = this.Session.GetObjectProperties(htmlReportAttachID, new TPropertyTag[1]
      {
        Attachment.PR_ATTACH_DATA_BIN
      });
      if (properties2 != null && properties2.Length > 0 && properties2[0].Exists)
      {
        byte[] binVal = properties2[0].Property.GetbinVal();
        // The template body is decoded as UTF-8.
        str2 = Encoding.UTF8.GetString(binVal);
      }
      else
        throw new ApplicationException(Resource.ReportTemplateOrSettingsFileNotFound);
      // Placeholders are plain text replacements, and dates use the culture's short date format.
      // TABLE_ROWS is replaced last, so placeholder words inside row HTML stay as they are.
      string input1 = str2.Replace("FROM_DATE", string.Format("{0:d}", this._DateTimePickerStart.Value));
      string input2 = input1.Replace("TO_DATE", string.Format("{0:d}", this._DateTimePickerEnd.Value));
      string str3 = string.Empty;
      string input3 = string.Empty;
      // Reads the acting user's display name and position. The position is an object reference
      // whose display name is shown; a missing value leaves an empty string.
      IPropertyValueHolder[] objectProperties1 = this.Session.GetObjectProperties(this.Session.ActAsUserOID, new TPropertyTag[2]
      {
        PropertyTags.DisplayName,
        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag
      });
      if (objectProperties1 != null && objectProperties1.Length > 0)
      {
        if (objectProperties1[0].Exists)
          str3 = objectProperties1[0].Property.GetstrVal();
        if (objectProperties1[1].Exists)
        {
          OID onlyId = objectProperties1[1].Property.GetoidVal();
          input3 = this.Session.GetObjectDisplayName(onlyId);
        }
      }
      string input4 = input2.Replace("USER_POSITION", input3);
      string input5 = input4.Replace("USER_NAME", str3);
      string str4 = input5.Replace("TABLE_ROWS", str1);
      // Kept so the save action writes exactly what is displayed.
      this._LastGeneratedHTML = str4;
      this._WebBrowser.DocumentText = str4;
      // Button states are refreshed because a report is now available.
      this.UpdateActionsButtons();
    }

    /// <summary>
    /// Saves the object, proposes a file name from both period dates, and writes the last generated
    /// HTML as UTF-8. If nothing was generated since activation, an empty string is written.
    /// </summary>
    protected override void _ActionSaveReport_Perform(object sender, EventArgs e)
    {
      if (this.ObjectSite.SaveObject() == ActionStatus.Failed)
        return;
      using (SaveFileDialog saveFileDialog = new SaveFileDialog())
      {
        saveFileDialog.FileName = this._NormalizeFileName(string.Format(Resource.ReportSaveToFilePattern, this._DateTimePickerStart.Value, this._DateTimePickerEnd.Value));
        saveFileDialog.Filter = Resource.HtmlFilter;
        if (saveFileDialog.ShowDialog() != DialogResult.OK)
          return;
        // A name with a .pdf extension (any case) ends the action without writing a file.
        if (string.Compare(Path.GetExtension(saveFileDialog.FileName), ".pdf", true) == 0)
          return;
        File.WriteAllText(saveFileDialog.FileName, this._LastGeneratedHTML, Encoding.UTF8);
      }
    }

    public override void ActionPerform(string actionUniqueName) => base.ActionPerform(actionUniqueName);

    /// <summary>
    /// Disposes the designer-created components, including the error provider.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout: the name and period controls sit in the fixed first panel of the split
    /// container, and the browser sits in the second. Text, sizes and error-icon settings come from
    /// the resource file.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof (ExecutorsStatisticsByPeriod));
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
      ((ISupportInitialize) this.splitContainer1).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this._PeriodGroupBox.SuspendLayout();
      ((ISupportInitialize) this._ErrorProvider).BeginInit();
      this.SuspendLayout();
      componentResourceManager.ApplyResources(this.splitContainer1, "splitContainer1");
      this._ErrorProvider.SetError((Control) this.splitContainer1, componentResourceManager.GetString("splitContainer1.Error"));
      this.splitContainer1.FixedPanel = FixedPanel.Panel1;
      this._ErrorProvider.SetIconAlignment((Control) this.splitContainer1, (ErrorIconAlignment) componentResourceManager.GetObject("splitContainer1.IconAlignment"));
      this._ErrorProvider.SetIconPadding((Control) this.splitContainer1, (int) componentResourceManager.GetObject("splitContainer1.IconPadding"));
      this.splitContainer1.Name = "splitContainer1";
      componentResourceManager.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
      this.splitContainer1.Panel1.Controls.Add((Control) this._PeriodGroupBox);
      this._ErrorProvider.SetError((Control) this.splitContainer1.Panel1, componentResourceManager.GetString("splitContainer1.Panel1.Error"));
      this._ErrorProvider.SetIconAlignment((Control) this.splitContainer1.Panel1, (ErrorIconAlignment) componentResourceManager.GetObject("splitContainer1.Panel1.IconAlignment"));
      this._ErrorProvider.SetIconPadding((Control) this.splitContainer1.Panel1, (int) componentResourceManager.GetObject("splitContainer1.Panel1.IconPadding"));
      componentResourceManager.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
      this.splitContainer1.Panel2.Controls.Add((Control) this._WebBrowser);
      this._ErrorProvider.SetError((Control) this.splitContainer1.Panel2, componentResourceManager.GetString("splitContainer1.Panel2.Error"));
      this._ErrorProvider.SetIconAlignment((Control) this.splitContainer1.Panel2, (ErrorIconAlignment) componentResourceManager.GetObject("splitContainer1.Panel2.IconAlignment"));
      this._ErrorProvider.SetIconPadding((Control) this.splitContainer1.Panel2, (int) componentResourceManager.GetObject("splitContainer1.Panel2.IconPadding"));
      componentResourceManager.ApplyResources(this._PeriodGroupBox, "_PeriodGroupBox");
      this._PeriodGroupBox.Controls.Add((Control) this._NameTextBox);
      this._PeriodGroupBox.Controls.Add((Control) this._NameLabel);
      this._PeriodGroupBox.Controls.Add((Control) this._DateTimePickerEnd);
      this._PeriodGroupBox.Controls.Add((Control) this._DateTimePickerStart);
      this._PeriodGroupBox.Controls.Add((Control) this._LabelEndPeriod);
      this._PeriodGroupBox.Controls.Add((Control) this._LabelStartPeriod);
      this._ErrorProvider.SetError((Control) this._PeriodGroupBox, componentResourceManager.GetString("_PeriodGroupBox.Error"));
      this._ErrorProvider.SetIconAlignment((Control) this._PeriodGroupBox, (ErrorIconAlignment) componentResourceManager.GetObject("_PeriodGroupBox.IconAlignment"));
      this._ErrorProvider.SetIconPadding((Control) this._PeriodGroupBox, (int) componentResourceManager.GetObject("_PeriodGroupBox.IconPadding"));
      this._PeriodGroupBox.Name = "_PeriodGroupBox";
      this._PeriodGroupBox.TabStop = false;
      componentResourceManager.ApplyResources(this._NameTextBox, "_NameTextBox");
      this._ErrorProvider.SetError((Control) this._NameTextBox, componentResourceManager.GetString("_NameTextBox.Error"));
      this._ErrorProvider.SetIconAlignment((Control) this._NameTextBox, (ErrorIconAlignment) componentResourceManager.GetObject("_NameTextBox.IconAlignment"));
      this._ErrorProvider.SetIconPadding((Control) this._NameTextBox, (int) componentResourceManager.GetObject("_NameTextBox.IconPadding"));
      this._NameTextBox.Name = "_NameTextBox";
      componentResourceManager.ApplyResources(this._NameLabel, "_NameLabel");
      this._ErrorProvider.SetError((Control) this._NameLabel, componentResourceManager.GetString("_NameLabel.Error"));
      this._ErrorProvider.SetIconAlignment((Control) this._NameLabel, (ErrorIconAlignment) componentResourceManager.GetObject("_NameLabel.IconAlignment"));
      this._ErrorProvider.SetIconPadding((Control) this._NameLabel, (int) componentResourceManager.GetObject("_NameLabel.IconPadding"));
      this._NameLabel.Name = "_NameLabel";
      componentResourceManager.ApplyResources(this._DateTimePickerEnd, "_DateTimePickerEnd");
      this._ErrorProvider.SetError((Control) this._DateTimePickerEnd, componentResourceManager.GetString("_DateTimePickerEnd.Error"));
      this._ErrorProvider.SetIconAlignment((Control) this._DateTimePickerEnd, (ErrorIconAlignment) componentResourceManager.GetObject("_DateTimePickerEnd.IconAlignment"));
      this._ErrorProvider.SetIconPadding((Control) this._DateTimePickerEnd, (int) componentResourceManager.GetObject("_DateTimePickerEnd.IconPadding"));
      this._DateTimePickerEnd.Name = "_DateTimePickerEnd";
      componentResourceManager.ApplyResources(this._DateTimePickerStart, "_DateTimePickerStart");
      this._ErrorProvider.SetError((Control) this._DateTimePickerStart, componentResourceManager.GetString("_DateTimePickerStart.Error"));
      this._ErrorProvider.SetIconAlignment((Control) this._DateTimePickerStart, (ErrorIconAlignment) componentResourceManager.GetObject("_DateTimePickerStart.IconAlignment"));
      this._ErrorProvider.SetIconPadding((Control) this._DateTimePickerStart, (int) componentResourceManager.GetObject("_DateTimePickerStart.IconPadding"));
      this._DateTimePickerStart.Name = "_DateTimePickerStart";
      componentResourceManager.ApplyResources(this._LabelEndPeriod, "_LabelEndPeriod");
      this._ErrorProvider.SetError((Control) this._LabelEndPeriod, componentResourceManager.GetString("_LabelEndPeriod.Error"));
      this._ErrorProvider.SetIconAlignment((Control) this._LabelEndPeriod, (ErrorIconAlignment) componentResourceManager.GetObject("_LabelEndPeriod.IconAlignment"));
      this._ErrorProvider.SetIconPadding((Control) this._LabelEndPeriod, (int) componentResourceManager.GetObject("_LabelEndPeriod.IconPadding"));
      this._LabelEndPeriod.Name = "_LabelEndPeriod";
      componentResourceManager.ApplyResources(this._LabelStartPeriod, "_LabelStartPeriod");
      this._ErrorProvider.SetError((Control) this._LabelStartPeriod, componentResourceManager.GetString("_LabelStartPeriod.Error"));
      this._ErrorProvider.SetIconAlignment((Control) this._LabelStartPeriod, (ErrorIconAlignment) componentResourceManager.GetObject("_LabelStartPeriod.IconAlignment"));
      this._ErrorProvider.SetIconPadding((Control) this._LabelStartPeriod, (int) componentResourceManager.GetObject("_LabelStartPeriod.IconPadding"));
      this._LabelStartPeriod.Name = "_LabelStartPeriod";
      componentResourceManager.ApplyResources(this._WebBrowser, "_WebBrowser");
      this._ErrorProvider.SetError((Control) this._WebBrowser, componentResourceManager.GetString("_WebBrowser.Error"));
      this._ErrorProvider.SetIconAlignment((Control) this._WebBrowser, (ErrorIconAlignment) componentResourceManager.GetObject("_WebBrowser.IconAlignment"));
      this._ErrorProvider.SetIconPadding((Control) this._WebBrowser, (int) componentResourceManager.GetObject("_WebBrowser.IconPadding"));
      this._WebBrowser.Name = "_WebBrowser";
      this._ErrorProvider.ContainerControl = (ContainerControl) this;
      componentResourceManager.ApplyResources(this._ErrorProvider, "_ErrorProvider");
      componentResourceManager.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add((Control) this.splitContainer1);
      this._ErrorProvider.SetError((Control) this, componentResourceManager.GetString("$this.Error"));
      this._ErrorProvider.SetIconAlignment((Control) this, (ErrorIconAlignment) componentResourceManager.GetObject("$this.IconAlignment"));
      this._ErrorProvider.SetIconPadding((Control) this, (int) componentResourceManager.GetObject("$this.IconPadding"));
      this.Name = nameof (ExecutorsStatisticsByPeriod);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      ((ISupportInitialize) this.splitContainer1).EndInit();
      this.splitContainer1.ResumeLayout(false);
      this._PeriodGroupBox.ResumeLayout(false);
      this._PeriodGroupBox.PerformLayout();
      ((ISupportInitialize) this._ErrorProvider).EndInit();
      this.ResumeLayout(false);
    }
  }
}
