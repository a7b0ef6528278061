using System;
using System.IO;
using System.Linq;
using BrimeTro.ExternalModule.StartSettings;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Xunit;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Registration = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace BrimeTro.Plugin.Tests
{
	// BrimeTro's first start (the BrimeTro library's "Start initialization", LibraryManagementForm): the settings file the user chooses in
	// its dialog read as the form reads it and applied by 224's FirstStartInitialization, as the form applies it once its checks pass. Runs
	// once on a database: the clerk's identifier is fixed.
	public class FirstStartTests : IClassFixture<BrimeTroClient>
	{
		static readonly DS.OID Clerk = OIDs.FromString("00000000D894DFA4467746ECA6C27F6CA6AE813A");

		readonly BrimeTroClient _Client;

		public FirstStartTests(BrimeTroClient client)
		{
			_Client = client;
			Assert.NotNull(Plugin.Assembly);
		}

		[Fact]
		public void TheFirstStartMakesTheRegistryOfficeItsClerkAndNumerators()
		{
			IObjectDataManager data = _Client.Session.Session.ObjectDataManager;
			Assert.True(data.GetExistance(ExternalModule.Schema.Library.ID));
			string file = Path.Combine(Path.GetTempPath(), "BrimeTro.FirstStart." + Guid.NewGuid().ToString("N") + ".xml");
			new BrimeTroSettings
			{
				DepartmentsPath = new[] { "Head office", "Registry office" },
				OBTELIXPortalURL = "http://localhost:1/portal", OBTELIXPortalOrgID = "77777777", OBTELIXPortalDepartmentID = "DEP-7",
				OBTELIXPortalLogin = "SYS-7", OBTELIXPortalPassword = "portal-secret"
			}.Serialize(file);
			try
			{
				object start = Plugin.Assembly.GetType("BrimeTro.Plugin.FirstStartInitialization", true).GetConstructor(new[] { typeof(Dravodor.JalmeZo.ApplicationServer.ISession) })
					.Invoke(new object[] { _Client.Session.Session });
				Plugin.Call(start, "ApplySettings", BrimeTroSettings.Deserialize(file));
			}
			finally
			{
				File.Delete(file);
			}

			DS.OID department = data.GetProperties(Clerk, BL.Employee.Attributes.Department.Tag)[0].Value.GetoidVal();
			Assert.Equal("Registry office", data.GetObjectDisplayName(department));
			Assert.Equal("Head office", data.GetObjectDisplayName(data.GetParents(new[] { department }, new[] { BL.Department.Attributes.Departments.Tag }, default(DS.TableRestriction), true, true)[0]));
			Assert.Equal(new[] { "EDMS incoming letter", "EDMS outgoing letter" },
				data.GetChildren(department, Registration.Department.Attributes.UsedNumerators.Tag).Select(n => data.GetObjectDisplayName(n)).OrderBy(n => n).ToArray());
			Assert.Equal("77777777", data.GetProperties(department, ExternalModule.Schema.PortalSettings.Attributes.FromOrgId.Tag)[0].Value.GetstrVal());
			Assert.NotEmpty(data.GetProperties(department, ExternalModule.Schema.PortalSettings.Attributes.SystemPassword.Tag)[0].Value.GetbinVal());
			DS.OID inbox = _Client.Session.Session.MessagingManager.GetSpecialMessagingFolders(Clerk, Dravodor.JalmeZo.ApplicationServer.Messaging.SpecialMessagingFolder.Inbox)[0];
			Assert.Contains(inbox, data.GetChildren(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.XMLTrigger.ID, Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.Trigger.Attributes.EventsSource.Tag), OIDs.EqualityComparer.Instance);
		}
	}
}
