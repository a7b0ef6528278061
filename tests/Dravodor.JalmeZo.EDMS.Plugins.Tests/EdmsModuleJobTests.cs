using System;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils.User;
using ControlFolder = Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.FolderForTasksControl;

namespace Dravodor.JalmeZo.EDMS.Plugins.Tests
{
    // The "EDMS" module's (034) documents, assistants, control, rights and XML interfaces, through 112's cards as a user works them;
    // 134, 040 and 034 run in the server's embedded loader (RoutingClient).
    public class EdmsModuleJobTests : IClassFixture<RoutingClient>
    {
        // 040's executor template (Schemas.Templates.Objects.Employee.Executor.Minimal: the employee's task folders) and base point.
        static readonly DS.OID ExecutorTemplate = OIDs.FromString("000000040D69CE6A31DB4090982779BA914A66E3");
        static readonly DS.OID BasePoint = OIDs.FromString("00000004938A81D2898E46C28B2F65CDBDAD47F6");

        readonly RoutingClient _Client;

        public EdmsModuleJobTests(RoutingClient client)
        {
            _Client = client;
        }

        IObjectDataManager Data
        {
            get { return _Client.Session.Session.ObjectDataManager; }
        }

        static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        DS.OID MakeDepartment()
        {
            return Data.CreateObject(BL.DepartmentDictionary.Folder.OID, BL.DepartmentDictionary.Attributes.Departments.Tag,
                ObjectPropertyBuilder.Create(BL.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(BL.Templates.Department, BL.Department.Attributes.Template.Tag),
                ObjectPropertyBuilder.Create(Unique("Office"), ObjectsSchema.PropertyTags.DisplayName));
        }

        /// <summary>An employee of the department, as the program makes them (with the executor's task folders).</summary>
        DS.OID MakeEmployee(DS.OID department, out string login)
        {
            DS.OID user = OIDs.NewOID(0);
            login = "employee" + Guid.NewGuid().ToString("N").Substring(0, 8);
            new Employee(_Client.Session.Session, "Employee " + login, login, "Secret-4", user, department, ExecutorTemplate)
            { CategoryID = BL.Employee.Category.OID, UserOptions = AccountOptions.None }.Validate();
            return user;
        }

        DS.OID Folder(DS.OID employee, DS.TPropertyTag folder)
        {
            return Data.GetProperties(employee, new[] { folder })[0].Value.GetoidVal();
        }

        /// <summary>Opens the object's window for the administrator, runs the job on it and closes it.</summary>
        void InWindow(DS.OID objectOID, Action<IWindowForm> job)
        {
            IWindowForm window = null;
            try
            {
                window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, objectOID, null, true));
                _Client.WaitForWindow(window);
                job(window);
            }
            finally
            {
                _Client.OnUi(() => { if (window != null) window.Form.Close(); });
            }
        }

        /// <summary>Brings the window's page of the given form type to the front (its tab), as the user clicks it; its commands.</summary>
        IActionManager Page(IWindowForm window, string formType)
        {
            return _Client.OnUi(() =>
            {
                var view = ((IDefaultWindowForm)window).InplaceFormCollectionContainer.Cast<IInplaceFormView>().First(v => v.InplaceForm.GetType().Name == formType);
                Control tab = view.InplaceForm.Control;
                while (tab != null && !(tab is TabPage)) tab = tab.Parent;
                if (tab != null && tab.Parent != null) ((TabControl)tab.Parent).SelectedTab = (TabPage)tab;
                var host = view.InplaceForm as IActionManagerHost;
                return host != null && host.ActionManager != null ? host.ActionManager : PluginClient.CommandsOf(window).ActionManager;
            });
        }

        /// <summary>Runs the page's command, answering OK to the question it asks (as the user clicks OK in the message box).</summary>
        void PerformConfirmed(IActionManager actions, string action)
        {
            var ok = _Client.OnUi(() =>
            {
                var timer = new Timer { Interval = 30 };
                timer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToArray())
                        box.DialogResult = DialogResult.OK;
                };
                timer.Start();
                return timer;
            });
            try
            {
                PluginClient.WaitUntil(30, () => _Client.OnUi(() => actions.FindFUISAction(action) != null && actions.FindFUISAction(action).Enabled),
                    () => _Client.OnUi(() => string.Join(", ", actions.FUISActions.Select(a => a.Name + (a.Enabled ? "" : " (disabled)")))));
                _Client.OnUi(() => actions.FindFUISAction(action).Do());
            }
            finally
            {
                _Client.OnUi(() => ok.Dispose());
            }
            string[] errors = _Client.TakeShownErrors();
            Assert.True(errors.Length == 0, string.Join("\n", errors));
        }

        [Fact]
        public void AControlFolderReloadsTheTasksOfItsExecutors()
        {
            string login;
            DS.OID executor = MakeEmployee(MakeDepartment(), out login);
            DS.OID task = Data.CreateObject(Folder(executor, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.User_TaskSubsystem.TaskInbox),
                BL.Folder.Attributes.Documents.Tag, ObjectPropertyBuilder.Create(BasePoint, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("Check the contract"), ObjectsSchema.PropertyTags.DisplayName));
            DS.OID folder = Data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create(ControlFolder.Category.ID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
                ObjectPropertyBuilder.Create(Unique("On control"), ObjectsSchema.PropertyTags.DisplayName),
                ObjectPropertyBuilder.Create(new[] { executor }, ControlFolder.Attributes.Executors.Tag));

            InWindow(folder, window => PerformConfirmed(Page(window, "TaskControlFolderForm"), "TaskControlFolder.Action.ReloadTasks"));

            Assert.Equal(new[] { task }, Data.GetChildren(folder, BL.Folder.Attributes.Documents.Tag), OIDs.EqualityComparer.Instance);
        }
    }
}
