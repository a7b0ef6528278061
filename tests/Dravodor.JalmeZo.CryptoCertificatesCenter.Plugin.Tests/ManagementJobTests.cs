using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.CryptoCertificatesCenter.Plugin.Tests
{
    /// <summary>
    /// A client whose server has the crypto certificates centre module (228) registered under its name and started in the server's
    /// embedded loader (it is a library module); its schema loader deploys the centre's library object.
    /// </summary>
    public class CertificatesCenterClient : PluginClient
    {
        static CertificatesCenterClient()
        {
            // The module downloads into a folder under TEMP, which Windows always sets; the server started below inherits it.
            if (Environment.GetEnvironmentVariable("TEMP") == null)
                Environment.SetEnvironmentVariable("TEMP", Path.GetTempPath());
        }

        const string Project = "Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter";

        public CertificatesCenterClient()
        {
            IManager modules = Session.Session.ExternalModulesManager;
            // The module's package, which the build lays out in the server's EM folder (tools/ExternalModule.targets), as the console's
            // Connect new module reads it.
            string url = PackageUrl(Project);
            // The module starts the business logic when that is registered (090's ExternalModuleHelper); on the shared test database
            // other jobs leave module programs registered but no longer running: this one runs without them.
            foreach (ExternalModuleInformation left in modules.GetExternalModules())
                if (left.Status != ExternalModuleInformation.StatusEnum.Started)
                    modules.UnregisterExternalModule(left.ObjectID);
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

    // The certificates centre's management form (227), loaded by the client from its Plugins folder, on the centre's library object
    // that the module deploys: the address of the revoked certificates list typed into the form and saved is stored on the library,
    // where the module's revocation update task reads it and downloads the list from.
    public class ManagementJobTests : IClassFixture<CertificatesCenterClient>
    {
        readonly CertificatesCenterClient _Client;

        public ManagementJobTests(CertificatesCenterClient client)
        {
            _Client = client;
            PluginClient.LoadPlugin("Dravodor.JalmeZo.CryptoCertificatesCenter.Plugin");
        }

        string StoredUrl()
        {
            DS.ObjectProperty stored = _Client.Session.Session.ObjectDataManager.GetProperties(Library.ObjectID, Library.Attributes.RevokedCertificatesUrl.Tag)[0];
            return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(stored.PropertyTag, Library.Attributes.RevokedCertificatesUrl.Tag) ? stored.Value.GetstrVal() : null;
        }

        /// <summary>Opens the library's window, checks that its page shows what the library holds, types the address and saves.</summary>
        void SaveAddressInTheLibraryWindow(string url)
        {
            string before = StoredUrl();
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, Library.ObjectID, null, true));
            _Client.WaitForWindow(window);
            try
            {
                _Client.OnUi(() =>
                {
                    Control form = PluginClient.ShowPage(window, "ManagementForm");
                    var address = PluginClient.Find<TextBox>(form, "_TextBoxRevokationListURL");
                    // The form opens on what the library holds.
                    Assert.Equal(before ?? "", address.Text);
                    address.Text = url;
                });
                _Client.PerformWhenEnabled(window, StandardActionNames.ActionSaveObject);
                Assert.Empty(_Client.TakeShownErrors());
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }

        [Fact]
        public void TheRevokedCertificatesAddressSavedInTheLibraryWindowIsStoredOnTheLibrary()
        {
            string url = "http://localhost/crl/" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".crl";
            SaveAddressInTheLibraryWindow(url);
            Assert.Equal(url, StoredUrl());
        }

        // What the saved address is for: the module's revocation update task (run as the server's task manager runs it, through the
        // module's task executor) downloads the list from it into the server's folder of revoked certificates lists.
        [Fact]
        public void TheModulesUpdateTaskDownloadsTheListFromTheSavedAddress()
        {
            string name = "revoked-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".crl";
            byte[] list = Encoding.ASCII.GetBytes("crl " + name);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var http = new HttpListener())
            {
                http.Prefixes.Add("http://localhost:" + port + "/");
                http.Start();
                http.BeginGetContext(result =>
                {
                    HttpListenerContext context = http.EndGetContext(result);
                    context.Response.OutputStream.Write(list, 0, list.Length);
                    context.Response.Close();
                }, null);
                SaveAddressInTheLibraryWindow("http://localhost:" + port + "/crl/" + name);

                var session = _Client.Session.Session;
                using (var executor = (ITaskExecutor)session.ExternalModulesManager.GetExternalModuleInterface(ExternalModule.Name, typeof(ITaskExecutor).FullName))
                    executor.Execute(Tasks.RevokatedCertificatesUpdateTask);
                string stored = Path.Combine(session.ServerSettings.InstanceFolderPath, "CryptoCertificatesCenter", "Crypto.Certificates.Revoked", name);
                Assert.True(File.Exists(stored), stored);
                Assert.Equal(list, File.ReadAllBytes(stored));
                File.Delete(stored);
            }
        }

        // The task downloads into a new folder under TEMP each run: once the list is copied, that folder is gone.
        [Fact]
        public void TheUpdateTaskLeavesNoDownloadInTemp()
        {
            string name = "revoked-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".crl";
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var http = new HttpListener())
            {
                http.Prefixes.Add("http://localhost:" + port + "/");
                http.Start();
                http.BeginGetContext(result => http.EndGetContext(result).Response.Close(), null);
                SaveAddressInTheLibraryWindow("http://localhost:" + port + "/crl/" + name);

                var session = _Client.Session.Session;
                using (var executor = (ITaskExecutor)session.ExternalModulesManager.GetExternalModuleInterface(ExternalModule.Name, typeof(ITaskExecutor).FullName))
                    executor.Execute(Tasks.RevokatedCertificatesUpdateTask);
                string stored = Path.Combine(session.ServerSettings.InstanceFolderPath, "CryptoCertificatesCenter", "Crypto.Certificates.Revoked", name);
                Assert.True(File.Exists(stored), stored);
                File.Delete(stored);
                Assert.DoesNotContain(Directory.GetDirectories(Environment.GetEnvironmentVariable("TEMP")), folder => File.Exists(Path.Combine(folder, name)));
            }
        }
    }
}
