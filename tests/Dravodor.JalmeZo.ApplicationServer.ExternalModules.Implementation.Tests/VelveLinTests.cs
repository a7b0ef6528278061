using System;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.GalviNor.Provider;
using Dravodor.GalviNor.Provider.FPKProcessor.Tests;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using FMAddress = Dravodor.JalmeZo.VelveLin.FMSchema.Address;
using ObjectTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

// 230: the GalviNor transport module program (VelveLin) keeps a user's GalviNor (FMAIL) addresses named after the user: when
// the administrator renames the user, the module's UserNameChange controller gives each of the user's FMAIL addresses the
// user's new name. With GalviNor installed (its servers' stand-ins), the module's account manager refuses a second box of a name
// and adds route items, as the address-book folder form asks (the account page's jobs: the GalviNor plug-in's AccountJobTests).
[Collection("Modules")]
public class VelveLinTests
{
	const string Name = "GalviNor transport";
	readonly ModulesServer _Server;

	public VelveLinTests(ModulesServer server)
	{
		_Server = server;
	}

	[Fact]
	public void RenamedUsersGalviNorAddressTakesTheNewName()
	{
		_Server.Release(Name);
		using (ModuleProcess module = _Server.Start(ModulesServer.Programs[Name][0], ModulesServer.Programs[Name][1], Name))
		{
			ISession admin = ModulesServer.Administrator();
			string login = "fmail" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID user = admin.AccessControlManager.UserManagment.Create(new UserInfo { Login = login, FullName = "Clerk " + login });
			DS.OID address = admin.ObjectDataManager.CreateObject(user, ObjectWithAddresses.AddressHierarchyTag,
				ObjectPropertyBuilder.Create(FMAddress.Category.OID, ObjectTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("BOX01:" + login, Address.PR_EMAIL_ADDRESS), ObjectPropertyBuilder.Create("FMAIL", Address.PR_ADDR_TYPE),
				ObjectPropertyBuilder.Create("Clerk " + login, ObjectTags.DisplayName));

			string renamed = "Head clerk " + login;
			admin.AccessControlManager.UserManagment.ChangeInfo(new UserInfo { UserOID = user, FullName = renamed }, ChangeUserInfo.FullName);

			// The server skips a module's new-event notification while another remote notification is in flight (Events.Controller),
			// and the module then takes the rename at the next event: the rename is made again every 20 s.
			string name = null;
			for (int second = 1; second <= 120 && name != renamed; second++, Thread.Sleep(1000))
			{
				if (second % 20 == 0)
					admin.AccessControlManager.UserManagment.ChangeInfo(new UserInfo { UserOID = user, FullName = renamed }, ChangeUserInfo.FullName);
				name = admin.ObjectDataManager.GetObjectDisplayName(address);
			}
			// On failure: whether an event transaction holds the module's subscription (5 probes, 1 s apart) and what waits on it.
			string subscription = "";
			for (int probe = 0; probe < 5 && name != renamed; probe++, Thread.Sleep(1000))
				try
				{
					using (admin.EventsManager.BeginTransaction(Name))
						subscription += " free (" + (admin.EventsManager.ReceiveEvents(Name, 10000) ?? new DS.Events._Event[0]).Length + " queued);";
				}
				catch (InvalidOperationException)
				{
					subscription += " in a transaction;";
				}
			Assert.True(renamed == name, "The address is named '" + name + "'; the module's subscription:" + subscription + " the module is " +
				ModulesServer.Status(Name) + ". The module's output:\n" + module.Output);
		}
	}
	[Fact]
	public void TheModulesAccountManagerRefusesASecondBoxOfTheSameNameAndAddsARouteItem()
	{
		_Server.Release(Name);
		using (new GalviNorInstallation())
		using (ModuleProcess module = _Server.Start(ModulesServer.Programs[Name][0], ModulesServer.Programs[Name][1], Name))
		{
			ISession admin = ModulesServer.Administrator();
			var accounts = (IAccountManager)admin.ExternalModulesManager.GetExternalModuleInterface(Name, typeof(IAccountManager).FullName);
			string box = "BOX" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
			accounts.CreateAccount(new AccountInformation { Name = box, DisplayName = "Clerk" }, AccountInformation.Fields.Name | AccountInformation.Fields.DisplayName);

			Exception twice = Assert.ThrowsAny<Exception>(() => accounts.CreateAccount(new AccountInformation { Name = box }, AccountInformation.Fields.Name));
			Assert.Contains("account already exists", twice.Message);

			accounts.AddRouteItem("BRANCH", RouteLevel.OU);
			Assert.Contains("BRANCH", accounts.GetRoutList(RouteLevel.OU, false));
		}
	}
}
