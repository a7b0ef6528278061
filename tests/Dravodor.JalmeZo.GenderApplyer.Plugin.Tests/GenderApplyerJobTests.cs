using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Genders = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Gender;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.GenderApplyer.Plugin.Tests
{
	// The gender applyer (206), loaded by the client from its Plugins folder, run from the Tools menu of an object browser of a client
	// logged in to a server with the business-logic module (which deploys the genders): the wizard scans the physical persons'
	// dictionaries (032's schema, which the "Physical person subsystem" module deploys as it starts) for persons with no gender, gives each the gender its
	// patronymic (the display name of its middle-name record) tells, and writes the persons it could not resolve (or that have no
	// patronymic) to the report file.
	public class GenderApplyerJobTests : IClassFixture<BusinessLogicClient>
	{
		readonly BusinessLogicClient _Client;

		public GenderApplyerJobTests(BusinessLogicClient client)
		{
			_Client = client;
			PluginClient.LoadPlugin("Dravodor.JalmeZo.GenderApplyer.Plugin");
			PhysicalPersonModule.Start(_Client);
		}

		IObjectDataManager Data
		{
			get { return _Client.Session.Session.ObjectDataManager; }
		}

		DS.OID MakePerson(DS.OID dictionary, string name, string patronymic)
		{
			var properties = new System.Collections.Generic.List<DS.ObjectProperty> {
				ObjectPropertyBuilder.Create(PhysicalPerson.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName) };
			if (patronymic != null)
				properties.Add(ObjectPropertyBuilder.Create(Data.CreateObject(Objects.MiddleNameDictionaryOID, Folder.Attributes.Records.Tag,
					ObjectPropertyBuilder.Create(Objects.MiddleNameCategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(patronymic, ObjectsSchema.PropertyTags.DisplayName)), PropertyTags.MiddleName));
			return Data.CreateObject(dictionary, Folder.Attributes.Records.Tag, properties.ToArray());
		}

		/// <summary>The person's gender, or null when it has none.</summary>
		DS.OID? GenderOf(DS.OID person)
		{
			DS.ObjectProperty property = Data.GetProperties(person, PropertyTags.Gender)[0];
			if (!Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(property.PropertyTag, PropertyTags.Gender)) return null;
			return property.Value.GetoidVal();
		}

		/// <summary>Next (Finish on the last page), as the user clicks it; from the file page the progress page runs the scan.</summary>
		void ClickNext(Dravodor.FUIS.Wizard.Master wizard)
		{
			_Client.OnUi(() =>
			{
				Assert.True(wizard.NextEnabled);
				PluginClient.Find<Button>(wizard, "_NextButton").PerformClick();
			});
			PluginClient.WaitUntil(60, () => _Client.OnUi(() => !(wizard.CurrentPage is Dravodor.FUIS.Wizard.Blocks.ActionsPage)));
			var error = _Client.OnUi(() => wizard.CurrentPage as Dravodor.FUIS.Wizard.Blocks.ActionsErrorPage);
			Assert.True(error == null, error == null ? "" : error.Exception.ToString());
		}

		[Fact]
		public void TheWizardGivesThePersonsTheGenderOfTheirPatronymicAndReportsTheOthers()
		{
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID man = MakePerson(Objects.PhysicalPersonDictionaryOID, "Man " + suffix, "Петрович");
			DS.OID woman = MakePerson(Objects.PhysicalPersonDictionaryOutOID, "Woman " + suffix, "Ивановна");
			DS.OID unknown = MakePerson(Objects.PhysicalPersonDictionaryFromAnotherCityOID, "Unknown " + suffix, "Smith");
			DS.OID nameless = MakePerson(Objects.PhysicalPersonDictionaryOID, "Nameless " + suffix, null);
			string report = Path.Combine(Path.GetTempPath(), "GenderApplyerReport-" + suffix + ".txt");

			BrowserForm browser = _Client.OnUi(() =>
			{
				var form = (BrowserForm)_Client.Session.ViewSite.CreateBrowserForm();
				var root = _Client.Session.OpenObject(Objects.PhysicalPersonDictionaryOID);
				root.SetRoot();
				form.ObjectsTree.AppendRootObject(root, null);
				form.Show();
				Application.DoEvents();
				form.ObjectsTree.SelectItems(new Dravodor.JalmeZo.ObjectModel.DataRepresentation.SelectedItem(root));
				Application.DoEvents();
				return form;
			});
			try
			{
				// Tools > "Apply genders...": the wizard (modal) on its welcome page.
				var started = _Client.BeginOnUi(() =>
				{
					var tools = (ToolStripMenuItem)PluginClient.FindItem(browser, "MenuItemTools");
					tools.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Apply genders...").PerformClick();
				});
				var wizard = (Dravodor.FUIS.Wizard.Master)_Client.WaitForForm(f => f.GetType().Name == "GenderApplyerWizard" && f.Visible, 60, started);
				Assert.Equal("WelcomePage", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
				ClickNext(wizard);
				Assert.Equal("SelectFile", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
				_Client.OnUi(() => PluginClient.Find<TextBox>(wizard, "_TextBox_FileName").Text = report);
				ClickNext(wizard);
				Assert.Equal("FinishPage", _Client.OnUi(() => wizard.CurrentPage.GetType().Name));
				Assert.Contains(report, _Client.OnUi(() => PluginClient.Find<TextBox>(wizard, "textBoxReport1").Text));
				ClickNext(wizard);
				Assert.Null(started());
			}
			finally
			{
				_Client.OnUi(() => browser.Close());
			}

			Assert.True(OIDs.Equals(Genders.Male.OID, GenderOf(man).Value));
			Assert.True(OIDs.Equals(Genders.Female.OID, GenderOf(woman).Value));
			Assert.Null(GenderOf(unknown));
			string text = File.ReadAllText(report);
			File.Delete(report);
			Assert.Contains("Unknown " + suffix, text);
			Assert.Contains(OIDs.ToString(unknown), text);
			Assert.Null(GenderOf(nameless));
			Assert.Contains("Nameless " + suffix, text);
			Assert.DoesNotContain("Man " + suffix, text);
		}
	}
}
