using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.MobileID.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using JalmeZo.ServerHarness;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.MobileID.Plugin.Tests
{
    /// <summary>
    /// A client whose server has the Mobile ID module (187) registered under its name "MobileID" and started in the server's embedded
    /// loader (it is a library module), licensed by its entry; the module deploys its library (126's category and object) as it starts.
    /// </summary>
    public class MobileIDClient : PluginClient
    {
        static MobileIDClient()
        {
            Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "MobileID=True");
        }

        const string Project = "Dravodor.JalmeZo.ExternalModules.MobileID";

        public MobileIDClient()
        {
            IManager modules = Session.Session.ExternalModulesManager;
            // The module's package, which the build lays out in the server's EM folder (tools/ExternalModule.targets), as the console's
            // Connect new module reads it.
            string url = PackageUrl(Project);
            ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == ExternalModule.Name);
            if (information == null)
                modules.RegisterExternalModule(new ExternalModuleInformation
                {
                    ObjectID = OIDs.Unspecified, UniqueName = ExternalModule.Name, DisplayName = ExternalModule.Name, URL = url,
                    UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
                });
            else
            {
                if (information.Status == ExternalModuleInformation.StatusEnum.Started)
                    modules.StopExternalModule(information.ObjectID);
                information.URL = url;
                modules.ChangeExternalModule(information);
            }
            try { modules.StartExternalModule(modules.GetExternalModules().First(m => m.UniqueName == ExternalModule.Name).ObjectID); }
            catch (Exception e) { throw new InvalidOperationException("The module did not start: " + e.Message + "; the server's output: " + Server.Output, e); }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }

    // The Mobile ID settings form (117), loaded by the client from its Plugins folder, on the module's library: the address the user
    // types is stored on the library; a Mobile ID sign-in (the client's MobileID algorithm, 084) whose authorization service is absent
    // is refused, and one without an authorization server set says so.
    public class MobileIDJobTests : IClassFixture<MobileIDClient>
    {
        const string Form = "MobileIDManagementForm";

        readonly MobileIDClient _Client;

        public MobileIDJobTests(MobileIDClient client)
        {
            _Client = client;
            PluginClient.LoadPlugin("Dravodor.JalmeZo.MobileID.Plugin");
        }

        string StoredUrl()
        {
            var stored = _Client.Session.Session.ObjectDataManager.GetProperties(Library.Objects.LibraryOID, new[] { Library.Attributes.AuthorizationServerUrl.Tag });
            return stored.Length > 0 && Tags.Equals(stored[0].PropertyTag, Library.Attributes.AuthorizationServerUrl.Tag) ? stored[0].Value.GetstrVal() : null;
        }

        [Fact]
        public void TheAuthorizationServerTypedInTheFormIsStoredOnTheLibrary()
        {
            string url = "https://mss-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".example.com/api";
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, Library.Objects.LibraryOID, null, true));
            _Client.WaitForWindow(window);
            try
            {
                _Client.OnUi(() => PluginClient.Find<TextBox>(PluginClient.ShowPage(window, Form), "_AuthorizationServerUrlTextBox").Text = url);
                _Client.PerformWhenEnabled(window, StandardActionNames.ActionSaveObject);
                Assert.Empty(_Client.TakeShownErrors());
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
            Assert.Equal(url, StoredUrl());
        }

        /// <summary>Signs in as a Mobile ID user does (his phone number as login, his operator's code as password); the failure.</summary>
        static Exception SignIn(string expected)
        {
            string connection = "URL=" + ServerProcess.TcpUrl + ";AuthenticationAlgorithm=MobileID;Login=+380(12-345-67-89;Password=1";
            Exception refused = null;
            // The server lists the module's algorithm once it has seen the module start.
            PluginClient.WaitUntil(30, () => (refused = Record.Exception(() => Connector.Connect(connection))) != null && refused.ToString().Contains(expected),
                () => refused == null ? "signed in" : refused.ToString());
            return refused;
        }

        [Fact]
        public void ASignInWithoutTheAuthorizationServiceIsRefused()
        {
            // The library points at a local port where nothing listens.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _Client.Session.Session.ObjectDataManager.SetProperties(Library.Objects.LibraryOID,
                new[] { ObjectPropertyBuilder.Create("http://localhost:" + port + "/mss", Library.Attributes.AuthorizationServerUrl.Tag) });

            // The module's request fails (HttpRequestException): the sign-in is refused with it.
            SignIn("HttpRequestException");
        }

        [Fact]
        public void ASignInWithoutAnAuthorizationServerSaysItIsNotSet()
        {
            _Client.Session.Session.ObjectDataManager.DeleteProperties(new[] { Library.Objects.LibraryOID },
                new[] { new[] { Library.Attributes.AuthorizationServerUrl.Tag } });

            Exception refused = SignIn("Authorization url is not set in the configuration file");
            Assert.Equal("Authorization url is not set in the configuration file", refused.Message);
        }
    }
}
