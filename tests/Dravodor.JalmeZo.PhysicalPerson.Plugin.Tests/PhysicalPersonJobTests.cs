using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using JalmeZo.ClientPluginJobs;
using Xunit;
using Person = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PhysicalPerson;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin.Tests
{
	// The physical persons' page (212 PhysicalPersonInplaceContainerForm, which the client shows on the persons' dictionaries), loaded
	// by the client from its Plugins folder, in a client logged in to a server that runs the "Physical person subsystem" module, which
	// deploys the physical persons' schema (032's own embedded XML) as it starts.
	public class PhysicalPersonJobTests : IClassFixture<PluginClient>
	{
		const string PersonsPage = "Dravodor.JalmeZo.PhysicalPerson.Plugin.PhysicalPersonInplaceContainerForm";
		readonly PluginClient _Client;

		public PhysicalPersonJobTests(PluginClient client)
		{
			_Client = client;
			PluginClient.LoadPlugin("Dravodor.JalmeZo.PhysicalPerson.Plugin");
			PhysicalPersonModule.Start(_Client);
		}

		static Control[] Descendants(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c))).ToArray();
		}

		/// <summary>The names the page's list shows (its rows, read from the container it lists).</summary>
		string[] Listed(IObjectContainerInplaceForm page)
		{
			return _Client.OnUi(() =>
			{
				var rows = page.ObjectContainerView.ObjectContainer;
				if (rows == null) return new string[0];
				rows.Position = 0;
				return rows.QueryObjects(rows.Count, true).Select(row => row[ObjectsSchema.PropertyTags.DisplayName])
					.Select(displayName => displayName.Exists ? displayName.StringValue : null).ToArray();
			});
		}

		/// <summary>An object's display name on the server, or null when it has none.</summary>
		string NameOf(DS.OID id)
		{
			DS.ObjectProperty property = _Client.Session.Session.ObjectDataManager.GetProperties(id, ObjectsSchema.PropertyTags.DisplayName)[0];
			return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(property.PropertyTag, ObjectsSchema.PropertyTags.DisplayName)
				? property.Value.GetstrVal() : null;
		}

		/// <summary>The persons' dictionary's window (as the form manager opens an object), on the plug-in's "Records" page.</summary>
		IObjectContainerInplaceForm OpenPersonsPage(out IWindowForm window)
		{
			IWindowForm opened = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, Objects.PhysicalPersonDictionaryOID, null, true));
			window = opened;
			_Client.WaitForWindow(opened);
			var page = (IObjectContainerInplaceForm)_Client.OnUi(() => PluginClient.ShowPage(opened, "PhysicalPersonInplaceContainerForm"));
			Assert.Equal(PersonsPage, page.GetType().FullName);
			return page;
		}

		[Fact]
		public void ThePersonsPageCreatesAPersonInTheDictionaryAndListsIt()
		{
			string name = "Person " + Guid.NewGuid().ToString("N").Substring(0, 8);
			try
			{
				CreateThroughThePage(name);
			}
			finally
			{
				// Removed again: the persons' dictionaries keep no test person without a patronymic (206's wizard reports each one).
				var made = Records().Where(r => NameOf(r) == name).ToArray();
				if (made.Length != 0) _Client.Session.Session.ObjectDataManager.DeleteObjects(made);
			}
		}

		DS.OID[] Records()
		{
			return _Client.OnUi(() =>
			{
				using (var dictionary = _Client.Session.OpenObject(Objects.PhysicalPersonDictionaryOID))
				using (var container = dictionary[Folder.Attributes.Records.Tag].OpenChildrenObjectsContainer())
					return container.GetObjectOIDs(container.Count, false);
			});
		}

		void CreateThroughThePage(string name)
		{
			IWindowForm window;
			var page = OpenPersonsPage(out window);
			try
			{
				// The page's create button (the plug-in's "Create" text), then the new record's category in the "Child categories"
				// dialog: a physical person.
				var started = _Client.BeginOnUi(() => page.ActionManager.FindFUISAction("CreateObject").Do());
				var categories = _Client.WaitForForm(f => f is ChildCategoriesForm && f.Visible, 60, started);
				_Client.OnUi(() =>
				{
					Descendants(categories).OfType<ListView>().First().Items.Cast<ListViewItem>()
						.First(i => Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(Person.Category.OID, (DS.OID)i.Tag)).Selected = true;
					((Button)categories.AcceptButton).PerformClick();
				});
				// The new person's card: its name, then Save and close.
				var card = (IWindowForm)_Client.WaitForForm(f => f is IWindowForm && f != window.Form && f.Visible, 60, started);
				_Client.WaitForWindow(card);
				_Client.OnUi(() =>
				{
					PluginClient.ShowPage(card, "_PropertyGrid");
					var grid = Descendants(card.Form).OfType<PropertyGrid>().First();
					TypeDescriptor.GetProperties(grid.SelectedObject).Cast<PropertyDescriptor>().First(p => p.DisplayName == "Display name")
						.SetValue(grid.SelectedObject, name);
				});
				_Client.PerformWhenEnabled(card, "ActionSaveObjectAndCloseForm");
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => card.Form.IsDisposed || !card.Form.Visible),
					() => string.Join("; ", _Client.TakeShownMessages()));
				Assert.Null(started());
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}

			// The dictionary's window opened again: the page lists the new person (a list still being read on its first opening, while
			// the card saved, may miss the record's event until it is read again).
			page = OpenPersonsPage(out window);
			try
			{
				PluginClient.WaitUntil(30, () => Listed(page).Contains(name), () => string.Join(", ", Listed(page)));
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}

			// Stored on the server: a physical person among the dictionary's records.
			var person = Records().Single(r => NameOf(r) == name);
			Assert.True(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(Person.Category.OID,
				_Client.Session.Session.ObjectDataManager.GetProperties(person, ObjectsSchema.PropertyTags.ObjectCategoryOID)[0].Value.GetoidVal()));
		}

		[Fact]
		public void OnAPersonDocumentThePageAddsExistingPersonsAndCreatesNone()
		{
			// A person document (032's category), made on the server; its window shows the plug-in's page on its correspondents.
			DS.OID document = _Client.Session.Session.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create(Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("Letter " + Guid.NewGuid().ToString("N").Substring(0, 8), ObjectsSchema.PropertyTags.DisplayName));
			IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, document, null, true));
			try
			{
				_Client.WaitForWindow(window);
				var page = (IObjectContainerInplaceForm)_Client.OnUi(() => PluginClient.ShowPage(window, "PhysicalPersonInplaceContainerForm"));
				Assert.Equal(PersonsPage, page.GetType().FullName);
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => page.ObjectContainerView.ObjectContainer != null));
				Assert.True(_Client.OnUi(() => Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(
					Document.Attributes.PhysicalPeronsCorrespondents.Tag, page.ObjectContainerView.ObjectContainer.ContainerAttribute.Tag)));
				// Persons are only added from the dictionaries to a document: its create button is off, its add button on.
				PluginClient.WaitUntil(30, () => _Client.OnUi(() =>
				{
					var create = page.ActionManager.FindFUISAction("CreateObject");
					var add = page.ActionManager.FindFUISAction("AppendReferences");
					return create != null && !create.Enabled && add != null && add.Enabled;
				}), () => string.Join(", ", _Client.OnUi(() => page.ActionManager.FUISActions.Select(a => a.Name + (a.Enabled ? "+" : "-")).ToArray())));
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
		}
	}
}
