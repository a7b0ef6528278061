/*
 * Implements the form's three actions and the report they build. ActionPerform routes by unique
 * name either to one of two dialogs or to report generation; the dialogs store the chosen document
 * types and employees on the form, so later reports reuse them. Generation resolves the acting
 * user's department control folders and searches them for tasks by deadline period and by worker
 * or executor. It then reads ten properties per task, downloads the Template.doc attachment to a
 * temp folder and fills it in Word through COM. ActivateRoutine presets the period to the current
 * month before any report is built.
 */
using System;
using System.Runtime.InteropServices;
using String = System.String;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Attributes;
using EDMSPropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDiscipline;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutionControlDocuments
{
  partial class ExecutionControlDocumentsForm
  {
    /// <summary>
    /// Matched against attachment display names ignoring case, and reused as the file name when the
    /// template is downloaded.
    /// </summary>
    private const string _FileTemplateName = "Template.doc";

    private const string _PR_REGINFO = "ReqInfo";
    private const string _IndexDoc = "IndexDoc";
    private const string _ExecutorAndFinishDate = "ExecutorAndFinishDate";
    private const string _Korrespondent = "Korrespondent";
    private const string _Content = "Content";
    private const string _ContentTask = "ContentTask";
    private const string _MarkExecution = "MarkExecution";
    private const string _Report = "Report";
    private const string _Control = "Control";

    /// <summary>
    /// Bookmarks filled with the period bounds and the acting user's name; _SetBookmark skips any
    /// the template lacks.
    /// </summary>
    private const string _FieldStartDateBookMark = "StartDate";
    private const string _FieldEndDateBookMark = "EndDate";
    private const string _AuthorBookMark = "Author";

    /// <summary>
    /// ActionPerform compares against these strings and ExecutionControlDocumentsFormInfo registers
    /// its actions under them, so both sides read the same values.
    /// </summary>
    public static string ActionGenerateReportName = "Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutionControlDocuments._ActionGenerateReport";
    public static string ActionSelectDocTypesName = "Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutionControlDocuments._ActionSelectDocTypes";
    public static string ActionSelectEmployeesName = "Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutionControlDocuments._ActionSelectEmployees";

    /// <summary>
    /// Null until the matching dialog returns OK; null or empty means no document type filter, and
    /// for employees a fallback to the acting user.
    /// </summary>
    private DS.OID[] SelectedDocTypes { get; set; }
    private DS.OID[] SelectedEmployees { get; set; }

    protected override void ActivateRoutine()
    {
      base.ActivateRoutine();
      
      // From is the first day of the current month at 00:00:00 and To its last day at 23:59:59; in
      // a 30-day month DaysInMonth gives 30, so To falls on day 30.
      DateTime dt = DateTime.Now;

      DateTime dateStart = new DateTime(dt.Year, dt.Month, 1, 0, 0, 0);
      int daysInMonth = DateTime.DaysInMonth(dt.Year, dt.Month);
      DateTime dateFinish = new DateTime(dt.Year, dt.Month, daysInMonth, 23, 59, 59);

      reportPeriodControl1.From = dateStart;
      reportPeriodControl1.To = dateFinish;
    }

    // убирает символы после $ в строке
    private string _RemoveSepator(string str, char separator)
    {
      string res = string.Empty;
      // Keeps the text before the first separator; with no separator present the whole string
      // is returned unchanged.
      int index = str.IndexOf(separator);
      // For "ab$cd" with '$', IndexOf gives 2 and the result is "ab"; a separator at index 0
      // yields an empty string, and a null str throws.
      if (index >= 0)
        res = str.Substring(0, index);
      else
        res = str;
      return res;
    }

    /// <summary>
    /// Reads the acting user's department, then that department's control folder and
    /// taken-off-from-control folder, so the result holds one or two folders, control folder first.
    /// </summary>
    private DS.OID[] _GetControlFolder()
    {
      // Получаем подразделение пользователя
      var values = ((ISessionHolder)ObjectHolder).Session.GetObjectsProperties(new DS.OID[] { ((ISessionHolder)ObjectHolder).Session.ActAsUserOID },
        new[] { ExternalModules.BusinessLogic.Schema.Department.Attributes.Department.Tag });

      // A user without a department throws ApplicationException carrying the user's display name;
      // a department without a control folder throws likewise with the department's name.
      if (values == null || !values[0][0].Exists)
        throw new ApplicationException(string.Format(Resources.UserNotHaveDepartmentErrorText, ((ISessionHolder)ObjectHolder).Session.GetObjectsDisplayNames(new DS.OID[] { ((ISessionHolder)ObjectHolder).Session.ActAsUserOID })[0]));

      DS.OID departmentId = values[0][0].Property.GetoidVal();

      // из подразделения получаем папку контроля
      var values2 = ((ISessionHolder)ObjectHolder).Session.GetObjectsProperties(new DS.OID[] { departmentId },
        new[] { ExternalModules.EDMS.Controllable.Schema.FoldersInObjects.Control, ExternalModules.EDMS.Controllable.Schema.FoldersInObjects.TakenOffFromControl });

      if (values2 == null || !values2[0][0].Exists)
        throw new ApplicationException(string.Format(Resources.IsMissingDocumentControlFolderErrorText, ((ISessionHolder)ObjectHolder).Session.GetObjectsDisplayNames(new DS.OID[] { departmentId })[0]));

      List<DS.OID> folders = new List<DS.OID>();
      folders.Add(values2[0][0].Property.GetoidVal());
      // The taken-off-from-control folder is optional: when it is unset, only the control folder
      // is searched.
      if (values2[0][1].Exists)
        folders.Add(values2[0][1].Property.GetoidVal());
      return folders.ToArray();
    }

    /// <summary>
    /// Builds deadline &gt; dateStart AND deadline &lt; dateFinish AND an OR over worker = author
    /// and executor = author for each author; two authors give four OR terms. Both bounds are
    /// strict, so a deadline exactly at either bound is excluded.
    /// </summary>
    private DS.OID[] _GetChildrenDocumentInControlFolder(DS.OID[] authorOIDs, DS.OID[] foldersControlOID, DateTime dateStart, DateTime dateFinish)
    {
      var restrictionDateStart = new PropertyRestrictionHelper(EDMSPropertyTags.EDMS_FIELD_DATE_FINISH_DEADLINE, dateStart, DS.relopGT.ConstVal);
      var restrictionDateFinish = new PropertyRestrictionHelper(EDMSPropertyTags.EDMS_FIELD_DATE_FINISH_DEADLINE, dateFinish, DS.relopLT.ConstVal);

      var autorRestriction = new List<PropertyRestrictionHelper> { };
      // The report always passes at least one author, since it falls back to the acting user when
      // no employees are selected.
      for (int i = 0; i < authorOIDs.Length; i++)
      {
        var workerRestriction = new PropertyRestrictionHelper(EDMSPropertyTags.EDMS_FIELD_WORKER, authorOIDs[i], DS.relopEQ.ConstVal);
        var executorRestriction = new PropertyRestrictionHelper(EDMSPropertyTags.EDMS_FIELD_EXECUTOR, authorOIDs[i], DS.relopEQ.ConstVal);
        autorRestriction.Add(workerRestriction);
        autorRestriction.Add(executorRestriction);
      }

      var tableRestriction = new TableRestrictionHelper(DS.resOR.ConstVal, autorRestriction.ToArray());
      var res = new TableRestrictionHelper(DS.resAND.ConstVal, restrictionDateStart, restrictionDateFinish, tableRestriction);

      // Returns the documents under the Documents attribute of the given folders that match the
      // combined restriction.
      return ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetChildren(foldersControlOID, new[] { ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag }, (DS.TableRestriction)res, true, true);
    }

    /// <summary>
    /// Returns the first attachment of the current object whose display name equals Template.doc
    /// ignoring case; no attachments or no match throws ApplicationException.
    /// </summary>
    private DS.OID _GetTemplateFile()
    {
      DS.OID templateFileId = OID.Unspecified;

      IObjectPropertyHolder attachedFileholder = ObjectHolder[ExternalModules.BusinessLogic.Schema.Document.Attributes.AttachedFiles.Tag];

      if (attachedFileholder == null || !attachedFileholder.Exists)
        throw new ApplicationException(Resources.NoAttachmentsFoundErrorText);

      DS.OID[] attachedFileIDs = attachedFileholder.OIDs;

      // Needed because templateFileId holds the last attachment checked even when none matched, so
      // it cannot signal a miss on its own.
      bool isBreak = false;

      for (int i = 0; i < attachedFileIDs.Length; i++)
      {
        templateFileId = attachedFileIDs[i];
        if (String.Compare(((ISessionHolder)ObjectHolder).Session.GetObjectsDisplayNames(new DS.OID[] { templateFileId })[0],
          _FileTemplateName, true) == 0)
        {
          isBreak = true;
          break;
        }
      }

      if (!isBreak)
        throw new ApplicationException(Resources.TemplateFileNotFoundErrorText);

      return templateFileId;
    }

    /// <summary>
    /// Формирует отчёт: задания из папок контроля подразделения пользователя, срок которых попадает в
    /// период и исполнитель или работник которых выбран (без выбора - сам пользователь), выводятся по
    /// строке на задание в первую таблицу шаблона Template.doc (вторая строка таблицы - образец, она
    /// удаляется); с выбранными типами документов - только задания этих типов. Период и автор
    /// пишутся в закладки шаблона.
    /// </summary>
    private void _ActionGenerateReport_Perform()
    {
      IJalmeZoSession session = ((ISessionHolder)ObjectHolder).Session;
      object wordApp = null;
      try
      {
        DS.OID[] employees = SelectedEmployees != null && SelectedEmployees.Length > 0 ? SelectedEmployees : new[] { session.ActAsUserOID };
        // _GetControlFolder runs before the query and throws when the user has no department or
        // control folder, before Word is started.
        DS.OID[] tasks = _GetChildrenDocumentInControlFolder(employees, _GetControlFolder(), reportPeriodControl1.From, reportPeriodControl1.To);
        // Each row holds these ten properties in this order, so index 0 is the linked document, 1
        // the document type, 3 the deadline and 9 the real finish date; the cell code below
        // depends on these positions.
        IPropertyValueHolder[][] values = session.GetObjectsProperties(tasks,
          EDMSPropertyTags.EDMS_FIELD_LINKED_DOCUMENT, EDMSPropertyTags.EDMS_FIELD_DOC_TYPE, EDMSPropertyTags.EDMS_FIELD_EXECUTOR,
          EDMSPropertyTags.EDMS_FIELD_DATE_FINISH_DEADLINE, EDMSPropertyTags.EDMS_FIELD_WORKER, EDMSPropertyTags.EDMS_FIELD_DOCUMENT_CONTENT,
          EDMSPropertyTags.PR_SUBJECT, EDMSPropertyTags.EDMS_FIELD_MARK, EDMSPropertyTags.EDMS_FIELD_EXECUTOR_REPORT,
          EDMSPropertyTags.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL);

        DS.OID templateId = _GetTemplateFile();
        string folder = Dravodor.TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "EDMSReporting");
        // The template is saved as Template.doc in a fresh temp folder, and the returned path is
        // what Word opens.
        object fileName = ExternalModules.BusinessLogic.Utils.Attach.DownloadAttach(session.Session, templateId, folder, _FileTemplateName, 0);
        object missing = Type.Missing;

        Microsoft.Office.Interop.Word.ApplicationClass word = new Microsoft.Office.Interop.Word.ApplicationClass();
        // Kept in a separate variable so the finally block can release the COM reference even when
        // a later step throws.
        wordApp = word;
        Microsoft.Office.Interop.Word.Document document = word.Documents.Open(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing,
          ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
        _SetBookmark(document, _FieldStartDateBookMark, String.Format("{0:dd.MM.yyyy}", reportPeriodControl1.From));
        _SetBookmark(document, _FieldEndDateBookMark, String.Format("{0:dd.MM.yyyy}", reportPeriodControl1.To));
        _SetBookmark(document, _AuthorBookMark, session.GetObjectDisplayName(session.ActAsUserOID));

        // Word collections are 1-based: this is the first table and its second row, and each task
        // row is appended by Rows.Add with no position given.
        Microsoft.Office.Interop.Word.Table table = document.Tables[1];
        Microsoft.Office.Interop.Word.Row patternRow = table.Rows[2];
        for (int i = 0; i < values.Length; i++)
        {
          IPropertyValueHolder[] task = values[i];
          // With document types chosen, only tasks of those types are listed.
          if (SelectedDocTypes != null && SelectedDocTypes.Length > 0
              && (!task[1].Exists || !Array.Exists(SelectedDocTypes, d => OID.Equals(d, task[1].Property.GetoidVal()))))
            continue;
          // Columns in the order _PR_REGINFO, _IndexDoc, _ExecutorAndFinishDate, _Korrespondent, _Content,
          // _ContentTask, _MarkExecution, _Report, _Control.
          string[] cells = {
            _ReferenceName(session, task[0]), _ReferenceName(session, task[1]),
            (_ReferenceName(session, task[2]) + " " + _DateText(task[3])).Trim(), _ReferenceName(session, task[4]),
            _Text(task[5]), _Text(task[6]), _Text(task[7]), _Text(task[8]), _DateText(task[9]) };
          // For the third cell, an executor with no deadline gives "Name " trimmed to "Name", and
          // neither gives an empty string; WordRow receives column numbers 1 to 9.
          WordRow row = new WordRow(table.Rows.Add(ref missing));
          for (int c = 0; c < cells.Length; c++)
            row.SetCellValue(c + 1, cells[c]);
        }
        // The pattern row is removed only after every task row is added; when no task passes the
        // filter, the table keeps just its remaining rows.
        patternRow.Delete();
        // The filled document is shown to the user and is neither saved nor closed here.
        word.Visible = true;
      }
      catch (COMException se)
      {
        // A class-not-registered COM error is reported as MsOfficeErrorNotFound and any other COM
        // error as MsWordError; non-COM exceptions pass through unchanged.
        if (se.ErrorCode == IncomingLetterEx.IncomingLetterExForm.REGDB_E_CLASSNOTREG)
          throw new ApplicationServer.JalmeZoException(IncomingLetterEx.Resource.MsOfficeErrorNotFound);
        throw new ApplicationServer.JalmeZoException(IncomingLetterEx.Resource.MsWordError);
      }
      finally
      {
        // ReleaseComObject drops this process's reference to Word without quitting it, so the
        // visible Word window stays open.
        if (wordApp != null)
          Marshal.ReleaseComObject(wordApp);
      }
    }

    /// <summary>
    /// Replaces the text of the named bookmark's range; a name not in the template is silently
    /// ignored.
    /// </summary>
    private static void _SetBookmark(Microsoft.Office.Interop.Word.Document document, string name, string text)
    {
      if (!document.Bookmarks.Exists(name))
        return;
      object bookmarkName = name;
      document.Bookmarks.Item(ref bookmarkName).Range.Text = text;
    }

    private static string _ReferenceName(IJalmeZoSession session, IPropertyValueHolder value)
    {
      // A missing reference gives an empty cell without a lookup; otherwise one display-name
      // request is made per value.
      return value.Exists ? session.GetObjectDisplayName(value.Property.GetoidVal()) : string.Empty;
    }

    private static string _Text(IPropertyValueHolder value)
    {
      // Converts the stored value to an object and then to text; missing values give an empty
      // string.
      return value.Exists ? Convert.ToString(Dravodor.JalmeZo.ApplicationServer.Converters.Properties.PropertyValueHelper.ToObject(value.Property)) : string.Empty;
    }

    private static string _DateText(IPropertyValueHolder value)
    {
      // The stored time is read as a Windows file time and shown in local time as dd.MM.yyyy;
      // missing values give an empty string.
      return value.Exists ? String.Format("{0:dd.MM.yyyy}", DateTime.FromFileTime(value.Property.GettVal()).ToLocalTime()) : string.Empty;
    }

    /// <summary>
    /// Метод вызова формы выбора типов документов для отчета.
    /// </summary>
    private void _ActionSelectDocTypes_Perform()
    {
      PerformingDiscipline.DocTypesForm form = new PerformingDiscipline.DocTypesForm(((ISessionHolder)ObjectHolder).Session, SelectedDocTypes);
      // Passes the current selection into the dialog; any result other than OK keeps the previous
      // selection unchanged.
      if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        return;
      SelectedDocTypes = form.SelectedDocTypes;
    }

    /// <summary>
    /// Метод вызова формы выбора сотрудников.
    /// </summary>
    private void _ActionSelectEmployees_Perform()
    {
      EmployeeSelectionForm form = new EmployeeSelectionForm(((ISessionHolder)ObjectHolder).Session, SelectedEmployees);
      // Cancelling keeps the previous employee list; OK replaces it with the dialog's selected
      // items.
      if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        return;
      SelectedEmployees = form.DepartmentControl.SelectedItems;
    }

    /// <summary>
    /// The base control handles the name first; then at most one of the three report actions runs,
    /// and any other name does nothing more here.
    /// </summary>
    public override void ActionPerform(string actionUniqueName)
    {
      base.ActionPerform(actionUniqueName);

      if (actionUniqueName == ActionSelectDocTypesName)
      {
        _ActionSelectDocTypes_Perform();
        return;
      }

      if (actionUniqueName == ActionSelectEmployeesName)
      {
        _ActionSelectEmployees_Perform();
        return;
      }

      if (actionUniqueName == ActionGenerateReportName)
      {
        _ActionGenerateReport_Perform();
        return;
      }
    }
  }
}
