/*
 * Builds an Excel report of how employees handled route point tasks started within a chosen
 * period, inside an in-place form that holds a period control and an overdue-only check box. The
 * host calls ActionPerform with one of three action names. Two of them open dialogs that store the
 * chosen document types and employees in properties, and the third runs the report. The report
 * pass resolves the employee list and opens a downloaded workbook. For each employee it then
 * queries that employee's route points in the period, turns each one into a
 * PerformingDisciplineItem, groups the items in a sorted dictionary and writes them to consecutive
 * sheet rows. The period is reset to the current month each time the form is activated.
 */
using System;
using Human = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Human;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using PropertySort = DS.PropertySort;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using Object = System.Object;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Microsoft.Office.Interop.Excel;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.TemplateLibrary;
using Tags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDiscipline
{
    [System.ComponentModel.ToolboxItem(false), System.ComponentModel.Browsable(false)]
    public partial class PerformingDisciplineForm : BasePropertiesControl
    {
        #region actions
        /// <summary>
        /// These unique action names are matched by string equality in ActionPerform.
        /// PerformingDisciplineFormInfo reads the same fields when it registers the actions, so a
        /// name changed here changes both sides together.
        /// </summary>
        public static String ActionGenerateReportName = "Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDisciplineForm._ActionGenerateReport";
        public static String ActionSelectDocTypesName = "Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDisciplineForm._ActionSelectDocTypes";
        public static String ActionSelectEmployeesName = "Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDisciplineForm._ActionSelectEmployees";
        #endregion

        #region Штуки
        /// <summary>
        /// The form's full type name, which PerformingDisciplineFormInfo.UniqueName returns as the
        /// plug-in's identity.
        /// </summary>
        public static readonly String UniqueName = typeof(PerformingDisciplineForm).FullName;
        #endregion

        public PerformingDisciplineForm()
        {
            InitializeComponent();
            // The font is applied after InitializeComponent, so the check box and the period
            // control already exist and receive it too.
            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Document categories chosen in DocTypesForm. Null or empty means no filtering by linked
        /// document category. The value is replaced only when the dialog closes with OK.
        /// </summary>
        private DS.OID[] SelectedDocTypes { get; set; }
        /// <summary>
        /// Employee OIDs chosen in the selection dialog. Null or empty makes the report include
        /// every Employee-category object found under the actors dictionary.
        /// </summary>
        private DS.OID[] SelectedEmployees { get; set; }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Each activation resets the period to the whole current calendar month, overwriting
            // any period the user entered before.
            DateTime now = DateTime.Now;
            DateTime firstDayOfMonth = new DateTime(now.Year, now.Month, 1, 0, 0, 0);
            int days = DateTime.DaysInMonth(now.Year, now.Month);
            // DaysInMonth supplies the last day. For a 30-day month, From is day 1 at midnight and
            // To is day 30 at 23:59:59, and a leap-year February ends on day 29.
            DateTime lastDayOfMonth = new DateTime(now.Year, now.Month, days, 23, 59, 59);

            reportPeriodControl1.From = firstDayOfMonth;
            reportPeriodControl1.To = lastDayOfMonth;
        }

        /// <summary>
        /// Runs the whole report on the UI thread under a wait cursor. Any exception inside the try
        /// is shown in ExceptionForm instead of reaching the caller, including the one raised when
        /// no employees are found.
        /// </summary>
        private void _ActionGenerateReport_Perform()
        {
            #region build selected document type list
            Dictionary<OID, object> objectTypeList = null;
            // The filter dictionary stays null when no types are chosen. Later code treats null or
            // empty as accepting every linked document category.
            if (SelectedDocTypes != null && SelectedDocTypes.Length > 0)
            {
                // Keys are compared with the OID equality comparer from the converters library, so
                // ContainsKey below matches category OIDs through that comparer.
                objectTypeList = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                Sets.FillDictionary(objectTypeList, SelectedDocTypes);
            }
            #endregion

            // Read once before the loop, so the check box state at the moment the action runs
            // applies to every employee and task.
            Boolean onlyOverdueTask = _IncludeOnlyOverdueCheckBox.Checked;

            using (new SystemWaitCursor())
            {
                try
                {
                    #region build employee list
                    List<OID> employeeList = new List<OID>();
                    // With no explicit selection, employees are the children of the actors
                    // dictionary over the UserContainer link. They are restricted to objects whose
                    // category equals the Employee category and sorted ascending by display name,
                    // which also fixes the order in which employees appear in the sheet.
                    if (SelectedEmployees == null || SelectedEmployees.Length == 0)
                    {
                        OID[] parentObjectOIDs = new OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID };
                        TPropertyTag[] linkPropertyTags = new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer };

                        var objectCategoryRestrictionHelper = new PropertyRestrictionHelper(Tags.ObjectCategoryOID, Employee.Category.OID, DS.relopEQ.ConstVal);
                        var restrictionHelper = new TableRestrictionHelper(4, new IRestrictionHelper[] { objectCategoryRestrictionHelper });

                        PropertySort sortProperty = new PropertySort();
                        sortProperty.SetPropertyTag(Tags.DisplayName);
                        SortOrderSet sortOrderSet = new SortOrderSet(0, 0, new DS.SortOrder[] { new DS.SortOrder(sortProperty, (short)DS.TABLE_SORT_ASCEND.ConstVal) });
                        
                        OID[] children = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetChildren(parentObjectOIDs, linkPropertyTags, restrictionHelper, sortOrderSet, true);
                        // A null or empty result leaves the list empty, which triggers the
                        // exception below.
                        if (children != null && children.Length > 0)
                        {
                            employeeList.AddRange(children);
                        }
                    }
                    else
                    {
                        employeeList.AddRange(SelectedEmployees);
                    }

                    // Thrown inside the try, so the message reaches the user through the catch
                    // block. The workbook has not been opened yet, so nothing is written to Excel
                    // in this case.
                    if (employeeList.Count == 0)
                    {
                        throw new JalmeZoException(Resources.NoEmployeesErrorText);
                    }
                    #endregion

                    #region preparing excel book
                    // Downloads an attachment of the current object to a local file, whose path
                    // XLSXFilePath provides for Excel to open.
                    ReportAttaches attach = new ReportAttaches(ObjectHolder, Session, 1);
                    attach.Download();
                    String excelFileName = attach.XLSXFilePath;

                    // Captured once, so every unfinished task is measured against the same moment
                    // when its overdue time is computed.
                    DateTime nowTime = DateTime.Now;
                    _Workbook excelWorkBook = null;
                    
                    // Missing.Value fills every omitted optional argument of the COM
                    // Workbooks.Open call.
                    Object Nothing = System.Reflection.Missing.Value;
                    // Data rows start at row 4, and the counter is shared by all employees, so
                    // each employee's rows follow directly after the previous employee's. Row 1
                    // receives the period title once all rows are written.
                    Int32 excelStartRow = 4;

                    Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                    excelWorkBook = excelApp.Workbooks.Open(excelFileName,
                        Nothing, Nothing, Nothing, Nothing, Nothing,
                        Nothing, Nothing, Nothing, Nothing, Nothing,
                        Nothing, Nothing, Nothing, Nothing);
                    
                    
                    // Excel sheet collections are 1-based, so this is the first worksheet of the
                    // workbook.
                    Worksheet excelWorkSheet = (Worksheet)excelWorkBook.Sheets[1];

                    ExcelSheet excelSheet = new ExcelSheet(excelWorkSheet);
                    #endregion
                    
                    // One pass per employee: query the route points, resolve the employee's name
                    // and position, build the items, then write them.
                    for (Int32 i = 0; i < employeeList.Count; i++)
                    {
                        #region employee restriction helper
                        OID objemployee = employeeList[i];
                        // Both bounds test the route point's StartDate, so a task matches when it
                        // started between From and To inclusive. Combined under resAND with the
                        // executor test, only this employee's tasks match.
                        PropertyRestrictionHelper startDateRestrictionHelper = new PropertyRestrictionHelper(RoutePoint.Attributes.StartDate.Tag, reportPeriodControl1.From, DS.relopGE.ConstVal);
                        PropertyRestrictionHelper finishDateRestrictionHelper = new PropertyRestrictionHelper(RoutePoint.Attributes.StartDate.Tag, reportPeriodControl1.To, DS.relopLE.ConstVal);
                        PropertyRestrictionHelper executorRestrictionHelper = new PropertyRestrictionHelper(RoutePoint.Attributes.Executor.Tag, objemployee, DS.relopEQ.ConstVal);
                        TableRestrictionHelper rpRH = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { startDateRestrictionHelper, finishDateRestrictionHelper, executorRestrictionHelper });

                        // Results are ordered by start date ascending, and items keep that order
                        // inside each dictionary group.
                        PropertySort sortProperty = new PropertySort();
                        sortProperty.SetPropertyTag(RoutePoint.Attributes.StartDate.Tag);
                        SortOrderSet sortOrderSet = new SortOrderSet(0, 0, new DS.SortOrder[] { new DS.SortOrder(sortProperty, (short)DS.TABLE_SORT_ASCEND.ConstVal) });
                        #endregion

                        // Returns the route point OIDs held in routes' RoutePoints containers that
                        // satisfy the restriction.
                        DS.OID[] routeOIDs = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetObjectsInContainers(new TPropertyTag[] { Route.Attributes.RoutePoints.Tag }, rpRH, sortOrderSet);

                        // The tag order fixes the index checks below: 0 is position, 1 last name,
                        // 2 first name and 3 second name.
                        TPropertyTag[] employeePropertyTags = new TPropertyTag[]
                        {
                            Employee.Attributes.Position.Tag, 
                            Human.Attributes.LastName.Tag, 
                            Human.Attributes.FisrtName.Tag, 
                            Human.Attributes.SecondName.Tag
                        };

                        ObjectProperty[] employeeProperties = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(objemployee, employeePropertyTags);

                        String empFullName = String.Empty;
                        String empPosition = String.Empty;

                        // Each value is used only when the returned property carries the expected
                        // tag, so a mismatched entry is left out rather than misread. Parts are
                        // joined with single spaces, giving "Last First Second" when all three
                        // match, or just "First" when the last name's tag does not match.
                        if (employeeProperties != null && employeeProperties.Length == 4)
                        {
                            if (employeeProperties[0].PropertyTag.IsEquals(Employee.Attributes.Position.Tag))
                            {
                                // Position holds an object reference, so the shown text is the
                                // display name of that object.
                                empPosition = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetObjectDisplayName(employeeProperties[0].Value.GetoidVal());
                            }

                            StringBuilder nameVal = new StringBuilder();

                            if (employeeProperties[1].PropertyTag.IsEquals(Human.Attributes.LastName.Tag))
                            {
                                nameVal.Append(employeeProperties[1].Value.GetstrVal());
                            }
                            
                            if (employeeProperties[2].PropertyTag.IsEquals(Human.Attributes.FisrtName.Tag))
                            {
                                if (nameVal.Length > 0)
                                {
                                    nameVal.Append(" ");
                                }

                                nameVal.Append(employeeProperties[2].Value.GetstrVal());
                            }

                            if (employeeProperties[3].PropertyTag.IsEquals(Human.Attributes.SecondName.Tag))
                            {
                                if (nameVal.Length > 0)
                                {
                                    nameVal.Append(" ");
                                }

                                nameVal.Append(employeeProperties[3].Value.GetstrVal());
                            }

                            if (nameVal.Length > 0)
                            {
                                empFullName = nameVal.ToString();
                            }
                        }

                        // Falls back to the session's display name for the employee when the four
                        // properties were not returned or produced no text.
                        if (String.IsNullOrEmpty(empFullName))
                        {
                            empFullName = ((ISessionHolder)ObjectHolder).Session.GetObjectDisplayName(objemployee);
                        }


                        // Six tags are read for every route point in one batch call. The indices 0
                        // to 5 below follow this order, and a route point whose array does not
                        // have exactly six entries is skipped.
                        TPropertyTag[] taskPropertyTags = new TPropertyTag[]
                        { 
                            Tags.ObjectCategoryOID, 
                            RoutePoint.Attributes.EstimatedFinishDate.Tag, 
                            Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE, 
                            RoutePoint.Attributes.LinkedDocument.Tag,
                            RoutePoint.Attributes.FinishDate.Tag,
                            RoutePoint.Attributes.Content.Tag
                        };

                        // allTaskProperties is parallel to routeOIDs: entry j holds the properties
                        // of routeOIDs[j].
                        ObjectProperty[][] allTaskProperties = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(routeOIDs, taskPropertyTags);

                        // Groups items by the integer from GetIdByOID below. SortedDictionary
                        // yields the groups in ascending key order, so within one employee the
                        // rows are ordered by that key first and by start date second.
                        SortedDictionary<int, List<PerformingDisciplineItem>> performingDisciplineSource = new SortedDictionary<int, List<PerformingDisciplineItem>>();
                        
                        for (int j = 0; j < routeOIDs.Length; ++j)
                        {
                            ObjectProperty[] taskProperties = allTaskProperties[j];
                            if (taskProperties != null && taskProperties.Length == 6)
                            {
                                OID taskCategory = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                                if (taskProperties[0].PropertyTag.IsEquals(Tags.ObjectCategoryOID))
                                {
                                    taskCategory = taskProperties[0].Value.GetoidVal();
                                }

                                DateTime estimatedFinishDate = DateTime.MinValue;
                                if (taskProperties[1].PropertyTag.IsEquals(RoutePoint.Attributes.EstimatedFinishDate.Tag))
                                {
                                    // Dates are stored as Windows file times. A mismatched tag
                                    // leaves DateTime.MinValue, which the code below reads as no
                                    // date.
                                    estimatedFinishDate = DateTime.FromFileTime(taskProperties[1].Value.GettVal()).ToLocalTime();
                                }

                                DateTime dateReport = DateTime.MinValue;
                                if (taskProperties[2].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE))
                                {
                                    dateReport = DateTime.FromFileTime(taskProperties[2].Value.GettVal()).ToLocalTime();
                                }

                                DateTime finishDate = DateTime.MinValue;
                                if (taskProperties[4].PropertyTag.IsEquals(RoutePoint.Attributes.FinishDate.Tag))
                                {
                                    finishDate = DateTime.FromFileTime(taskProperties[4].Value.GettVal()).ToLocalTime();
                                }

                                // Every item is built inside this branch, so a route point whose
                                // fourth property is not the linked document is dropped entirely.
                                if (taskProperties[3].PropertyTag.IsEquals(RoutePoint.Attributes.LinkedDocument.Tag))
                                {
                                    OID attachToTask = taskProperties[3].Value.GetoidVal();

                                    ObjectProperty[] attachToTaskProperties = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(attachToTask, new TPropertyTag[] { Tags.ObjectCategoryOID });
                                    
                                    OID linkedDocumentCategory = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                                    if (attachToTaskProperties != null && attachToTaskProperties.Length > 0 && attachToTaskProperties[0].PropertyTag.IsEquals(Tags.ObjectCategoryOID))
                                    {
                                        linkedDocumentCategory = attachToTaskProperties[0].Value.GetoidVal();
                                    }

                                    // The integer returned for the linked document becomes the
                                    // dictionary key and the value in column A.
                                    int estimatedFinishDateYear = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetIdByOID(attachToTask);
                                   
                                    String taskTypeName = String.Empty;
                                    // The document type filter applies only when the linked
                                    // document has a category. A document whose category is empty
                                    // or unspecified passes even when types are selected.
                                    if (!linkedDocumentCategory.IsEmptyOrUnspecified())
                                    {
                                        if (objectTypeList != null && objectTypeList.Count > 0)
                                        {
                                            if (!objectTypeList.ContainsKey(linkedDocumentCategory))
                                            {
                                                // Skips this route point because its linked
                                                // document's category is not among the selected
                                                // types.
                                                continue;
                                            }
                                        }

                                        // The DisplayName property is read first, falling back to
                                        // the session's display name when that property is absent.
                                        // The task category below uses the same two-step lookup.
                                        ObjectProperty[] docCategoryDisplayNameProperties = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(linkedDocumentCategory, new TPropertyTag[] { Tags.DisplayName });
                                        if (docCategoryDisplayNameProperties != null && docCategoryDisplayNameProperties.Length > 0 && docCategoryDisplayNameProperties[0].PropertyTag.IsEquals(Tags.DisplayName))
                                        {
                                            taskTypeName = docCategoryDisplayNameProperties[0].Value.GetstrVal();
                                        }
                                        else
                                        {
                                            taskTypeName = ((ISessionHolder)ObjectHolder).Session.GetObjectDisplayName(linkedDocumentCategory);
                                        }
                                    }
                                    
                                    String taskDocTypeName = String.Empty;
                                    if (!taskCategory.IsEmptyOrUnspecified())
                                    {
                                        ObjectProperty[] taskDocCategoryDisplayNameProperties = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(taskCategory, new TPropertyTag[] { Tags.DisplayName });
                                        if (taskDocCategoryDisplayNameProperties != null && taskDocCategoryDisplayNameProperties.Length > 0 && taskDocCategoryDisplayNameProperties[0].PropertyTag.IsEquals(Tags.DisplayName))
                                        {
                                            taskDocTypeName = taskDocCategoryDisplayNameProperties[0].Value.GetstrVal();
                                        }
                                        else
                                        {
                                            taskDocTypeName = ((ISessionHolder)ObjectHolder).Session.GetObjectDisplayName(taskCategory);
                                        }
                                    }

                                    String contentRoutPoint = String.Empty;
                                    if (taskProperties[5].PropertyTag.IsEquals(RoutePoint.Attributes.Content.Tag))
                                    {
                                        contentRoutPoint = taskProperties[5].Value.GetstrVal();
                                    }

                                    String overdueTime = String.Empty;
                                    String estimatedFinishDateVal = String.Empty;
                                    String finalDate = String.Empty;

                                    // A task without a due date can never count as overdue. It is
                                    // reported only when the overdue-only box is cleared, with
                                    // empty due date and overdue columns, and the report date is
                                    // preferred over the finish date as its completion date.
                                    if (estimatedFinishDate == DateTime.MinValue)
                                    {
                                        if (onlyOverdueTask == false)
                                        {
                                            if (dateReport != DateTime.MinValue)
                                            {
                                                finalDate = dateReport.ToString();
                                            }
                                            else if (finishDate != DateTime.MinValue)
                                            {
                                                finalDate = finishDate.ToString();
                                            }

                                            PerformingDisciplineItem discItem = new PerformingDisciplineItem(taskTypeName, contentRoutPoint, taskDocTypeName, empFullName, empPosition, estimatedFinishDateVal, finalDate, overdueTime);
                                            List<PerformingDisciplineItem> itemList;
                                            if (performingDisciplineSource.TryGetValue(estimatedFinishDateYear, out itemList))
                                            {
                                                itemList.Add(discItem);
                                            }
                                            else
                                            {
                                                List<PerformingDisciplineItem> newItemList = new List<PerformingDisciplineItem>() { discItem };
                                                performingDisciplineSource[estimatedFinishDateYear] = newItemList;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // t is the due date minus the completion moment. That
                                        // moment is the report date if present, else the finish
                                        // date, else the report start time for tasks not yet
                                        // finished. A negative t means the task was late.
                                        estimatedFinishDateVal = estimatedFinishDate.ToString();

                                        TimeSpan t = new TimeSpan();

                                        if (dateReport == DateTime.MinValue)
                                        {
                                            if (finishDate != DateTime.MinValue)
                                            {
                                                finalDate = finishDate.ToString();
                                                t = estimatedFinishDate - finishDate;
                                            }
                                            else
                                            {
                                                t = estimatedFinishDate - nowTime;
                                            }
                                        }
                                        else
                                        {
                                            finalDate = dateReport.ToString();
                                            t = estimatedFinishDate - dateReport;                                            
                                        }
                                        
                                        // Zero counts as on time. Every component of a negative
                                        // TimeSpan is negative or zero, so Math.Abs recovers the
                                        // magnitudes. For t of minus 2 days 3 h 5 min 7 s,
                                        // totalHours is 2*24 + 3 = 51 and the text is 51:05:07.
                                        if (t.Ticks < 0)
                                        {
                                            Int32 totalHours = 0;
                                            if (t.Days != 0)
                                                totalHours = totalHours + Math.Abs(t.Days) * 24;
                                            if (t.Hours != 0)
                                                totalHours = totalHours + Math.Abs(t.Hours);
                                            
                                            String totalHoursStr = String.Empty;
                                            // Hours are padded only below 10, so 7 hours gives 07
                                            // while 123 hours stays 123. There is no day part, so
                                            // long delays show as large hour counts.
                                            if (totalHours < 10)
                                            {
                                                totalHoursStr = totalHours.ToString().PadLeft(2, '0');
                                            }
                                            else
                                            {
                                                totalHoursStr = totalHours.ToString();
                                            }

                                            String totalMinutes = String.Empty;
                                            Int32 minutes = Math.Abs(t.Minutes);
                                            if (minutes < 10)
                                            {
                                                totalMinutes = minutes.ToString().PadLeft(2, '0');
                                            }
                                            else
                                            {
                                                totalMinutes = minutes.ToString();
                                            }

                                            String totalSeconds = String.Empty;
                                            Int32 seconds = Math.Abs(t.Seconds);
                                            if (seconds < 10)
                                            {
                                                totalSeconds = seconds.ToString().PadLeft(2, '0');
                                            }
                                            else
                                            {
                                                totalSeconds = seconds.ToString();
                                            }

                                            overdueTime = String.Format("{0}:{1}:{2}", totalHoursStr, totalMinutes, totalSeconds);
                                        }
                                        else
                                        {
                                            // Tasks finished on time or early are dropped when
                                            // only overdue tasks are wanted. Otherwise they are
                                            // kept with an empty overdue column.
                                            if (onlyOverdueTask == true)
                                            {
                                                continue;
                                            }
                                        }

                                        // The argument order puts the linked document's category
                                        // name in DocumentType (column B) and the task's own
                                        // category name in TaskType (column D).
                                        PerformingDisciplineItem discItem = new PerformingDisciplineItem(taskTypeName, contentRoutPoint, taskDocTypeName, empFullName, empPosition, estimatedFinishDateVal, finalDate, overdueTime);
                                        List<PerformingDisciplineItem> itemList;
                                        // The group list is created for the first item with a key,
                                        // and later items with that key are appended to it.
                                        if (performingDisciplineSource.TryGetValue(estimatedFinishDateYear, out itemList))
                                        {
                                            itemList.Add(discItem);
                                        }
                                        else
                                        {
                                            List<PerformingDisciplineItem> newItemList = new List<PerformingDisciplineItem>() { discItem };
                                            performingDisciplineSource[estimatedFinishDateYear] = newItemList;
                                        }
                                    }
                                }
                            }                        
                        }

                        if (performingDisciplineSource.Count > 0)
                        {
                            foreach (KeyValuePair<Int32, List<PerformingDisciplineItem>> item in performingDisciplineSource)
                            {
                                if (item.Value != null && item.Value.Count > 0)
                                {
                                    for (int j = 0; j < item.Value.Count; j++)
                                    {
                                        excelSheet.SetCellValue(excelStartRow, "A", item.Key);
                                        excelSheet.SetCellValue(excelStartRow, "B", item.Value[j].DocumentType);
                                        excelSheet.SetCellValue(excelStartRow, "C", item.Value[j].Content);
                                        excelSheet.SetCellValue(excelStartRow, "D", item.Value[j].TaskType);
                                        excelSheet.SetCellValue(excelStartRow, "E", item.Value[j].ExecutorFullName);
                                        excelSheet.SetCellValue(excelStartRow, "F", item.Value[j].ExecutorPosition);
                                        excelSheet.SetCellValue(excelStartRow, "G", item.Value[j].TaskDueDate);
                                        excelSheet.SetCellValue(excelStartRow, "H", item.Value[j].TaskReportDate);
                                        excelSheet.SetCellValue(excelStartRow, "I", item.Value[j].OverdueTime);
                                        ++excelStartRow;
                                    }
                                }
                            }
                        }
                    }

                    // The title is written after all rows. From and To are formatted with the
                    // current culture's default DateTime text.
                    String title = String.Format(Resources.ReportingPeriodText, reportPeriodControl1.From.ToString(), reportPeriodControl1.To.ToString());
                    excelSheet.SetCellValue(1, "A", title);

                    // Making Excel visible hands the filled workbook to the user; this code
                    // neither saves nor closes it.
                    excelApp.Visible = true; 
                }
                catch (Exception ex)
                {
                    // Shows the message and the full exception text, after which the method
                    // returns normally.
                    ExceptionForm.ShowException(ex.Message, ex.ToString(), Resources.AnErrorHasOccurredCaption);
                }
            }
        }

        /// <summary>
        /// Passes the current selection to DocTypesForm and replaces it only when the dialog
        /// returns OK, so cancelling keeps the previous choice.
        /// </summary>
        private void _ActionSelectDocTypes_Perform()
        {
            DocTypesForm docTypesForm = new DocTypesForm(((ISessionHolder)ObjectHolder).Session, SelectedDocTypes);
            if (docTypesForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            SelectedDocTypes = docTypesForm.SelectedDocTypes;
        }

        /// <summary>
        /// Follows the same pattern as document types, except that the result is read from the
        /// dialog's DepartmentControl.SelectedItems.
        /// </summary>
        private void _ActionSelectEmployees_Perform()
        {
            PerformingDisciplineEmployeeSelectionForm employeeSelectionForm = new PerformingDisciplineEmployeeSelectionForm(((ISessionHolder)ObjectHolder).Session, SelectedEmployees);
            if (employeeSelectionForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            SelectedEmployees = employeeSelectionForm.DepartmentControl.SelectedItems;
        }

        /// <summary>
        /// The base handler runs first for every action. The form's three names are then matched
        /// exactly, and any other name gets only the base handling.
        /// </summary>
        public override void ActionPerform(String actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionSelectDocTypesName)
            {
                _ActionSelectDocTypes_Perform();
                return;
            }
            else if (actionUniqueName == ActionSelectEmployeesName)
            {
                _ActionSelectEmployees_Perform();
                return;
            }
            else if (actionUniqueName == ActionGenerateReportName)
            {
                _ActionGenerateReport_Perform();
                return;
            }
        }
    }
}
