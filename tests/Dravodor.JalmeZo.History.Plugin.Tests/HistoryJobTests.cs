using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using HistorySchema = Dravodor.JalmeZo.ExternalModules.History.Schema;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.History.Plugin.Tests
{
    /// <summary>
    /// The client (logged in as the administrator, a member of the groups the History page is offered to) with the business logic
    /// (134, which the history module asks for as it starts) and the history module program (144) run beside the server at the URL
    /// of its package in the server's EM folder, registered and started as the administration console does, and the history plug-in
    /// loaded from the client's Plugins folder.
    /// </summary>
    public sealed class HistoryClient : BusinessLogicClient
    {
        const string Module = "History";

        // The licence entry the history module reads, beside the business logic's (whose own type initializer sets those first).
        static HistoryClient()
        {
            RuntimeHelpers.RunClassConstructor(typeof(BusinessLogicClient).TypeHandle);
            Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", Environment.GetEnvironmentVariable("JALMEZO_LICENSE_MODULES") + ";History=True");
        }

        readonly string _ModulesRoot = Path.Combine(Path.GetTempPath(), "JalmeZo-history-" + Guid.NewGuid().ToString("N"));
        public readonly ModuleProcess History;

        public HistoryClient()
        {
            string url = PackageUrl("Dravodor.JalmeZo.ExternalModules.History");
            History = new ModuleProcess(_ModulesRoot, "Dravodor.JalmeZo.ExternalModules.History", "JalmeZo/History", port: new Uri(url).Port);
            Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager modules = Session.Session.ExternalModulesManager;
            ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == Module);
            if (information == null)
                modules.RegisterExternalModule(new ExternalModuleInformation
                {
                    ObjectID = OIDs.Unspecified, UniqueName = Module, DisplayName = Module, URL = url,
                    UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
                });
            else
            {
                if (information.Status == ExternalModuleInformation.StatusEnum.Started)
                    modules.StopExternalModule(information.ObjectID);
                information.URL = url;
                modules.ChangeExternalModule(information);
            }
            modules.StartExternalModule(modules.GetExternalModules().First(m => m.UniqueName == Module).ObjectID);
            LoadPlugin("Dravodor.JalmeZo.History.Plugin");
        }

        public override void Dispose()
        {
            History.Dispose();
            base.Dispose();
            try { Directory.Delete(_ModulesRoot, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }

    // The object's History page (047's HistoryForm) in the object's window lists the change a user made to the object, as the
    // history module recorded it.
    public class HistoryJobTests : IClassFixture<HistoryClient>
    {
        readonly HistoryClient _Client;

        public HistoryJobTests(HistoryClient client)
        {
            _Client = client;
        }

        // The events recorded in the object's history entry so far (empty while it has none).
        static string _History(IObjectDataManager data, DS.OID objectOID)
        {
            DS.ObjectProperty history = data.GetProperties(objectOID, new[] { HistorySchema.Document.Attributes.ModificationsHistory.Tag })[0];
            if (!Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(history.PropertyTag, HistorySchema.Document.Attributes.ModificationsHistory.Tag))
                return "";
            var text = new MemoryStream();
            using (var stream = data.UpdateBinaryStream(history.Value.GetoidVal(), HistorySchema.Entry.Attributes.AdditionalData.Tag, BinaryStreamAccessMode.Read))
                for (byte[] chunk; (chunk = stream.ReadData(65536)) != null && chunk.Length > 0; )
                    text.Write(chunk, 0, chunk.Length);
            return Encoding.UTF8.GetString(text.ToArray());
        }

        [Fact]
        public void TheHistoryPageListsTheChangeAUserMadeToTheObject()
        {
            IObjectDataManager data = _Client.Session.Session.ObjectDataManager;
            string login = "history" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var users = _Client.Session.Session.AccessControlManager.UserManagment;
            DS.OID user = users.Create(new UserInfo { Login = login, FullName = "History user " + login });
            using (var changer = users.ChangePassword(user))
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(changer.ScramblingKeyXmlString);
                changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes("Secret-4"), false);
            }
            DS.OID folder = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
                ObjectPropertyBuilder.Create("History page " + Guid.NewGuid().ToString("N"), ObjectsSchema.PropertyTags.DisplayName));
            data.AccessControlManager.SetACL(folder, user, ACL.AllAllowed, ACL.Fields.All);
            // The administrator turns history on for the object's category.
            DS.OID category = data.CategoriesManager.GetObjectCategory(folder);
            if (!data.CategoriesManager.IsOrInheritedFrom(category, HistorySchema.Document.Category.OID))
                data.CategoriesManager.AppendParentCategories(category, HistorySchema.Document.Category.OID);

            // The user renames the object (the administrator's own changes are not recorded).
            string renamed = "Renamed " + Guid.NewGuid().ToString("N");
            PluginClient.Login(global::JalmeZo.ServerHarness.ServerProcess.ConnectionString(global::JalmeZo.ServerHarness.ServerProcess.TcpUrl, login, "Secret-4"))
                .Session.ObjectDataManager.SetProperties(folder, new[] { ObjectPropertyBuilder.Create(renamed, ObjectsSchema.PropertyTags.DisplayName) });
            PluginClient.WaitUntil(60, () => _History(data, folder).Contains(renamed),
                () => "no history of the change; the history module's output:\n" + _Client.History.Output);

            // The administrator opens the object's window in a client started after history was turned on for its category (a
            // client reads the categories as it logs in).
            var viewer = _Client.OnUi(() => PluginClient.Login(global::JalmeZo.ServerHarness.ServerProcess.AdministratorConnectionString(global::JalmeZo.ServerHarness.ServerProcess.TcpUrl)));
            IWindowForm window = null;
            try
            {
                window = _Client.OnUi(() => viewer.ViewSite.CreateFormManager().OpenForm(viewer, null, folder, null, true));
                _Client.WaitForWindow(window);
                var grid = _Client.OnUi(() => PluginClient.Find<DataGridView>(PluginClient.ShowPage(window, "HistoryForm"), "_DataGridView"));
                Func<string[]> rows = () => _Client.OnUi(() => grid.Rows.Cast<DataGridViewRow>()
                    .Select(r => string.Join(" | ", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)))).ToArray());
                PluginClient.WaitUntil(30, () => rows().Any(r => r.Contains(renamed)),
                    () => string.Join("\n", rows().Concat(_Client.TakeShownErrors())));
                Assert.Contains(rows(), r => r.Contains(login));
            }
            finally
            {
                _Client.OnUi(() =>
                {
                    if (window != null) window.Form.Close();
                    viewer.Dispose();
                });
            }
        }
    }
}
