using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using Library = Dravodor.JalmeZo.ExternalModules.EDI.Schema.Library;
using ServerProcess = global::JalmeZo.ServerHarness.ServerProcess;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

namespace Dravodor.JalmeZo.EDI.Plugin.Tests
{
	// The EDI page of the module's library (176 EDIManagementForm), loaded by the client from its Plugins folder, on the library that
	// 002's schema loader deploys (020 Library.Objects.LibraryOID) and whose universal-template codes the module's start fills: the
	// codes the administrator types are stored on the library, an emptied one is removed; the administrator's receipts request
	// (SearchEDIRecordsForm) searches the outgoing documents' send records of a period and refuses a period that ends before it starts; a
	// user who is no administrator is not offered the request.
	public class LibraryJobTests : IClassFixture<EDIClient>
	{
		const string Page = "EDIManagementForm";
		const string ReceiptsAction = "_ActionRequestReceiptsInPeriod";

		readonly EDIClient _Client;

		public LibraryJobTests(EDIClient client)
		{
			_Client = client;
			PluginClient.LoadPlugin("Dravodor.JalmeZo.EDI.Plugin");
		}

		IWindowForm OpenLibrary()
		{
			IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, Library.Objects.LibraryOID, null, true));
			_Client.WaitForWindow(window);
			return window;
		}

		string Stored(DS.TPropertyTag tag)
		{
			DS.ObjectProperty[] stored = _Client.Session.Session.ObjectDataManager.GetProperties(Library.Objects.LibraryOID, new[] { tag });
			return Tags.Equals(stored[0].PropertyTag, tag) ? stored[0].Value.GetstrVal() : null;
		}

		[Fact]
		public void TheTemplateCodesTypedOnTheLibraryPageAreStoredOnTheLibrary()
		{
			string code = "MULTIDOC" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
			string owner = (Math.Abs(Guid.NewGuid().GetHashCode()) % 900000000 + 100000000).ToString();
			string storedCode = Stored(Library.Attributes.CharCode.Tag);
			Assert.NotNull(storedCode);
			IWindowForm window = OpenLibrary();
			try
			{
				_Client.OnUi(() =>
				{
					Control page = PluginClient.ShowPage(window, Page);
					var codeBox = PluginClient.Find<TextBox>(page, "_TemplateCodeTextBox");
					Assert.Equal(storedCode, codeBox.Text);
					codeBox.Text = code;
					PluginClient.Find<TextBox>(page, "_EDRPOUOwnerTextBox").Text = owner;
				});
				_Client.PerformWhenEnabled(window, StandardActionNames.ActionSaveObject);
				Assert.Empty(_Client.TakeShownErrors());
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
			Assert.Equal(code, Stored(Library.Attributes.CharCode.Tag));
			Assert.Equal(owner, Stored(Library.Attributes.TmplOwnerCode.Tag));
		}

		[Fact]
		public void AnEmptiedTemplateCodeIsRemovedFromTheLibrary()
		{
			_Client.Session.Session.ObjectDataManager.SetProperties(Library.Objects.LibraryOID, new[] { ObjectPropertyBuilder.Create("MULTIDOC", Library.Attributes.CharCode.Tag) });
			IWindowForm window = OpenLibrary();
			try
			{
				_Client.OnUi(() => PluginClient.Find<TextBox>(PluginClient.ShowPage(window, Page), "_TemplateCodeTextBox").Text = "");
				_Client.PerformWhenEnabled(window, StandardActionNames.ActionSaveObject);
				Assert.Empty(_Client.TakeShownErrors());
				Assert.Null(Stored(Library.Attributes.CharCode.Tag));
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
				// The module's start would put its default back; the other jobs find the library as the module leaves it.
				_Client.Session.Session.ObjectDataManager.SetProperties(Library.Objects.LibraryOID, new[] { ObjectPropertyBuilder.Create("MULTIDOC", Library.Attributes.CharCode.Tag) });
			}
		}

		/// <summary>The administrator's receipts request of the library page (an action of the page, 037 installs it in the page's
		/// action manager): its dialog, once it shows.</summary>
		Form OpenReceiptsSearch(IWindowForm window)
		{
			Dravodor.FUIS.Action request = null;
			PluginClient.WaitUntil(30, () => _Client.OnUi(() =>
			{
				var page = (BasePropertiesControl)PluginClient.ShowPage(window, Page);
				request = ((ActionManager)page.ActionManager).FindFUISAction(ReceiptsAction);
				return request != null && request.Enabled && request.Visible;
			}), () => "the administrator's receipts request is not offered");
			Func<Exception> failure = _Client.BeginOnUi(() => request.Do());
			return _Client.WaitForForm(f => f.Visible && f.GetType().Name == "SearchEDIRecordsForm", 30, failure);
		}

		[Fact]
		public void TheReceiptsSearchOfAPeriodRunsToItsEnd()
		{
			IWindowForm window = OpenLibrary();
			try
			{
				Form search = OpenReceiptsSearch(window);
				_Client.BeginOnUi(() => PluginClient.Find<Button>(search, "_SearchAndAddInQueueButton").PerformClick());
				string[] shown = null, errors = null;
				PluginClient.WaitUntil(60, () => (shown = _Client.TakeShownMessages()).Length > 0 | (errors = _Client.TakeShownErrors()).Length > 0);
				Assert.Empty(errors);
				Assert.Equal(new[] { "Request receipts for period: The work is completed." }, shown);
				_Client.OnUi(() => search.Close());
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
		}

		[Fact]
		public void TheReceiptsSearchRefusesAPeriodThatEndsBeforeItStarts()
		{
			IWindowForm window = OpenLibrary();
			try
			{
				Form search = OpenReceiptsSearch(window);
				_Client.BeginOnUi(() =>
				{
					PluginClient.Find<DateTimePicker>(search, "_FromDateTimePicker").Value = DateTime.Now.Date;
					PluginClient.Find<DateTimePicker>(search, "_ToDateTimePicker").Value = DateTime.Now.Date.AddDays(-3);
					PluginClient.Find<Button>(search, "_SearchAndAddInQueueButton").PerformClick();
				});
				string[] errors = null;
				PluginClient.WaitUntil(30, () => (errors = _Client.TakeShownErrors()).Length > 0);
				Assert.StartsWith("The date range is incorrect.", errors.Single());
				Assert.Empty(_Client.TakeShownMessages());
				_Client.OnUi(() => search.Close());
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
		}
		[Fact]
		public void AUserWhoIsNoAdministratorIsNotOfferedTheReceiptsRequest()
		{
			string login = "edi" + Guid.NewGuid().ToString("N").Substring(0, 8);
			var users = _Client.Session.Session.AccessControlManager.UserManagment;
			DS.OID user = users.Create(new UserInfo { Login = login, FullName = "EDI user " + login });
			using (var changer = users.ChangePassword(user))
			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.FromXmlString(changer.ScramblingKeyXmlString);
				changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes("Secret-4"), false);
			}
			_Client.Session.Session.ObjectDataManager.AccessControlManager.SetACL(Library.Objects.LibraryOID, user, ACL.AllAllowed, ACL.Fields.All);
			var session = _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, login, "Secret-4")));
			IWindowForm window = null;
			try
			{
				window = _Client.OnUi(() => session.ViewSite.CreateFormManager().OpenForm(session, null, Library.Objects.LibraryOID, null, true));
				_Client.WaitForWindow(window);
				PluginClient.WaitUntil(30, () => _Client.OnUi(() =>
				{
					var page = (BasePropertiesControl)PluginClient.ShowPage(window, Page);
					var request = ((ActionManager)page.ActionManager).FindFUISAction(ReceiptsAction);
					return request != null && !request.Visible;
				}), () => "the receipts request is offered to " + login);
			}
			finally
			{
				_Client.OnUi(() =>
				{
					if (window != null) window.Form.Close();
					session.Dispose();
				});
			}
		}
	}
}
