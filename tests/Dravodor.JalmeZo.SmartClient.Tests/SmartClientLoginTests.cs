using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using JalmeZo.ServerHarness;
using Xunit;
using Dialog = Dravodor.JalmeZo.ApplicationServer.Connection.UI.Dialog;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using ServerOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.SmartClient.Tests
{
    /// <summary>
    /// The smart client started in this process as its Main starts it, on its first start (no registered servers in its
    /// settings): it asks for a server in the login dialog, which is filled and connected as a user does, against the
    /// server that ServerProcess runs.
    /// </summary>
    public class SmartClientLoginTests : IClassFixture<ServerProcess>
    {
        static readonly Assembly SmartClient = Assembly.Load("Dravodor.JalmeZo.SmartClient");

        [Fact]
        public void LoginThroughTheDialogShowsTheBrowserWithTheServersRoot()
        {
            // A first start: the servers a previous run registered (its user settings) are forgotten.
            var settings = (System.Configuration.ApplicationSettingsBase)SmartClient.GetType("Dravodor.JalmeZo.SmartClient.Properties.Settings")
                .GetProperty("Default", BindingFlags.Public | BindingFlags.Static).GetValue(null);
            settings["RegisteredServers"] = null;
            settings["ExpandedNodes"] = null;
            settings.Save();

            Exception failure = null;
            var ui = new Thread(() =>
            {
                try { SmartClient.GetType("Dravodor.JalmeZo.SmartClient.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] }); }
                catch (Exception e) { failure = e; }
            }) { IsBackground = true, Name = "Smart client UI" };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();

            var dialog = (Dialog)WaitForForm(f => f is Dialog, 90, () => failure);
            OnUi(dialog, () =>
            {
                dialog.Control.ConnectionString = ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl);
                dialog.AcceptButton.PerformClick();
            });
            var browser = (BrowserForm)WaitForForm(f => f is BrowserForm && f.Visible && ((BrowserForm)f).ObjectsTree.TreeView.Nodes.Count > 0, 120, () => failure);

            var server = (ISession)Dravodor.JalmeZo.ApplicationServer.Connection.Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
            string rootName = server.ObjectDataManager.GetProperties(ObjectsSchema.Objects.RootObjectOID, new[] { ObjectsSchema.PropertyTags.DisplayName })[0].Value.GetstrVal();
            try
            {
                var root = OnUi(browser, () => browser.ObjectsTree.TreeView.Nodes.OfType<RootObjectTreeNode>().Single());
                Assert.True(OnUi(browser, () => ServerOID.Equals(root.Object.Id, ObjectsSchema.Objects.RootObjectOID)));
                Assert.Equal(rootName, OnUi(browser, () => root.Text));
                Assert.Equal(ServerProcess.AdministratorLogin, OnUi(browser, () => root.JalmeZoSession.Session.ObjectDataManager.GetProperties(
                    root.JalmeZoSession.UserId, new[] { ObjectsSchema.PropertyTags.DisplayName })[0].Value.GetstrVal()));
            }
            finally
            {
                OnUi(browser, () => browser.Close());
                ui.Join(60000);
            }
            Assert.Null(failure);
        }

        static T OnUi<T>(Control owner, Func<T> func)
        {
            Exception failure = null;
            T result = default(T);
            owner.Invoke((MethodInvoker)(() =>
            {
                try { result = func(); }
                catch (Exception e) { failure = e; }
            }));
            if (failure != null) throw new InvalidOperationException("On the smart client's UI thread: " + failure.Message, failure);
            return result;
        }

        static void OnUi(Control owner, Action action)
        {
            OnUi(owner, () => { action(); return 0; });
        }

        static Form WaitForForm(Func<Form, bool> match, int seconds, Func<Exception> failure)
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                if (failure() != null) throw new InvalidOperationException("The smart client failed: " + failure(), failure());
                Form[] forms;
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { forms = new Form[0]; }
                var form = forms.FirstOrDefault(f => { try { return f.Visible && match(f); } catch (ObjectDisposedException) { return false; } });
                if (form != null) return form;
                if (watch.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException("Waited " + seconds + " s; open forms: " + string.Join(", ", forms.Select(f => f.GetType().Name + " \"" + f.Text + "\"")));
                Thread.Sleep(200);
            }
        }
    }
}
