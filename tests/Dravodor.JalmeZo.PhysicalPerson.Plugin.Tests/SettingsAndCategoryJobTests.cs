using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using JalmeZo.ServerHarness;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using JalmeZo.ClientPluginJobs;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin.Tests
{
	// 212's settings form (PhysicalPersonSettings, on the subsystem's folder) and its category card (DictionaryCategoryPhysicalPerson, the
	// card of a "Category physical person" record), loaded by the client from its Plugins folder, in a client logged in to a server that
	// runs the "Physical person subsystem" module, which deploys 032's schema (its own embedded XML) as it starts.
	public class SettingsAndCategoryJobTests : IClassFixture<PluginClient>
	{
		readonly PluginClient _Client;

		public SettingsAndCategoryJobTests(PluginClient client)
		{
			_Client = client;
			PluginClient.LoadPlugin("Dravodor.JalmeZo.PhysicalPerson.Plugin");
			PhysicalPersonModule.Start(_Client);
		}

		IWindowForm Open(DS.OID id)
		{
			IWindowForm window = _Client.OnUi(() => _Client.Session.ViewSite.CreateFormManager().OpenForm(_Client.Session, null, id, null, true));
			_Client.WaitForWindow(window);
			return window;
		}

		void SaveAndClose(IWindowForm window)
		{
			_Client.PerformWhenEnabled(window, "ActionSaveObjectAndCloseForm");
			PluginClient.WaitUntil(30, () => _Client.OnUi(() => window.Form.IsDisposed || !window.Form.Visible),
				() => string.Join("; ", _Client.TakeShownMessages().Concat(_Client.TakeShownErrors())));
		}

		DS.ObjectProperty Stored(DS.OID id, DS.TPropertyTag tag)
		{
			return _Client.Session.Session.ObjectDataManager.GetProperties(id, tag)[0];
		}

		[Fact]
		public void TheSettingsFormStoresTheSubsystemsSettings()
		{
			var window = Open(Objects.PhysicalPersonSubsystemFolderOID);
			bool was;
			try
			{
				var form = _Client.OnUi(() => PluginClient.ShowPage(window, "PhysicalPersonSettings"));
				var box = _Client.OnUi(() => PluginClient.Find<CheckBox>(form, "_CheckBox_DeletePP"));
				// The administrator may change the flags: the box is on; it is ticked (or cleared) as a user clicks it.
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => box.Enabled && box.Visible));
				was = _Client.OnUi(() => box.Checked);
				_Client.OnUi(() => box.Checked = !was);
				SaveAndClose(window);
			}
			finally
			{
				_Client.OnUi(() => { if (!window.Form.IsDisposed) window.Form.Close(); });
			}

			// Stored on the subsystem's folder as a boolean, and shown again when its window opens anew.
			var stored = Stored(Objects.PhysicalPersonSubsystemFolderOID, PropertyTags.ObligatoryFieldsAtADelete);
			Assert.True(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(PropertyTags.ObligatoryFieldsAtADelete, stored.PropertyTag));
			Assert.Equal(!was, stored.Value.GetbVal());
			window = Open(Objects.PhysicalPersonSubsystemFolderOID);
			try
			{
				var form = _Client.OnUi(() => PluginClient.ShowPage(window, "PhysicalPersonSettings"));
				Assert.Equal(!was, _Client.OnUi(() => PluginClient.Find<CheckBox>(form, "_CheckBox_DeletePP").Checked));
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
		}

		[Fact]
		public void TheSettingsFormLetsNoOtherUserThanAnAdministratorChangeTheSettings()
		{
			// A user of no group, made by the administrator, logs in to the client.
			var users = _Client.Session.Session.AccessControlManager.UserManagment;
			string login = "pp" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID user = users.Create(new UserInfo { Login = login, FullName = "Person settings " + login });
			using (var changer = users.ChangePassword(user))
			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.FromXmlString(changer.ScramblingKeyXmlString);
				changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes("Secret-1"), false);
			}
			var stored = Stored(Objects.PhysicalPersonSubsystemFolderOID, PropertyTags.ObligatoryFieldsAtADelete);
			bool set = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(PropertyTags.ObligatoryFieldsAtADelete, stored.PropertyTag) && stored.Value.GetbVal();
			using (var session = _Client.OnUi(() => PluginClient.Login(ServerProcess.ConnectionString(ServerProcess.TcpUrl, login, "Secret-1"))))
			{
				IWindowForm window = _Client.OnUi(() => session.ViewSite.CreateFormManager().OpenForm(session, null, Objects.PhysicalPersonSubsystemFolderOID, null, true));
				try
				{
					_Client.WaitForWindow(window);
					var form = _Client.OnUi(() => PluginClient.ShowPage(window, "PhysicalPersonSettings"));
					var box = _Client.OnUi(() => PluginClient.Find<CheckBox>(form, "_CheckBox_DeletePP"));
					// The stored settings are shown, and the user can change none of them.
					PluginClient.WaitUntil(30, () => _Client.OnUi(() => box.Visible && !box.Enabled && box.Checked == set),
						() => _Client.OnUi(() => box.Visible + " " + box.Enabled + " " + box.Checked + " " + set));
				}
				finally
				{
					_Client.OnUi(() => window.Form.Close());
				}
			}
		}

		/// <summary>The records of the dictionary of categories of physical persons (on the server).</summary>
		DS.OID[] Categories()
		{
			return _Client.OnUi(() =>
			{
				using (var dictionary = _Client.Session.OpenObject(Objects.CategoryPhysicalPersonDictionaryOID))
				using (var container = dictionary[Folder.Attributes.Records.Tag].OpenChildrenObjectsContainer())
					return container.GetObjectOIDs(container.Count, false);
			});
		}

		string StoredText(DS.OID id, DS.TPropertyTag tag)
		{
			var property = Stored(id, tag);
			return Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(tag, property.PropertyTag) ? property.Value.GetstrVal() : null;
		}

		/// <summary>
		/// A new record through the plug-in's page of the dictionary (its create button, "Category physical person" in the child
		/// categories dialog), its card filled in as a user types; returns the card after Save and close was pressed.
		/// </summary>
		IWindowForm CreateCategory(string name, string codifier)
		{
			var window = Open(Objects.CategoryPhysicalPersonDictionaryOID);
			try
			{
				var page = (IObjectContainerInplaceForm)_Client.OnUi(() => PluginClient.ShowPage(window, "PhysicalPersonInplaceContainerForm"));
				var started = _Client.BeginOnUi(() => page.ActionManager.FindFUISAction("CreateObject").Do());
				var categories = _Client.WaitForForm(f => f is ChildCategoriesForm && f.Visible, 60, started);
				_Client.OnUi(() =>
				{
					ListViewOf(categories).Items.Cast<ListViewItem>()
						.First(i => Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(CategoryPhysicalPerson.Category.OID, (DS.OID)i.Tag)).Selected = true;
					((Button)categories.AcceptButton).PerformClick();
				});
				var card = (IWindowForm)_Client.WaitForForm(f => f is IWindowForm && f != window.Form && f.Visible, 60, started);
				_Client.WaitForWindow(card);
				Fill(card, name, codifier);
				_Client.PerformWhenEnabled(card, "ActionSaveObjectAndCloseForm");
				Assert.Null(started());
				return card;
			}
			finally
			{
				_Client.OnUi(() => window.Form.Close());
			}
		}

		static ListView ListViewOf(Control parent)
		{
			return parent as ListView ?? parent.Controls.Cast<Control>().Select(ListViewOf).FirstOrDefault(l => l != null);
		}

		void Fill(IWindowForm card, string name, string codifier)
		{
			_Client.OnUi(() =>
			{
				var form = PluginClient.ShowPage(card, "DictionaryCategoryPhysicalPerson");
				if (name != null) PluginClient.Find<TextBox>(form, "textBox_DisplayName").Text = name;
				PluginClient.Find<TextBox>(form, "textBox_NumberCategory").Text = codifier;
			});
		}

		void WaitClosed(IWindowForm card)
		{
			PluginClient.WaitUntil(30, () => _Client.OnUi(() => card.Form.IsDisposed || !card.Form.Visible),
				() => string.Join("; ", _Client.TakeShownMessages().Concat(_Client.TakeShownErrors())));
		}

		[Fact]
		public void TheCategoryCardCreatesAndEditsARecordOfTheDictionary()
		{
			string name = "Category " + Guid.NewGuid().ToString("N").Substring(0, 8);
			try
			{
				WaitClosed(CreateCategory(name, "17"));
				var record = Categories().Single(r => StoredText(r, ObjectsSchema.PropertyTags.DisplayName) == name);
				Assert.True(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(CategoryPhysicalPerson.Category.OID,
					Stored(record, ObjectsSchema.PropertyTags.ObjectCategoryOID).Value.GetoidVal()));
				Assert.Equal("17", StoredText(record, CategoryPhysicalPerson.Attributes.Codifier.Tag));

				// The record's card shows what is stored; its codifier changed and saved.
				var card = Open(record);
				Assert.Equal("17", _Client.OnUi(() => PluginClient.Find<TextBox>(PluginClient.ShowPage(card, "DictionaryCategoryPhysicalPerson"), "textBox_NumberCategory").Text));
				Fill(card, null, "18");
				SaveAndClose(card);
				Assert.Equal("18", StoredText(record, CategoryPhysicalPerson.Attributes.Codifier.Tag));
				Assert.Equal(name, StoredText(record, ObjectsSchema.PropertyTags.DisplayName));
				// Its name in capitals: the record is no duplicate of itself, saved.
				card = Open(record);
				Fill(card, name.ToUpperInvariant(), "18");
				SaveAndClose(card);
				Assert.Equal(name.ToUpperInvariant(), StoredText(record, ObjectsSchema.PropertyTags.DisplayName));
			}
			finally
			{
				var made = Categories().Where(r => string.Equals(StoredText(r, ObjectsSchema.PropertyTags.DisplayName), name, StringComparison.OrdinalIgnoreCase)).ToArray();
				if (made.Length != 0) _Client.Session.Session.ObjectDataManager.DeleteObjects(made);
			}
		}
	

		[Fact]
		public void TheCategoryCardRefusesARecordTheDictionaryHoldsAlready()
		{
			string name = "Category " + Guid.NewGuid().ToString("N").Substring(0, 8);
			try
			{
				WaitClosed(CreateCategory(name, "31"));
				// The same name and codifier again: the card is not saved, it stays open and marks both fields with the plug-in's
				// "record exists" text.
				var card = CreateCategory(name, "31");
				var form = _Client.OnUi(() => PluginClient.ShowPage(card, "DictionaryCategoryPhysicalPerson"));
				var errors = (ErrorProvider)form.GetType().GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				string exists = new ResourceManager("Dravodor.JalmeZo.PhysicalPerson.Plugin.Resources", form.GetType().Assembly).GetString("DictionaryRecordIsExist");
				PluginClient.WaitUntil(30, () => _Client.OnUi(() => errors.GetError(PluginClient.Find<TextBox>(form, "textBox_DisplayName")) == exists
					&& errors.GetError(PluginClient.Find<TextBox>(form, "textBox_NumberCategory")) == exists));
				Assert.True(_Client.OnUi(() => card.Form.Visible));
				Assert.Single(Categories().Where(r => StoredText(r, ObjectsSchema.PropertyTags.DisplayName) == name));

				// Another codifier under the same name is another record: saved.
				Fill(card, null, "32");
				SaveAndClose(card);
				Assert.Equal(new[] { "31", "32" }, Categories().Where(r => StoredText(r, ObjectsSchema.PropertyTags.DisplayName) == name)
					.Select(r => StoredText(r, CategoryPhysicalPerson.Attributes.Codifier.Tag)).OrderBy(c => c).ToArray());
			}
			finally
			{
				var made = Categories().Where(r => StoredText(r, ObjectsSchema.PropertyTags.DisplayName) == name).ToArray();
				if (made.Length != 0) _Client.Session.Session.ObjectDataManager.DeleteObjects(made);
			}
		}
	}

	// 212's combobox that keeps its first value, on a value typed instead of picked from its list.
	public class ComboBoxWithDirtyStateTests
	{
		[Fact]
		public void AValueTypedInsteadOfPickedIsDirty()
		{
			Type type = PluginClient.LoadPlugin("Dravodor.JalmeZo.PhysicalPerson.Plugin").GetType("Dravodor.JalmeZo.PhysicalPerson.Plugin.ComboBoxWithDirtyState");
			using (var combo = (ComboBox)Activator.CreateInstance(type, true))
			{
				type.GetProperty("InitializeValue").SetValue(combo, "Kyiv");
				combo.Text = "Lviv";
				Assert.True((bool)type.GetProperty("Dirty").GetValue(combo));
			}
		}
	}
}
