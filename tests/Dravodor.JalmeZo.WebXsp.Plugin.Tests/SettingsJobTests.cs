using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Dravodor.FUIS.Controls.AdditionalInformation;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.WebXsp.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.WebXsp.Plugin.Tests
{
    /// <summary>
    /// A client whose server has the web module (076) registered under its name "WebXsp" and started in the server's embedded loader
    /// (it is a library module), licensed by its entry; its schema loader deploys the module's settings object.
    /// </summary>
    public class WebXspClient : PluginClient
    {
        static WebXspClient()
        {
            Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", Licensing.LicenseKey + "=True");
        }

        const string Project = "Dravodor.JalmeZo.ExternalModules.WebXsp";

        public WebXspClient()
        {
            IManager modules = Session.Session.ExternalModulesManager;
            // The module's package, which the build lays out in the server's EM folder (tools/ExternalModule.targets), as the console's
            // Connect new module reads it.
            string url = PackageUrl(Project);
            // The module starts the modules it names when those are registered (090's ExternalModuleHelper); on the shared test database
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

    // The web server settings form (026), loaded by the client from its Plugins folder, on the web module's settings object that the
    // module deploys. The module manages its site through IIS (115, over the stubs/Microsoft.Web.Administration stand-in), which it
    // finds installed by the InetStp registry value; this machine has no IIS, so the form takes its own path for that: it asks the
    // running module, shows the module's "IIS is not installed" answer and leaves the site's start/stop commands disabled.
    public class SettingsJobTests : IClassFixture<WebXspClient>
    {
        readonly WebXspClient _Client;
        readonly Assembly _Plugin;

        public SettingsJobTests(WebXspClient client)
        {
            _Client = client;
            _Plugin = PluginClient.LoadPlugin("Dravodor.JalmeZo.WebXsp.Plugin");
        }

        /// <summary>Opens the settings object's window and returns the warning the settings page shows.</summary>
        string OpenAndReadWarning(out bool managementEnabled)
        {
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, Settings.Objects.SettingsOID, null, true));
            _Client.WaitForWindow(window);
            try
            {
                bool enabled = false;
                string shown = _Client.OnUi(() =>
                {
                    Control form = PluginClient.ShowPage(window, "SettingsForm");
                    enabled = PluginClient.Find<GroupBox>(form, "_ManagementGroupBox").Enabled;
                    Assert.False(PluginClient.Find<GroupBox>(form, "_WebServerSettingsGroupBox").Visible);
                    return string.Join("; ", form.Parent.Controls.OfType<AdditionalInformationControl>().Where(c => c.Visible).Select(c => c.Label.Text));
                });
                Assert.Empty(_Client.TakeShownErrors());
                managementEnabled = enabled;
                return shown;
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
        }

        [Fact]
        public void TheSettingsWindowAsksTheRunningModuleAndShowsThatThisMachineHasNoIis()
        {
            bool managementEnabled;
            Assert.Equal(new ResourceManager("Dravodor.JalmeZo.WebXsp.Plugin.Settings.Resources", _Plugin).GetString("IISNotExist"), OpenAndReadWarning(out managementEnabled));
            Assert.False(managementEnabled);
        }

        // The rule the page rests on: it asks the module only while the module runs.
        [Fact]
        public void WithTheModuleStoppedTheSettingsWindowSaysSoAndAsksNothing()
        {
            IManager modules = _Client.Session.Session.ExternalModulesManager;
            DS.OID module = modules.GetExternalModules().First(m => m.UniqueName == ExternalModule.Name).ObjectID;
            modules.StopExternalModule(module);
            try
            {
                bool managementEnabled;
                _Client.TakeShownMessages();
                Assert.Equal("", OpenAndReadWarning(out managementEnabled));
                Assert.False(managementEnabled);
                // The validator tells the user in a message box (which the client fixture answers).
                string notStarted = new ResourceManager("Dravodor.JalmeZo.WebXsp.Plugin.Resources", _Plugin).GetString("ExternalModuleNotStarted");
                Assert.Contains(_Client.TakeShownMessages(), shown => shown.EndsWith(": " + notStarted));
            }
            finally
            {
                modules.StartExternalModule(module);
            }
        }
    }
}
