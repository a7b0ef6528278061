using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.EDMS.Plugins.Tests;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportEngine;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.DepartmentImporter.Plugin.Tests;
using JalmeZo.ClientPluginJobs;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Attachment = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using Message = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using RoutesSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using EdmsSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Registration = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.Tests
{
    /// <summary>The client with the business logic, the document routing module (040: the report's category) and the physical person
    /// subsystem, and the reporting plug-in.</summary>
    public sealed class ReportingClient : RoutingClient
    {
        public ReportingClient() : base("Dravodor.JalmeZo.EDMS.Reporting.Plugin")
        {
            // The physical person subsystem gives the outgoing letters report its correspondents' addresses.
            Embedded("Physical person subsystem", "Dravodor.JalmeZo.ExternalModules.PhysicalPerson");
        }
    }

    // The performing-discipline report (127), on a report object of 040's category that holds its Excel template: the report's
    // command fills the template with the employees' tasks of the period and shows it in Excel (the stand-in's window).
    public class ReportingPluginTests : IClassFixture<ReportingClient>
    {
        const string ReportForm = "PerformingDisciplineForm";
        const string GenerateReport = "Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDisciplineForm._ActionGenerateReport";
        // 040's "JalmeZo.EDMS.Performing discipline" (Schemas.Reports.Category.PerformingDiscipline.xml).
        static readonly DS.OID PerformingDiscipline = OIDs.FromString("00000004AC0B2295BD714DFF8F4875738132F33E");

        readonly ReportingClient _Client;

        public ReportingPluginTests(ReportingClient client)
        {
            _Client = client;
        }

        IObjectDataManager Data
        {
            get { return _Client.Session.Session.ObjectDataManager; }
        }

        DS.OID Create(DS.OID parent, DS.TPropertyTag link, DS.OID category, string name, params DS.ObjectProperty[] properties)
        {
            return Data.CreateObject(parent, link, new[]
            {
                ObjectPropertyBuilder.Create(category, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName)
            }.Concat(properties).ToArray());
        }

        /// <summary>An employee (a user of the employee category) named Petrenko Ivan&lt;suffix&gt;; the report lists all employees.</summary>
        DS.OID MakeEmployee(string suffix)
        {
            var users = _Client.Session.Session.AccessControlManager.UserManagment;
            DS.OID employee = users.Create(new UserInfo { Login = "executor" + suffix, FullName = "Executor " + suffix });
            Data.SetProperties(employee, ObjectPropertyBuilder.Create(BL.Employee.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Petrenko", BL.Human.Attributes.LastName.Tag),
                ObjectPropertyBuilder.Create("Ivan" + suffix, BL.Human.Attributes.FisrtName.Tag));
            return employee;
        }

        /// <summary>Opens the report object's window on the report's page and sets the period.</summary>
        IWindowForm Open(DS.OID report)
        {
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, report, null, true));
            _Client.WaitForWindow(window);
            _Client.OnUi(() =>
            {
                System.Windows.Forms.Control form = PluginClient.ShowPage(window, ReportForm);
                PluginClient.Find<DateTimePicker>(form, "_DateTimePickerFrom").Value = DateTime.Now.AddDays(-3);
                PluginClient.Find<DateTimePicker>(form, "_DateTimePickerTo").Value = DateTime.Now.AddDays(1);
            });
            return window;
        }

        /// <summary>Clicks the report's button on the window's tool bar (the form's own commands).</summary>
        void Generate(IWindowForm window)
        {
            PluginClient.WaitUntil(30, () => _Client.OnUi(() => PluginClient.FindItem(window.Form, GenerateReport).Enabled));
            _Client.OnUi(() => PluginClient.FindItem(window.Form, GenerateReport).PerformClick());
        }

        [Fact]
        public void TheReportShowsTheEmployeesOverdueTaskInExcel()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            DS.OID employee = MakeEmployee(suffix);
            DS.OID document = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                RoutesSchema.Document.Category.OID, "Contract " + suffix);
            DS.OID route = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                RoutesSchema.Route.Category.OID, "Route " + suffix);
            // Started two days ago, due an hour later, done 1 day 2 h 5 min 7 s after that.
            DateTime start = DateTime.Now.AddDays(-2), due = start.AddHours(1);
            Create(route, RoutesSchema.Route.Attributes.RoutePoints.Tag, RoutesSchema.RoutePoint.Category.OID, "Task " + suffix,
                ObjectPropertyBuilder.Create(employee, RoutesSchema.RoutePoint.Attributes.Executor.Tag),
                ObjectPropertyBuilder.Create(document, RoutesSchema.RoutePoint.Attributes.LinkedDocument.Tag),
                ObjectPropertyBuilder.Create("Check the contract " + suffix, RoutesSchema.RoutePoint.Attributes.Content.Tag),
                ObjectPropertyBuilder.Create(start, RoutesSchema.RoutePoint.Attributes.StartDate.Tag),
                ObjectPropertyBuilder.Create(due, RoutesSchema.RoutePoint.Attributes.EstimatedFinishDate.Tag),
                ObjectPropertyBuilder.Create(due + new TimeSpan(1, 2, 5, 7), RoutesSchema.RoutePoint.Attributes.FinishDate.Tag));
            // The report object, with its template workbook (title row, the column heads from row 3) attached.
            DS.OID report = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, PerformingDiscipline, "Discipline " + suffix);
            string template = Path.Combine(Path.GetTempPath(), "discipline-" + suffix + ".xlsx");
            ImportFile.Write(template, ("Report", new[] { new[] { "Performing discipline" }, new[] { "" },
                new[] { "Document", "Type", "Content", "Task", "Executor", "Position", "Due", "Done", "Overdue" } }));
            DS.OID file = Data.CreateObject(report, Message.PR_MESSAGE_ATTACHMENTS,
                ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("discipline.xlsx", ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create("discipline.xlsx", Attachment.PR_ATTACH_LONG_FILENAME));
            byte[] body = File.ReadAllBytes(template);
            File.Delete(template);
            using (var stream = Data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
                stream.Write(body, 0, body.Length);

            IWindowForm window = Open(report);
            Form excel = null;
            try
            {
                Generate(window);
                excel = _Client.WaitForForm(f => f.Visible && f.Text == "discipline.xlsx - Excel", 60);
                string[][] rows = _Client.OnUi(() => excel.Controls.Find("Report", true).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>()
                    .Select(row => row.Cells.Cast<DataGridViewCell>().Select(cell => (string)cell.Value).ToArray()).ToArray());
                // The period's title took the template's title; the heads stay, and the tasks follow them.
                Assert.NotEqual("Performing discipline", rows[0][0]);
                Assert.Equal("Document", rows[2][0]);
                string[] task = rows.Single(row => row.Length > 2 && row[2] == "Check the contract " + suffix);
                Assert.Equal(Data.GetIdByOID(document).ToString(), task[0]);
                Assert.Equal("Petrenko Ivan" + suffix, task[4]);
                Assert.Equal("26:05:07", task[8]);
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    if (excel != null) excel.Close();
                    window.Form.Close();
                });
            }
        }

        [Fact]
        public void AReportWithoutItsTemplateShowsTheErrorAndNoWorkbook()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // With no employee at all the report stops earlier, at its own "no employees" error.
            MakeEmployee(suffix);
            DS.OID report = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, PerformingDiscipline, "Discipline " + suffix);
            IWindowForm window = Open(report);
            try
            {
                // 127's text for a report object that holds no files, in the client's error dialog.
                var error = Assert.Throws<InvalidOperationException>(() => Generate(window));
                Assert.Contains("Вложения в отчет не найдены", error.Message);
                Assert.DoesNotContain(_Client.OpenForms(), f => f.Text.EndsWith(" - Excel", StringComparison.Ordinal));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }

        // 096's report categories (Category.Reporting.xml): the executors' statistics by period, an HTML report built from the
        // report object's result.htm template and report.xml settings (no document types: all tasks).
        static readonly DS.OID Statistics = OIDs.FromString("000000040B5A8E3086334370ACB060BF9F2F8F64");

        void Attach(DS.OID report, string name, string text)
        {
            Attach(report, name, System.Text.Encoding.UTF8.GetBytes(text));
        }

        void Attach(DS.OID report, string name, byte[] body)
        {
            DS.OID file = Data.CreateObject(report, Message.PR_MESSAGE_ATTACHMENTS,
                ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(name, Attachment.PR_ATTACH_FILENAME),
                ObjectPropertyBuilder.Create(name, Attachment.PR_ATTACH_LONG_FILENAME));
            using (var stream = Data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
                stream.Write(body, 0, body.Length);
        }

        /// <summary>A report object of 096's category, opened on its form: its generate command's HTML (the form keeps what it
        /// showed in the WebBrowser, which Mono cannot render).</summary>
        string GenerateHtml(DS.OID category, string form, string generate, string name, Dravodor.JalmeZo.ObjectModel.Data.JalmeZoSession user, params (string Name, string Text)[] files)
        {
            DS.OID report = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                category, name);
            foreach (var file in files)
                Attach(report, file.Name, file.Text);
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(user ?? _Client.Session, null, report, null, true));
            var shown = new System.Collections.Generic.List<ToolStripItem>();
            _Client.WaitForWindow(window);
            try
            {
                System.Windows.Forms.Control page = _Client.OnUi(() => PluginClient.ShowPage(window, form));
                // The form saves its object first: the window's status strip shows a progress bar while it saves (037's
                // ObjectHolderEventsHandler), which no one disposes; it is disposed below, while the X display is open (Mono's
                // finalizer of it fails once the display is gone, at the runner's exit).
                _Client.OnUi(() =>
                {
                    StatusStrip strip = PluginClient.CommandsOf(window).MainStatusStrip;
                    if (strip != null)
                        strip.ItemAdded += (sender, e) => { if (e.Item is ToolStripControlHost) shown.Add(e.Item); };
                });
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => PluginClient.FindItem(window.Form, generate).Enabled));
                _Client.OnUi(() => PluginClient.FindItem(window.Form, generate).PerformClick());
                return _Client.OnUi(() => (string)typeof(BaseReport2.BaseReport2).GetField("_LastGeneratedHTML",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page));
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    window.Form.Close();
                    foreach (var item in shown.Distinct()) item.Dispose();
                });
            }
        }

        [Fact]
        public void TheStatisticsByPeriodCountTheDepartmentsOverdueTasks()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            DS.OID department = Data.CreateObject(BL.DepartmentDictionary.Folder.OID, BL.DepartmentDictionary.Attributes.Departments.Tag,
                ObjectPropertyBuilder.Create(BL.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Accounts " + suffix, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(BL.Templates.Department, BL.Department.Attributes.Template.Tag));
            DS.OID employee = MakeEmployee(suffix);
            Data.AddChild(employee, BL.Employee.Attributes.Department.Tag, department);
            DS.OID route = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                RoutesSchema.Route.Category.OID, "Route " + suffix);
            // Two overdue tasks of the department's employee, one of them reported on.
            DateTime start = DateTime.Now.AddHours(-5);
            foreach (bool reported in new[] { true, false })
                Create(route, RoutesSchema.Route.Attributes.RoutePoints.Tag, RoutesSchema.RoutePoint.Category.OID, "Task " + suffix,
                    new[] {
                        ObjectPropertyBuilder.Create(employee, RoutesSchema.RoutePoint.Attributes.Executor.Tag),
                        ObjectPropertyBuilder.Create(start, RoutesSchema.RoutePoint.Attributes.StartDate.Tag),
                        ObjectPropertyBuilder.Create(start.AddHours(1), RoutesSchema.RoutePoint.Attributes.EstimatedFinishDate.Tag)
                    }.Concat(reported ? new[] { ObjectPropertyBuilder.Create(start.AddHours(2), Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE) }
                        : new DS.ObjectProperty[0]).ToArray());

            string html = GenerateHtml(Statistics, "ExecutorsStatisticsByPeriod",
                "BaseReport2.ActionGenerateReport", "Statistics " + suffix, null,
                ("report.xml", "<?xml version=\"1.0\"?><ReportData />"), ("result.htm", "<html><body><p>FROM_DATE - TO_DATE</p><table>TABLE_ROWS</table></body></html>"));

            Assert.Contains("<td><strong>Accounts " + suffix + "</strong></td>" + Environment.NewLine + "<td>1</td>" + Environment.NewLine + "<td>1</td>", html);
            Assert.Contains(string.Format("{0:d}", DateTime.Today), html);
        }

        /// <summary>An employee's session (logged in as him), whose department's citizens' requests folder holds a request by e-mail of today
        /// (and whose outbox, control folder and inbox are the folders given).</summary>
        Dravodor.JalmeZo.ObjectModel.Data.JalmeZoSession ReceptionClerk(string suffix, out DS.OID request, DS.OID? outbox = null, DS.OID? control = null, DS.OID? inbox = null)
        {
            DS.OID folder = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, BL.Folder.Category.OID, "Appeals " + suffix);
            DS.OID department = Data.CreateObject(BL.DepartmentDictionary.Folder.OID, BL.DepartmentDictionary.Attributes.Departments.Tag,
                ObjectPropertyBuilder.Create(BL.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Reception " + suffix, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(BL.Templates.Department, BL.Department.Attributes.Template.Tag),
                ObjectPropertyBuilder.Create(folder, EdmsSchema.PropertyTags.Department_EDMS.CitizenRequestsFolder));
            if (outbox.HasValue)
                Data.SetProperties(department, ObjectPropertyBuilder.Create(outbox.Value, EdmsSchema.PropertyTags.Department_EDMS.OutboxFolder));
            if (control.HasValue)
                Data.SetProperties(department, ObjectPropertyBuilder.Create(control.Value, Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.FoldersInObjects.Control));
            if (inbox.HasValue)
                Data.SetProperties(department, ObjectPropertyBuilder.Create(inbox.Value, EdmsSchema.PropertyTags.Department_EDMS.InboxFolder));
            request = Create(folder, BL.Folder.Attributes.Documents.Tag, RoutesSchema.Document.Category.OID, "Request " + suffix,
                ObjectPropertyBuilder.Create(DateTime.Now, EdmsSchema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION),
                ObjectPropertyBuilder.Create(EdmsSchema.CitizenRequests.RequestForm.ByEmail, EdmsSchema.PropertyTags.CitizensRequests_Request.CitizenRequestForm));
            string login = "clerk" + suffix;
            var users = _Client.Session.Session.AccessControlManager.UserManagment;
            DS.OID clerk = users.Create(new UserInfo { Login = login, FullName = "Clerk " + suffix });
            using (var changer = users.ChangePassword(clerk))
            using (var rsa = new System.Security.Cryptography.RSACryptoServiceProvider())
            {
                rsa.FromXmlString(changer.ScramblingKeyXmlString);
                changer.ScrambledPassword = rsa.Encrypt(System.Text.Encoding.UTF8.GetBytes("Secret-2"), false);
            }
            Data.SetProperties(clerk, ObjectPropertyBuilder.Create(BL.Employee.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID));
            Data.AddChild(clerk, BL.Employee.Attributes.Department.Tag, department);
            return _Client.OnUi(() => PluginClient.Login(global::JalmeZo.ServerHarness.ServerProcess.ConnectionString(global::JalmeZo.ServerHarness.ServerProcess.TcpUrl, login, "Secret-2")));
        }

        [Fact]
        public void TheCitizensAppealsByCodifierCountTheDepartmentsRequestsByForm()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // The employee's department, whose citizens' requests folder holds a request by e-mail on the codifier's subject.
            DS.OID request;
            var session = ReceptionClerk(suffix, out request);
            DS.OID codifier = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, BL.Folder.Category.OID, "Housing " + suffix);
            Data.AddChild(request, EdmsSchema.PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers, codifier);
            try
            {
                string html = GenerateHtml(OIDs.FromString("00000004B2D007C81BEC458BB998701465E40BE4"), "CitizensAppealsByCodifier",
                    "BaseReport2.ActionGenerateReport", "Appeals " + suffix, session,
                    ("report.xml", "<?xml version=\"1.0\"?><ReportData><Groups><ReportGroup Name=\"Social\" ID=\"\"><Items><ReportSubItem Name=\"Housing\" ID=\""
                        + OIDs.ToString(codifier) + "\" /></Items></ReportGroup></Groups></ReportData>"),
                    ("result.htm", "<table>TABLE_ROWS</table>"));
                Assert.Contains("<td>Housing</td>" + Environment.NewLine + "<td>1</td>" + Environment.NewLine + "<td>0</td>", html);
                Assert.Contains("<td><strong>Social</strong></td>" + Environment.NewLine + "<td>1</td>", html);
            }
            finally
            {
                _Client.OnUi(() => session.Dispose());
            }
        }

        [Fact]
        public void TheDovidka2020CountsTheDepartmentsRequestByMailInItsWorkbook()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // The employee's department's request of today, by e-mail: the form whose codifier (1.1) is the workbook's "by mail" row.
            DS.OID request;
            var session = ReceptionClerk(suffix, out request);
            Data.SetProperties(EdmsSchema.CitizenRequests.RequestForm.ByEmail, ObjectPropertyBuilder.Create("1.1", EdmsSchema.PropertyTags.CitizensRequests_Codifier.Codifier));
            // 096's "Phisical persons request.Dovidka 2020".
            DS.OID report = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                OIDs.FromString("00000004991443F79A0A47868A1DC7663C2D54F9"), "Dovidka " + suffix);
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(session, null, report, null, true));
            _Client.WaitForWindow(window);
            Form excel = null;
            try
            {
                System.Windows.Forms.Control form = _Client.OnUi(() => PluginClient.ShowPage(window, "ReportForm"));
                _Client.OnUi(() =>
                {
                    PluginClient.Find<DateTimePicker>(form, "_DateTimePickerFrom").Value = DateTime.Today.AddDays(-3);
                    PluginClient.Find<DateTimePicker>(form, "_DateTimePickerTo").Value = DateTime.Today.AddDays(1);
                });
                _Client.TakeShownMessages();
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => PluginClient.FindItem(window.Form, "ActionGenerateReport_CN_CitizenRequests2020").Enabled));
                _Client.OnUi(() => PluginClient.FindItem(window.Form, "ActionGenerateReport_CN_CitizenRequests2020").PerformClick());
                // The form fills the template workbook and shows it in Excel's window; its release of Excel as a COM object then fails
                // (the stand-in is none), which the form reports as its error.
                var errors = new System.Collections.Generic.List<string>();
                PluginClient.WaitUntil(60, () => { errors.AddRange(_Client.TakeShownErrors()); return errors.Count > 0; });
                Assert.Contains("Value must be a Com object", Assert.Single(errors));
                // The first sheet's row 9 (by mail) counts the request in column C; row 6 holds the period.
                excel = _Client.WaitForForm(f => f.Text == "zvit_kmu_zver.xls - Excel", 30);
                string[][] rows = _Client.OnUi(() => excel.Controls.OfType<TabControl>().Single().TabPages[0].Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>()
                    .Select(row => row.Cells.Cast<DataGridViewCell>().Select(cell => Convert.ToString(cell.Value)).ToArray()).ToArray());
                Assert.Equal("Від громадян поштою", rows[8][1]);
                Assert.Equal("1", rows[8][2]);
                Assert.Equal(string.Format("{0:dd.MM.yyyy}", DateTime.Today.AddDays(-3)), rows[5][4]);
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    if (excel != null) excel.Close();
                    window.Form.Close();
                    session.Dispose();
                });
            }
        }

        [Fact]
        public void TheOutgoingLettersReportWithNoLettersAnswersNoRecords()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // 096's "Outgoing letters" report, naming its layout among its files (the administrator has no department, whose outbox
            // the form would take as the letters' folder, so no folder holds letters).
            DS.OID report = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.OutgoingLetters.Category.OID, "Letters " + suffix,
                ObjectPropertyBuilder.Create("letters.rdlc", Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.OutgoingLetters.Category.Attributes.RdlcFileForReport.Tag));
            Attach(report, "letters.rdlc", "<Report xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition\"><DataSets><DataSet Name=\"Dravodor_JalmeZo_EDMS_Reporting_OutgoingLetters_OutgoingLetter\" /></DataSets></Report>");
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, report, null, true));
            _Client.WaitForWindow(window);
            try
            {
                _Client.OnUi(() => PluginClient.ShowPage(window, "OutgoingLettersForm"));
                _Client.TakeShownMessages();
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => PluginClient.FindItem(window.Form, "OutgoingLettersForm.ActionGenerateReport").Enabled));
                _Client.OnUi(() => PluginClient.FindItem(window.Form, "OutgoingLettersForm.ActionGenerateReport").PerformClick());
                string[] shown = null;
                PluginClient.WaitUntil(30, () => (shown = _Client.TakeShownMessages()).Length > 0);
                Assert.Contains("По данному запросу не найдено ни одной записи", Assert.Single(shown));
                Assert.Empty(_Client.TakeShownErrors());
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }

        [Fact]
        public void TheOutgoingLettersReportListsTheDepartmentsLetterWithItsCorrespondentsAddress()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // An employee whose department's outbox holds a letter of today to a citizen (032's physical person) with his address.
            DS.OID outbox = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, BL.Folder.Category.OID, "Outbox " + suffix);
            DS.OID request;
            var session = ReceptionClerk(suffix, out request, outbox);
            DS.OID settlement = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, BL.Folder.Category.OID, "Poltava " + suffix);
            DS.OID person = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PhysicalPerson.Category.OID, "Shevchenko Taras " + suffix,
                ObjectPropertyBuilder.Create(settlement, Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.Settlement),
                ObjectPropertyBuilder.Create("B", Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.Building),
                ObjectPropertyBuilder.Create("36000", Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.PostIndex));
            Create(outbox, BL.Folder.Attributes.Documents.Tag, RoutesSchema.Document.Category.OID, "Answer " + suffix,
                ObjectPropertyBuilder.Create("Out-" + suffix, EdmsSchema.PropertyTags.CA_OutgoingLetter.PR_REGNUMBER),
                ObjectPropertyBuilder.Create(DateTime.Now, EdmsSchema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DATE_CREATION),
                ObjectPropertyBuilder.Create("On the housing " + suffix, EdmsSchema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DOCUMENT_CONTENT),
                ObjectPropertyBuilder.Create(new[] { person }, EdmsSchema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS_PHYSICAL));
            // 096's "Outgoing letters" report, naming its layout (096's OutgoingLetters.rdlc) attached to it.
            DS.OID report = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                EdmsSchema.Reporting.OutgoingLetters.Category.OID, "Letters " + suffix,
                ObjectPropertyBuilder.Create("OutgoingLetters.rdlc", EdmsSchema.Reporting.OutgoingLetters.Category.Attributes.RdlcFileForReport.Tag));
            using (var layout = typeof(EdmsSchema.PropertyTags).Assembly.GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.OutgoingLetters.rdlc"))
                Attach(report, "OutgoingLetters.rdlc", new StreamReader(layout).ReadToEnd());
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(session, null, report, null, true));
            _Client.WaitForWindow(window);
            try
            {
                System.Windows.Forms.Control form = _Client.OnUi(() => PluginClient.ShowPage(window, "OutgoingLettersForm"));
                _Client.TakeShownMessages();
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => PluginClient.FindItem(window.Form, "OutgoingLettersForm.ActionGenerateReport").Enabled));
                _Client.OnUi(() => PluginClient.FindItem(window.Form, "OutgoingLettersForm.ActionGenerateReport").PerformClick());
                Assert.Empty(_Client.TakeShownMessages());
                Assert.Empty(_Client.TakeShownErrors());

                var letter = Assert.Single(ViewerRows(form));
                Assert.Equal("Out-" + suffix, letter["Index"]);
                Assert.Equal("On the housing " + suffix, letter["Content"]);
                Assert.Equal("Shevchenko Taras " + suffix, letter["KorrespondentPhysical"]);
                // The report asks for the settlement, region and post index (not the building).
                Assert.Equal("Poltava " + suffix + ", 36000", letter["KorrespondentPhysicalAddress"]);
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    window.Form.Close();
                    session.Dispose();
                });
            }
        }

        [Fact]
        public void ANewClassificationReportHoldsItsTemplate()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // A new report of 096's "Classification reports by type", made in its window and saved as the user saves it.
            Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder report = null;
            IWindowForm window = _Client.OnUi(() =>
            {
                var session = _Client.Session;
                using (var root = session.OpenObject(ObjectsSchema.Objects.RootObjectOID))
                {
                    var created = session.ViewSite.CreateFormManager().CreateNewForm(root, root.Category[ObjectsSchema.PropertyTags.ObjectHierarchy],
                        session.CategoriesManager.GetCategories(new[] { EdmsSchema.Reporting.ClassificationReportsByType.Category.OID })[0], null, false, out report);
                    created.Show();
                    return created;
                }
            });
            _Client.WaitForWindow(window);
            try
            {
                _Client.OnUi(() => PluginClient.Find<TextBox>(PluginClient.ShowPage(window, "ClassificationReportsByType"), "_NameTextBox").Text = "Classification " + suffix);
                _Client.PerformWhenEnabled(window, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionSaveObject);
                // Its template: the plug-in's XSL, attached to the report, which turns the report's XML into its table.
                DS.OID[] files = null;
                PluginClient.WaitUntil(30, () => (files = Data.GetChildren(new[] { report.Id }, new[] { Message.PR_MESSAGE_ATTACHMENTS }, new DS.TableRestriction())).Length > 0);
                byte[] template = Assert.Single(Data.GetProperties(Assert.Single(files), Attachment.PR_ATTACH_DATA_BIN)).Value.GetbinVal();
                var xsl = new System.Xml.Xsl.XslCompiledTransform();
                xsl.Load(System.Xml.XmlReader.Create(new MemoryStream(template)));
                var html = new StringWriter();
                xsl.Transform(System.Xml.XmlReader.Create(new StringReader("<Report><ReportData number=\"1\" displayName=\"Social\" value=\"2\" isBold=\"true\" /><Total groupID=\"Total\" totalCount=\"2\" /></Report>")), null, html);
                Assert.Contains("<td><b>Social</b></td>", html.ToString());
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }

        /// <summary>The rows a report's viewer shows (the ReportViewer stand-in's grid), each by its columns' field names.</summary>
        System.Collections.Generic.Dictionary<string, string>[] ViewerRows(System.Windows.Forms.Control form)
        {
            return _Client.OnUi(() => PluginClient.Find<Microsoft.Reporting.WinForms.ReportViewer>(form, "_ReportViewer").Controls.OfType<DataGridView>().Single()
                .Rows.Cast<DataGridViewRow>().Select(row => row.Cells.Cast<DataGridViewCell>().ToDictionary(
                    cell => cell.OwningColumn.DataPropertyName, cell => Convert.ToString(cell.Value))).ToArray());
        }

        [Fact]
        public void TheReportOnControlListsTheDepartmentsControlledTask()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // A department with its folders of tasks on control and to control; the first holds an employee's task on a letter, due today.
            DS.OID control = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, BL.Folder.Category.OID, "On control " + suffix);
            DS.OID toControl = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, BL.Folder.Category.OID, "To control " + suffix);
            DS.OID department = Data.CreateObject(BL.DepartmentDictionary.Folder.OID, BL.DepartmentDictionary.Attributes.Departments.Tag,
                ObjectPropertyBuilder.Create(BL.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create("Control office " + suffix, ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(BL.Templates.Department, BL.Department.Attributes.Template.Tag),
                ObjectPropertyBuilder.Create(control, Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.FoldersInObjects.Control),
                ObjectPropertyBuilder.Create(toControl, Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.FoldersInObjects.ToControl));
            DS.OID employee = MakeEmployee(suffix);
            DS.OID letter = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, RoutesSchema.Document.Category.OID, "Letter " + suffix,
                ObjectPropertyBuilder.Create("R-" + suffix, EdmsSchema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER));
            Create(control, BL.Folder.Attributes.Documents.Tag, RoutesSchema.RoutePoint.Category.OID, "Task " + suffix,
                ObjectPropertyBuilder.Create(employee, RoutesSchema.RoutePoint.Attributes.Executor.Tag),
                ObjectPropertyBuilder.Create(letter, RoutesSchema.RoutePoint.Attributes.LinkedDocument.Tag),
                ObjectPropertyBuilder.Create(DateTime.Today.AddHours(12), RoutesSchema.RoutePoint.Attributes.EstimatedFinishDate.Tag));
            DS.OID report = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                OIDs.FromString("00000004E1A9E714B2AD4E97BEAF2917037ED711"), "On control " + suffix);
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, report, null, true));
            _Client.WaitForWindow(window);
            try
            {
                System.Windows.Forms.Control form = _Client.OnUi(() => PluginClient.ShowPage(window, "ReportOnControl"));
                _Client.OnUi(() =>
                {
                    PluginClient.Find<DateTimePicker>(form, "_DateTimeBegin").Value = DateTime.Today.AddDays(-3);
                    PluginClient.Find<DateTimePicker>(form, "_DateTimeEnd").Value = DateTime.Today.AddDays(3);
                });
                // The departments' dialog: the department checked in the dictionary's tree, then OK.
                var chosen = _Client.BeginOnUi(() => PluginClient.FindItem(window.Form, "ReportOnControl._ActionSelectDepartments").PerformClick());
                Form dialog = _Client.WaitForForm<ReportOnControl.SelectDepartmentsForm>(30, chosen);
                PluginClient.WaitUntil(30, () => _Client.OnUi(() =>
                {
                    var nodes = new System.Collections.Generic.List<TreeNode>();
                    var pending = new System.Collections.Generic.Queue<TreeNodeCollection>();
                    pending.Enqueue(PluginClient.Find<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectsTreeViewControl>(dialog, "_ObjectContainerControl").TreeView.Nodes);
                    while (pending.Count > 0)
                        foreach (TreeNode node in pending.Dequeue())
                        {
                            var objectNode = node as Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree.ObjectTreeNode;
                            if (objectNode != null && OIDs.EqualityComparer.Instance.Equals(objectNode.Object.Id, department))
                            {
                                node.Checked = true;
                                return true;
                            }
                            node.Expand();
                            pending.Enqueue(node.Nodes);
                        }
                    return false;
                }));
                _Client.OnUi(() => PluginClient.Find<Button>(dialog, "_OKButton").PerformClick());
                PluginClient.WaitUntil(30, () => !_Client.OnUi(() => dialog.Visible));
                _Client.TakeShownMessages();
                _Client.OnUi(() => PluginClient.FindItem(window.Form, "ReportOnControl._ActionGeneratorReport").PerformClick());
                Assert.Empty(_Client.TakeShownMessages());

                var row = Assert.Single(ViewerRows(form));
                Assert.Equal("Executor " + suffix, row["SupervisoryPerson"]);
                Assert.StartsWith("R-" + suffix, row["IndexDataOfDocument"]);
                Assert.Equal(DateTime.Today.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern), row["PlanedData"]);
                // The layout the form names (its embedded .rdlc) holds the data set of these rows.
                Assert.Contains("Dravodor_JalmeZo_EDMS_Reporting_ReportOnControl_FormReport_ControlInformation",
                    _Client.OnUi(() => PluginClient.Find<Microsoft.Reporting.WinForms.ReportViewer>(form, "_ReportViewer").LocalReport.ReportDefinition));
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }

        [Fact]
        public void TheExecutionControlReportWritesTheEmployeesControlledTaskIntoItsWordTemplate()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // The employee's department's control folder; the report object (096's custom script report) holds Template.doc, a
            // .docx package with the Author bookmark and table 1: its heads and the pattern row.
            DS.OID control = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, BL.Folder.Category.OID, "On control " + suffix);
            DS.OID request;
            var session = ReceptionClerk(suffix, out request, null, control);
            DS.OID letter = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, RoutesSchema.Document.Category.OID, "Letter " + suffix);
            Create(control, BL.Folder.Attributes.Documents.Tag, RoutesSchema.RoutePoint.Category.OID, "Task " + suffix,
                ObjectPropertyBuilder.Create(session.ActAsUserOID, RoutesSchema.RoutePoint.Attributes.Executor.Tag),
                ObjectPropertyBuilder.Create(letter, RoutesSchema.RoutePoint.Attributes.LinkedDocument.Tag),
                ObjectPropertyBuilder.Create("Answer the letter " + suffix, RoutesSchema.RoutePoint.Attributes.Content.Tag),
                ObjectPropertyBuilder.Create(DateTime.Today.AddHours(12), RoutesSchema.RoutePoint.Attributes.EstimatedFinishDate.Tag));
            var template = new NPOI.XWPF.UserModel.XWPFDocument();
            var title = template.CreateParagraph().GetCTP();
            title.AddNewBookmarkStart().name = "Author";
            title.GetBookmarkStartArray(0).id = "0";
            title.AddNewBookmarkEnd().id = "0";
            var table = template.CreateTable(2, 9);
            table.GetRow(0).GetCell(0).SetText("Document");
            table.GetRow(1).GetCell(0).SetText("pattern");
            DS.OID report = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                OIDs.FromString("00000004FE39C2C19D6245E5B42F1787426062B7"), "Execution control " + suffix);
            using (var stream = new MemoryStream())
            {
                template.Write(stream);
                Attach(report, "Template.doc", stream.ToArray());
            }
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(session, null, report, null, true));
            _Client.WaitForWindow(window);
            try
            {
                _Client.OnUi(() => PluginClient.ShowPage(window, "ExecutionControlDocumentsForm"));
                string generate = "Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutionControlDocuments._ActionGenerateReport";
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => PluginClient.FindItem(window.Form, generate).Enabled));
                DateTime started = DateTime.Now.AddSeconds(-1);
                // The form fills the template and makes Word visible, which saves it; its release of Word as a COM object then fails
                // (the stand-in is none), which the command throws.
                var error = Assert.Throws<InvalidOperationException>(() => _Client.OnUi(() => PluginClient.FindItem(window.Form, generate).PerformClick()));
                Assert.Contains("Value must be a Com object", error.Message);
                string saved = Directory.GetFiles(Path.Combine(Path.GetTempPath(), "Dravodor-On-Line", "EDMSReporting"), "Template.doc", SearchOption.AllDirectories)
                    .Single(file => File.GetLastWriteTime(file) >= started);
                using (var stream = File.OpenRead(saved))
                {
                    var document = new NPOI.XWPF.UserModel.XWPFDocument(stream);
                    Assert.Equal(_Client.Session.GetObjectDisplayName(session.ActAsUserOID), document.Paragraphs[0].Text);
                    // The pattern row gave way to the task's row.
                    var rows = document.Tables[0].Rows;
                    Assert.Equal(2, rows.Count);
                    Assert.Equal("Document", rows[0].GetCell(0).GetText());
                    Assert.Equal("Letter " + suffix, rows[1].GetCell(0).GetText());
                    Assert.Equal(_Client.Session.GetObjectDisplayName(session.ActAsUserOID) + " " + DateTime.Today.ToString("dd.MM.yyyy"), rows[1].GetCell(2).GetText());
                    Assert.Equal("Answer the letter " + suffix, rows[1].GetCell(4).GetText());
                }
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    window.Form.Close();
                    session.Dispose();
                });
            }
        }

        [Fact]
        public void TheQuarterlyReportCountsTheDepartmentsRequestByMail()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            DS.OID request;
            var session = ReceptionClerk(suffix, out request);
            // 096's "Phisical persons request (Advanced)", the quarterly report's category.
            DS.OID report = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                OIDs.FromString("0000000410CBBF8475E94439B25C8A15651B1A9A"), "Quarter " + suffix);
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(session, null, report, null, true));
            _Client.WaitForWindow(window);
            try
            {
                System.Windows.Forms.Control form = _Client.OnUi(() => PluginClient.ShowPage(window, "QuarterlyReport"));
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => PluginClient.FindItem(window.Form, "QuarterlyReport.ActionGenerateReport").Enabled));
                _Client.OnUi(() => PluginClient.FindItem(window.Form, "QuarterlyReport.ActionGenerateReport").PerformClick());

                var row = Assert.Single(ViewerRows(form));
                Assert.Equal("1", row["ReceivedMail"]);
                Assert.Equal("1", row["AllAppealsInFormArrivals"]);
                Assert.Contains("QuarterlyReportDataSet",
                    _Client.OnUi(() => PluginClient.Find<Microsoft.Reporting.WinForms.ReportViewer>(form, "_ReportViewer").LocalReport.ReportDefinition));
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    window.Form.Close();
                    session.Dispose();
                });
            }
        }

        [Fact]
        public void TheQuarterlyReportCountsAMediaRequestInItsCodeAndInTheInformationPolicyTotal()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            DS.OID request;
            var session = ReceptionClerk(suffix, out request);
            // The request is coded under the media (codifier "162").
            DS.OID codifier = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, BL.Folder.Category.OID, "Media " + suffix,
                ObjectPropertyBuilder.Create("162", EdmsSchema.PropertyTags.CitizensRequests_ViewDictionary_Codifier.Codifier));
            Data.AddChild(request, EdmsSchema.PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers, codifier);
            DS.OID report = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                OIDs.FromString("0000000410CBBF8475E94439B25C8A15651B1A9A"), "Quarter " + suffix);
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(session, null, report, null, true));
            _Client.WaitForWindow(window);
            try
            {
                System.Windows.Forms.Control form = _Client.OnUi(() => PluginClient.ShowPage(window, "QuarterlyReport"));
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => PluginClient.FindItem(window.Form, "QuarterlyReport.ActionGenerateReport").Enabled));
                _Client.OnUi(() => PluginClient.FindItem(window.Form, "QuarterlyReport.ActionGenerateReport").PerformClick());

                object codes = _Client.OnUi(() => ((BindingSource)PluginClient.Find<Microsoft.Reporting.WinForms.ReportViewer>(form, "_ReportViewer")
                    .LocalReport.DataSources["AdditionalQuaterlyDocumentDataSet"].Value)[0]);
                Assert.Equal("1", codes.GetType().GetProperty("Field_162").GetValue(codes));
                Assert.Equal("1", codes.GetType().GetProperty("Field_160").GetValue(codes));
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    window.Form.Close();
                    session.Dispose();
                });
            }
        }

        [Fact]
        public void TheReceivedPhysicalPersonsReportCountsARequestByItsAuthorsSocialStatus()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // A request of today in a folder of its own, whose author (032's physical person) is a senior (the status object, which the
            // subsystem's schema here leaves out, made under its identifier).
            var status = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.Status.Objects.SeniorsOID;
            if (!Data.GetExistance(status))
                Data.CreateObjectWithOID(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, status,
                    ObjectPropertyBuilder.Create(BL.Folder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                    ObjectPropertyBuilder.Create("Seniors", ObjectsSchema.PropertyTags.DisplayName));
            DS.OID folder = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, BL.Folder.Category.OID, "Appeals " + suffix);
            DS.OID person = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PhysicalPerson.Category.OID, "Shevchenko Taras " + suffix,
                ObjectPropertyBuilder.Create(new[] { status },
                    Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.Status));
            Create(folder, BL.Folder.Attributes.Documents.Tag, RoutesSchema.Document.Category.OID, "Request " + suffix,
                ObjectPropertyBuilder.Create(DateTime.Now, EdmsSchema.PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION),
                ObjectPropertyBuilder.Create(person, EdmsSchema.PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR));
            // The report's builder over that folder (this year and the next), as the report's form starts it: the form is a settings form,
            // which this client opens in no window.
            const string Report = "Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport.";
            var plugin = typeof(Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport.ReceivedPhisicalPersonsRequest).Assembly;
            object queries = plugin.GetType(Report + "DocumentQueries").GetConstructors().Single()
                .Invoke(new object[] { _Client.Session.Session, DateTime.Now.Year, DateTime.Now.Year + 1, false, new DS.TPropertyTag() });
            queries.GetType().GetProperty("SourceFolderIDs").SetValue(queries, new[] { folder });
            object builder = _Client.OnUi(() =>
            {
                object built = plugin.GetType(Report + "ReceivedPhisicalPersonsRequestBuilder").GetConstructors().Single().Invoke(new object[] { _Client.Session.Session, queries,
                    new Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport.ReceivedPhisicalPersonsRequest() });
                built.GetType().GetMethod("Build").Invoke(built, null);
                return built;
            });

            var seniors = ((System.Collections.Generic.List<Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport.FieldSetting.ReportData>)
                builder.GetType().GetProperty("ResultReportDatas").GetValue(builder)).First(data => data.GroupID == "BySocialState");
            Assert.Equal(1, seniors.FirstYearValue);
            Assert.Equal(0, seniors.SecondYearValue);
            var headings = (System.Collections.Generic.List<Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport.FieldSetting.ReportSettings>)
                builder.GetType().GetProperty("ResultReportSettings").GetValue(builder);
            Assert.Equal("By social state", headings.Single(heading => heading.GroupID == "BySocialState").DisplayName);
        }

        [Fact]
        public void TheApprovalReportListsTheDocumentsApprover()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // A letter whose route holds an employee's approval point (040's Approval point), and a report object of 096's "Approval Report".
            DS.OID employee = MakeEmployee(suffix);
            DS.OID letter = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, RoutesSchema.Document.Category.OID, "Letter " + suffix,
                ObjectPropertyBuilder.Create("L-" + suffix, EdmsSchema.PropertyTags.CA_OutgoingLetter.PR_REGNUMBER));
            DS.OID route = Create(letter, RoutesSchema.Document.Attributes.Routes.Tag, RoutesSchema.Route.Category.OID, "Route " + suffix);
            Create(route, RoutesSchema.Route.Attributes.RoutePoints.Tag, EdmsSchema.Approval.EDMS_Approval.Category.OID, "Approval " + suffix,
                ObjectPropertyBuilder.Create(employee, RoutesSchema.RoutePoint.Attributes.Executor.Tag),
                ObjectPropertyBuilder.Create(DateTime.Now.AddHours(-1), RoutesSchema.RoutePoint.Attributes.StartDate.Tag));
            DS.OID report = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                OIDs.FromString("00000004B9B90EE52BF4461AB8200B6DD4707858"), "Approval sheet " + suffix);
            Form shown = null;
            try
            {
                // The letter's report command: the client's report viewer opens the report object's window on the letter.
                _Client.OnUi(() =>
                {
                    var viewer = _Client.Session.ViewSite.BusinessLogic.CreateReportViewer(_Client.Session);
                    viewer.ReportMode = ReportModeEnum.Print;
                    viewer.ReportTemplateOID = report;
                    viewer.SourceDataObject = _Client.Session.OpenObject(letter);
                    viewer.DoReport();
                });
                shown = _Client.WaitForForm(f => f.Visible && f.Controls.Find("ReportApproval", true).Length > 0, 30);
                // Its page brought to the front (as the user clicks its tab): the form makes the report as it loads.
                System.Windows.Forms.Control form = _Client.OnUi(() =>
                {
                    System.Windows.Forms.Control found = shown.Controls.Find("ReportApproval", true)[0], page = found;
                    while (page != null && !(page is TabPage)) page = page.Parent;
                    if (page != null) ((TabControl)page.Parent).SelectedTab = (TabPage)page;
                    return found;
                });
                PluginClient.WaitUntil(30, () => ViewerRows(form).Length > 0);
                var document = Assert.Single(ViewerRows(form));
                Assert.Equal("№ L-" + suffix, document["PR_REGNUMBER"]);
                var approvers = _Client.OnUi(() => ((BindingSource)PluginClient.Find<Microsoft.Reporting.WinForms.ReportViewer>(form, "_ReportViewer")
                    .LocalReport.DataSources.Cast<Microsoft.Reporting.WinForms.ReportDataSource>().Single(source => source.Name == "ApprovalDocumentTableDataSet").Value)
                    .List.Cast<object>().Select(row => (string)row.GetType().GetProperty("Name").GetValue(row)).ToArray());
                Assert.Equal(new[] { "Executor " + suffix }, approvers);
                Assert.Contains("ApprovalDocumentTableDataSet",
                    _Client.OnUi(() => PluginClient.Find<Microsoft.Reporting.WinForms.ReportViewer>(form, "_ReportViewer").LocalReport.ReportDefinition));
            }
            finally
            {
                _Client.OnUi(() => { if (shown != null) shown.Close(); });
            }
        }

        // 096's base category of the document types that the executors' reports count (Category.Reporting.xml).
        static readonly DS.OID ReportedDocument = OIDs.FromString("000000043AC0273FE3784EF5BF8F6D667A16811B");

        /// <summary>Opens an executors' report's fixed object (096's, with its layouts attached, as the EDMS module deploys them) on
        /// its form, takes the reported document type in the document types dialog, generates the report and gives its form.</summary>
        System.Windows.Forms.Control GenerateExecutorsReport(DS.OID report, string form, out IWindowForm window)
        {
            IWindowForm opened = window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, report, null, true));
            _Client.WaitForWindow(window);
            System.Windows.Forms.Control page = _Client.OnUi(() => PluginClient.ShowPage(opened, form));
            _Client.OnUi(() =>
            {
                PluginClient.Find<DateTimePicker>(page, "_DateTimePickerBeginOfPeriod").Value = DateTime.Today.AddDays(-3);
                PluginClient.Find<DateTimePicker>(page, "_DateTimePickerEndOfPeriod").Value = DateTime.Today.AddDays(1);
            });
            // The document types dialog offers the reported document type (a category of the base): it is checked, then OK.
            var chosen = _Client.BeginOnUi(() => PluginClient.FindItem(opened.Form, "BaseExecutorsReportForm._ActionSelectDocTypes_ParamsForm").PerformClick());
            Form dialog = _Client.WaitForForm<DocTypesForm>(30, chosen);
            var types = _Client.OnUi(() => PluginClient.Find<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl>(dialog, "_ObjectContainerControl"));
            PluginClient.WaitUntil(30, () => _Client.OnUi(() => types.DataGridView.Rows.Cast<DataGridViewRow>().Any(row =>
                row.Cells.Cast<DataGridViewCell>().Any(cell => Convert.ToString(cell.FormattedValue) == "Reported document"))));
            _Client.OnUi(() =>
            {
                ((Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionProvider)types.ColumnValueProvider).SetSelection(new[] { ReportedDocument });
                PluginClient.Find<Button>(dialog, "_OKButton").PerformClick();
            });
            PluginClient.WaitUntil(30, () => !_Client.OnUi(() => dialog.Visible));
            _Client.TakeShownMessages();
            _Client.OnUi(() => PluginClient.FindItem(opened.Form, "BaseExecutorsReportForm._ActionGenerateReport_ParamsForm").PerformClick());
            Assert.Empty(_Client.TakeShownMessages());
            Assert.Empty(_Client.TakeShownErrors());
            return page;
        }

        [Fact]
        public void TheExecutorsReportsListTheEmployeesTaskOnARegisteredDocument()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // A document of the reported type registered an hour ago, whose route holds the employee's execution task, due in two days.
            DS.OID employee = MakeEmployee(suffix);
            DateTime registered = DateTime.Now.AddHours(-1);
            DS.OID document = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, ReportedDocument, "Letter " + suffix,
                ObjectPropertyBuilder.Create("In-" + suffix, Registration.RegistrationRecord.Attributes.RegNumber.Tag),
                ObjectPropertyBuilder.Create(registered, Registration.RegistrationRecord.Attributes.RegDate.Tag),
                ObjectPropertyBuilder.Create("Supply of paper " + suffix, EdmsSchema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT));
            Create(document, Registration.Document.Attributes.RegistrationRecords.Tag, Registration.RegistrationRecord.Category.OID, "Registration " + suffix,
                ObjectPropertyBuilder.Create("In-" + suffix, Registration.RegistrationRecord.Attributes.RegNumber.Tag),
                ObjectPropertyBuilder.Create(registered, Registration.RegistrationRecord.Attributes.RegDate.Tag));
            DS.OID route = Create(document, RoutesSchema.Document.Attributes.Routes.Tag, RoutesSchema.Route.Category.OID, "Route " + suffix);
            // 040's execution point with auto closing, one of the reports' execution point categories.
            Create(route, RoutesSchema.Route.Attributes.RoutePoints.Tag, OIDs.FromString("00000004496ED7A18FE449919D4815AA48E9C333"), "Task " + suffix,
                ObjectPropertyBuilder.Create(employee, RoutesSchema.RoutePoint.Attributes.Executor.Tag),
                ObjectPropertyBuilder.Create(document, RoutesSchema.RoutePoint.Attributes.LinkedDocument.Tag),
                ObjectPropertyBuilder.Create("Answer the letter " + suffix, RoutesSchema.RoutePoint.Attributes.Content.Tag),
                ObjectPropertyBuilder.Create(registered, RoutesSchema.RoutePoint.Attributes.StartDate.Tag),
                ObjectPropertyBuilder.Create(DateTime.Now.AddDays(2), RoutesSchema.RoutePoint.Attributes.EstimatedFinishDate.Tag));
            string executor = "Executor " + suffix;
            Func<System.Collections.Generic.Dictionary<string, string>, bool> mine = row => row.ContainsKey("Name") && row["Name"] == executor;
            IWindowForm window = null;
            try
            {
                // The count: one row an executor, his task counted.
                var form = GenerateExecutorsReport(EdmsSchema.Reporting.ExecutorsDocumentsCount.Object.Id, "ExecutorsDocumentsForm2", out window);
                Assert.Equal("1", ViewerRows(form).Single(mine)["DocumentsCount"]);
                _Client.OnUi(() => window.Form.Close());

                // The detail: the executor's tasks by status (TasksMainReport), the task's document under its status (TasksReport).
                form = GenerateExecutorsReport(EdmsSchema.Reporting.ExecutorsDocumentsCountDetail.Object.Id, "ExecutorsDocumentsDetailForm", out window);
                Assert.Equal("1", ViewerRows(form).Single(mine)["DocumentsCount"]);
                var task = Assert.Single(SubreportRows(form, "TasksReport"), row => (string)row.GetType().GetProperty("ResolutionContent").GetValue(row) == "Answer the letter " + suffix);
                Assert.Equal("In-" + suffix, task.GetType().GetProperty("IndexIncoming").GetValue(task));
                Assert.Equal("Supply of paper " + suffix, task.GetType().GetProperty("DocumentContent").GetValue(task));
                _Client.OnUi(() => window.Form.Close());

                // The reminder (its default type): the task due within its term of 7 days, under its executor.
                form = GenerateExecutorsReport(EdmsSchema.Reporting.ExecutorsDocumentsCountReminder.Object.Id, "BaseExecutorsReportForm", out window);
                task = Assert.Single(SubreportRows(form, "TasksReport"), row => (string)row.GetType().GetProperty("ResolutionContent").GetValue(row) == "Answer the letter " + suffix);
                Assert.Equal(DateTime.Now.AddDays(2).ToShortDateString(), task.GetType().GetProperty("PlannedDate").GetValue(task));
            }
            finally
            {
                _Client.OnUi(() => { if (window != null) window.Form.Close(); });
            }
        }

        /// <summary>A legacy text form field of the name in the paragraph, as Word writes it: begin (with its form field data), the
        /// FORMTEXT instruction, separate, the blank result, end.</summary>
        static void FormField(NPOI.XWPF.UserModel.XWPFParagraph paragraph, string name)
        {
            var begin = paragraph.CreateRun().GetCTR().AddNewFldChar();
            begin.fldCharType = NPOI.OpenXmlFormats.Wordprocessing.ST_FldCharType.begin;
            begin.ffData = new NPOI.OpenXmlFormats.Wordprocessing.CT_FFData
            {
                Items = new object[] { new NPOI.OpenXmlFormats.Wordprocessing.CT_FFName { val = name }, new NPOI.OpenXmlFormats.Wordprocessing.CT_FFTextInput() },
                ItemsElementName = new[] { NPOI.OpenXmlFormats.Wordprocessing.FFDataItemsType.name, NPOI.OpenXmlFormats.Wordprocessing.FFDataItemsType.textInput }
            };
            paragraph.CreateRun().GetCTR().AddNewInstrText().Value = " FORMTEXT ";
            paragraph.CreateRun().GetCTR().AddNewFldChar().fldCharType = NPOI.OpenXmlFormats.Wordprocessing.ST_FldCharType.separate;
            paragraph.CreateRun().SetText("     ");
            paragraph.CreateRun().GetCTR().AddNewFldChar().fldCharType = NPOI.OpenXmlFormats.Wordprocessing.ST_FldCharType.end;
        }

        [Fact]
        public void TheIncomingLetterReportFillsItsWordFormWithTheLetterAndItsTask()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // A letter (a document with 040's tasks panel) and an employee's task on it, due in two days.
            DS.OID employee = MakeEmployee(suffix);
            DS.OID letter = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                OIDs.FromString("0000000444DE06CE36A74AF0BC9D7B5CE57D02D5"), "Letter " + suffix,
                ObjectPropertyBuilder.Create("In-" + suffix, EdmsSchema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER),
                ObjectPropertyBuilder.Create(DateTime.Today.AddHours(12), EdmsSchema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION),
                ObjectPropertyBuilder.Create("Supply of paper " + suffix, EdmsSchema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT));
            Create(letter, EdmsSchema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION, RoutesSchema.RoutePoint.Category.OID, "Task " + suffix,
                ObjectPropertyBuilder.Create(employee, EdmsSchema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR),
                ObjectPropertyBuilder.Create("Answer the letter " + suffix, EdmsSchema.Resolution.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag),
                ObjectPropertyBuilder.Create(DateTime.Today.AddDays(2).AddHours(12), EdmsSchema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE));
            // The report object (096's extended execution report of an incoming letter) holds its form: the letter's fields, and
            // its tables 2 (resolutions) and 3 (tasks), each with its heads and a pattern row.
            var template = new NPOI.XWPF.UserModel.XWPFDocument();
            var fields = template.CreateParagraph();
            FormField(fields, "Field_RegNumber");
            FormField(fields, "Field_RegDate");
            FormField(fields, "Field_Content");
            template.CreateTable(1, 1).GetRow(0).GetCell(0).SetText("Incoming letter");
            template.CreateTable(2, 3).GetRow(1).GetCell(0).SetText("pattern");
            var tasks = template.CreateTable(2, 6);
            tasks.GetRow(0).GetCell(0).SetText("Author");
            tasks.GetRow(1).GetCell(0).SetText("pattern");
            DS.OID report = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                OIDs.FromString("000000049001B42EE12648F5B5522EA05A3D4821"), "Letter execution " + suffix);
            using (var stream = new MemoryStream())
            {
                template.Write(stream);
                Attach(report, "letter-" + suffix + ".docx", stream.ToArray());
            }
            // The letter's report command: the client's report viewer hands the letter to the report object's form, which fills
            // the form and makes Word visible, which saves it; its release of Word as a COM object then fails (the stand-in is none).
            var error = Assert.Throws<InvalidOperationException>(() => _Client.OnUi(() =>
            {
                var viewer = _Client.Session.ViewSite.BusinessLogic.CreateReportViewer(_Client.Session);
                viewer.ReportMode = ReportModeEnum.Print;
                viewer.ReportTemplateOID = report;
                viewer.SourceDataObject = _Client.Session.OpenObject(letter);
                viewer.DoReport();
            }));
            Assert.Contains("Value must be a Com object", error.Message);
            string saved = Directory.GetFiles(Path.Combine(Path.GetTempPath(), "Dravodor-On-Line"), "letter-" + suffix + ".docx", SearchOption.AllDirectories).Single();
            using (var stream = File.OpenRead(saved))
            {
                var document = new NPOI.XWPF.UserModel.XWPFDocument(stream);
                Assert.Equal("In-" + suffix + DateTime.Today.ToString("dd.MM.yyyy") + "Supply of paper " + suffix,
                    string.Concat(document.Paragraphs[0].Runs.Select(run => run.Text)).Replace(" FORMTEXT ", ""));
                // No resolutions: the pattern row of table 2 is gone; the task took the pattern row's place in table 3.
                Assert.Single(document.Tables[1].Rows);
                var rows = document.Tables[2].Rows;
                Assert.Equal(2, rows.Count);
                Assert.Equal("Author", rows[0].GetCell(0).GetText());
                Assert.Equal("Executor " + suffix, rows[1].GetCell(2).GetText());
                Assert.Equal("Answer the letter " + suffix, rows[1].GetCell(3).GetText());
                Assert.Equal(DateTime.Today.AddDays(2).ToString("dd.MM.yyyy"), rows[1].GetCell(4).GetText());
            }
        }

        // 040's "Execution" task type (its task types dictionary, Schemas.Task_Project.Objects.xml).
        static readonly DS.OID ExecutionTaskType = OIDs.FromString("00000000AC67BB4551554B9B9B57A6CA69152598");

        [Fact]
        public void TheLegalPersonsReportListsTheDepartmentsDocumentWithItsTaskDueSoon()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            // An employee whose department's inbox holds a document of today (a document with 040's tasks panel) with an employee's
            // execution task due in two days.
            DS.OID inbox = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy, BL.Folder.Category.OID, "Inbox " + suffix);
            DS.OID request;
            var session = ReceptionClerk(suffix, out request, inbox: inbox);
            DS.OID employee = MakeEmployee(suffix);
            DS.OID document = Create(inbox, BL.Folder.Attributes.Documents.Tag, OIDs.FromString("0000000444DE06CE36A74AF0BC9D7B5CE57D02D5"), "Request " + suffix,
                ObjectPropertyBuilder.Create("LP-" + suffix, EdmsSchema.PropertyTags.CitizensRequests_Request.PR_REGNUMBER),
                ObjectPropertyBuilder.Create(DateTime.Now, EdmsSchema.PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION),
                ObjectPropertyBuilder.Create("Land lease " + suffix, EdmsSchema.PropertyTags.CitizensRequests_Request.EDMS_FIELD_DOCUMENT_CONTENT));
            DateTime due = DateTime.Now.AddDays(2);
            Create(document, EdmsSchema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION, RoutesSchema.RoutePoint.Category.OID, "Task " + suffix,
                ObjectPropertyBuilder.Create(employee, EdmsSchema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR),
                ObjectPropertyBuilder.Create(ExecutionTaskType, EdmsSchema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE),
                ObjectPropertyBuilder.Create("Prepare the lease " + suffix, EdmsSchema.PropertyTags.CA_Agreement.EDMS_FIELD_DOCUMENT_CONTENT),
                ObjectPropertyBuilder.Create(due, EdmsSchema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE));
            // The report object (096's "Tratement legal persons") holds the layout that the report subsystem's folder names (096's).
            DS.OID report = Create(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                OIDs.FromString("0000000446196CEE390247418281CA15A435D46E"), "Legal persons " + suffix);
            using (var layout = typeof(EdmsSchema.PropertyTags).Assembly.GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.TratmentLegalPersons.rdlc"))
                Attach(report, "TratmentLegalPersons.rdlc", new StreamReader(layout).ReadToEnd());
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(session, null, report, null, true));
            _Client.WaitForWindow(window);
            try
            {
                // The reminder (the form's default type, 7 days ahead) over the period, the execution task type taken in its dialog.
                System.Windows.Forms.Control form = _Client.OnUi(() => PluginClient.ShowPage(window, "CBaseReportForm"));
                _Client.OnUi(() =>
                {
                    PluginClient.Find<DateTimePicker>(form, "_DateTimePickerBeginOfPeriod").Value = DateTime.Today.AddDays(-3);
                    PluginClient.Find<DateTimePicker>(form, "_DateTimePickerEndOfPeriod").Value = DateTime.Today.AddDays(1);
                });
                var chosen = _Client.BeginOnUi(() => PluginClient.FindItem(window.Form, "CBaseReportForm._ActionSelectAssignedTypes_ParamsForm").PerformClick());
                Form dialog = _Client.WaitForForm<BaseReportForm.AssignedTypeSelectionForm>(30, chosen);
                var types = _Client.OnUi(() => PluginClient.Find<Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl>(dialog, "_AssignedType"));
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => types.DataGridView.Rows.Count > 0));
                _Client.OnUi(() =>
                {
                    ((Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionProvider)types.ColumnValueProvider).SetSelection(new[] { ExecutionTaskType });
                    PluginClient.Find<Button>(dialog, "_OKButton").PerformClick();
                });
                PluginClient.WaitUntil(30, () => !_Client.OnUi(() => dialog.Visible));
                _Client.TakeShownMessages();
                _Client.OnUi(() => PluginClient.FindItem(window.Form, "CBaseReportForm._ActionGenerateReport_ParamsForm").PerformClick());
                Assert.Empty(_Client.TakeShownMessages());
                Assert.Empty(_Client.TakeShownErrors());

                var row = Assert.Single(ViewerRows(form));
                Assert.Equal("LP-" + suffix, row["NumberInfo"]);
                Assert.Equal("Land lease " + suffix, row["ContentInfo"]);
                Assert.Equal("Executor " + suffix, row["ExecutorInfo"]);
                Assert.Equal("Prepare the lease " + suffix, row["ResolutionInfo"]);
                Assert.Equal(due.ToShortDateString(), row["DateExecutionInfo"]);
                // The layout the report subsystem's folder names, loaded from the report object's files.
                Assert.Contains("Dravodor_JalmeZo_EDMS_Reporting_TratmentLegalPersons_ControlInformation",
                    _Client.OnUi(() => PluginClient.Find<Microsoft.Reporting.WinForms.ReportViewer>(form, "_ReportViewer").LocalReport.ReportDefinition));
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    window.Form.Close();
                    session.Dispose();
                });
            }
        }

        /// <summary>The rows the viewer's subreports of a name were given (one data source each).</summary>
        object[] SubreportRows(System.Windows.Forms.Control form, string subreport)
        {
            return _Client.OnUi(() => PluginClient.Find<Microsoft.Reporting.WinForms.ReportViewer>(form, "_ReportViewer").LocalReport.SubreportDataSources[subreport]
                .SelectMany(sources => sources.Cast<Microsoft.Reporting.WinForms.ReportDataSource>())
                .SelectMany(source => ((System.Collections.IEnumerable)source.Value).Cast<object>()).ToArray());
        }

        [Fact]
        public void StoredObjectConditionBecomesAnEqualityRestriction()
        {
            var restriction = new PropertyRestriction
            {
                Tag = new DS.TPropertyTag(DS.ptOID.ConstVal, 0x0001),
                DSRelop = DS.relopEQ.ConstVal,
            };
            restriction.ValueAsString = "00000004F087D1EAE683428680228E286018776B";

            DS.TableRestriction table = restriction.GetTableRestriction();

            Assert.Equal(DS.resProperty.ConstVal, table.RestrictionType);
            var property = Assert.IsType<DS.PropertyRestriction>(Assert.Single(table.Restriction));
            Assert.Equal(DS.relopEQ.ConstVal, property.relop);
            Assert.Equal(restriction.ValueAsString,
                Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(property.PropertyValue.Value.GetoidVal()));
            Assert.Equal(Relop.RelopEQ, restriction.Relop);
        }

        [Fact]
        public void ConditionWithAnotherOperatorHasNoStoredRelop()
        {
            var restriction = new PropertyRestriction { DSRelop = DS.relopLT.ConstVal };
            Assert.Equal(Relop.Unspecified, restriction.Relop);
        }
    }
}
