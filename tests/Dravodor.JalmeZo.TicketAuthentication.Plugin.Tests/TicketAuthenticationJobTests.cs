using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using JalmeZo.ClientPluginJobs;
using JalmeZo.ServerHarness;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.TicketAuthentication.Plugin.Tests
{
    /// <summary>
    /// A client whose server runs the ticket authentication module (038) in its embedded loader (a library module), licensed by its
    /// entry, beside the modules it starts with: the business logic (134) and the document routing module (040), which runs inside the
    /// server with the business logic. The module deploys its dictionaries (065's categories and objects) as it starts.
    /// </summary>
    public class TicketClient : PluginClient
    {
        static TicketClient()
        {
            Environment.SetEnvironmentVariable("JALMEZO_LICENSE_MODULES", "BusinessLogic=;WorkStatistics=True;TicketAuthentication=True");
        }

        public TicketClient()
        {
            _Embedded("Business logic", "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module");
            _Embedded("EDMS.RoutingDocuments", "Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments");
            _Embedded(ExternalModule.Name, "Dravodor.JalmeZo.ExternalModules.TicketAuthentication");
        }

        /// <summary>Registers the module from its package in the server's modules folder (or points its registration there) and starts it.</summary>
        void _Embedded(string uniqueName, string project)
        {
            IManager modules = Session.Session.ExternalModulesManager;
            string url = PackageUrl(project);
            ExternalModuleInformation information = modules.GetExternalModules().FirstOrDefault(m => m.UniqueName == uniqueName);
            if (information == null)
                modules.RegisterExternalModule(new ExternalModuleInformation
                {
                    ObjectID = OIDs.Unspecified, UniqueName = uniqueName, DisplayName = uniqueName, URL = url,
                    UserAccount = OIDs.Unspecified, StartupType = ExternalModuleInformation.StartupTypeEnum.Manual
                });
            else if (information.URL != url)
            {
                if (information.Status == ExternalModuleInformation.StatusEnum.Started)
                    modules.StopExternalModule(information.ObjectID);
                information.URL = url;
                modules.ChangeExternalModule(information);
            }
            information = modules.GetExternalModules().First(m => m.UniqueName == uniqueName);
            if (information.Status != ExternalModuleInformation.StatusEnum.Started)
                try { modules.StartExternalModule(information.ObjectID); }
                catch (Exception e) { throw new InvalidOperationException(uniqueName + " did not start: " + e.Message + "; the server's output: " + Server.Output, e); }
        }
    }

    // The ticket authentication settings form (014), loaded by the client from its Plugins folder, on the module's settings dictionary:
    // the server address and ticket lifetime the user sets are stored on the dictionary; a ticket the module issues names that address
    // and lasts that long, and a sign-in with the ticket's e-mail and a code that is not its own is refused.
    public class TicketAuthenticationJobTests : IClassFixture<TicketClient>
    {
        const string Form = "ManagementForm";

        readonly TicketClient _Client;

        public TicketAuthenticationJobTests(TicketClient client)
        {
            _Client = client;
            PluginClient.LoadPlugin("Dravodor.JalmeZo.TicketAuthentication.Plugin");
        }

        /// <summary>This server's IIOP address as the form asks for it: machine name and port.</summary>
        static string MachineAndPort
        {
            get { return ServerProcess.IiopUrl.Replace("corbaloc::1.2@", "").Replace("/AccessRoot", ""); }
        }

        DS.ObjectProperty[] Stored()
        {
            return _Client.Session.Session.ObjectDataManager.GetProperties(Dictionary.ObjectID,
                new[] { Dictionary.Attributes.ServerMachineNameAndPort.Tag, Dictionary.Attributes.TicketLifetimeInDays.Tag });
        }

        [Fact]
        public void TheServerAndLifetimeSetInTheFormAreStoredOnTheDictionary()
        {
            int days = 3 + new Random().Next(363);
            IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, Dictionary.ObjectID, null, true));
            _Client.WaitForWindow(window);
            try
            {
                _Client.OnUi(() =>
                {
                    Control form = PluginClient.ShowPage(window, Form);
                    PluginClient.Find<TextBox>(form, "_TextBoxMachineName").Text = MachineAndPort;
                    PluginClient.Find<NumericUpDown>(form, "_NumericLifeTimeDays").Value = days;
                });
                _Client.PerformWhenEnabled(window, StandardActionNames.ActionSaveObject);
                Assert.Empty(_Client.TakeShownErrors());
            }
            finally
            {
                _Client.OnUi(() => window.Form.Close());
            }
            DS.ObjectProperty[] stored = Stored();
            Assert.Equal(MachineAndPort, stored[0].Value.GetstrVal());
            Assert.Equal(days, stored[1].Value.GetlVal());
        }

        [Fact]
        public void ATicketNamesTheStoredServerAndAnotherCodeIsRefused()
        {
            _Client.Session.Session.ObjectDataManager.SetProperties(Dictionary.ObjectID, new[]
            {
                ObjectPropertyBuilder.Create(MachineAndPort, Dictionary.Attributes.ServerMachineNameAndPort.Tag),
                ObjectPropertyBuilder.Create(7, Dictionary.Attributes.TicketLifetimeInDays.Tag)
            });
            var tickets = (ITicketManager)_Client.Session.Session.ExternalModulesManager.GetExternalModuleInterface(ExternalModule.Name, typeof(ITicketManager).FullName);
            string email = "guest" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            TicketInfo ticket = tickets.CreateTicket(email, ObjectsSchema.Objects.RootObjectOID);
            Assert.Equal(ServerProcess.IiopUrl, ConnectionString.GetKeyValue(ticket.URL, "URL"));
            Assert.Equal(email, ConnectionString.GetKeyValue(ticket.URL, "Login"));
            Assert.Equal("Ticket", ConnectionString.GetKeyValue(ticket.URL, "AuthenticationAlgorithm"));
            // Its access code lasts the stored number of days.
            var data = _Client.Session.Session.ObjectDataManager;
            DS.OID record = Assert.Single(data.GetChildren(new[] { ticket.TicketID }, new[] { Ticket.Attributes.AccessRecords.Tag }, default(DS.TableRestriction), default(DS.SortOrderSet)));
            DS.ObjectProperty expires = data.GetProperties(record, new[] { TicketAccessRecord.Attributes.ExpireDate.Tag })[0];
            Assert.InRange(DateTime.FromFileTime(expires.Value.GettVal()) - DateTime.Now, TimeSpan.FromDays(7) - TimeSpan.FromHours(1), TimeSpan.FromDays(7));

            // The ticket holder signs in with a code that is not the ticket's: the module's algorithm refuses it.
            Exception refused = Record.Exception(() => Connector.Connect(ticket.URL.Replace(ticket.TicketPassKey, Guid.NewGuid().ToString())));
            Assert.True(refused is ApplicationException && refused.InnerException is DSA.Failure, refused.ToString());
            Assert.Equal("Access denied: invalid user login or password.", refused.Message);

            // With the ticket's own code the holder signs in (the module's ticket session over the server's).
            using (var holder = Connector.Connect(ticket.URL))
                Assert.NotNull(holder.AccessRoot);
        }
    }
}
