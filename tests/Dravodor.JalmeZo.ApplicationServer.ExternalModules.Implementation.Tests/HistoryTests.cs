using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using HistorySchema = Dravodor.JalmeZo.ExternalModules.History.Schema;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

// 144: the history module program records the changes of the objects whose category has history on (inherits
// "JalmeZo.History.Document", as the administrator turns it on for a category): each change becomes an <Event> in the
// "Additional data" of the history entry the object's "Modifications history" refers to.
[Collection("Modules")]
public class HistoryTests
{
	const string Name = "History";
	readonly ModulesServer _Server;

	public HistoryTests(ModulesServer server)
	{
		_Server = server;
	}

	[Fact]
	public void ChangeOfAnObjectIsRecordedAndReadBackAsItsHistory()
	{
		_Server.Requires("Business logic");
		_Server.Release(Name);
		using (_Server.Start(ModulesServer.Programs[Name][0], ModulesServer.Programs[Name][1], Name))
		{
			ISession admin = ModulesServer.Administrator();
			// Changes made by the administrator are not recorded (EventSubscriber): the change is a user's.
			string login = "history" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID user = admin.AccessControlManager.UserManagment.Create(new UserInfo { Login = login, FullName = "History user " + login });
			using (var changer = admin.AccessControlManager.UserManagment.ChangePassword(user))
			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.FromXmlString(changer.ScramblingKeyXmlString);
				changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes("Secret-3"), false);
			}
			IObjectDataManager adminData = admin.ObjectDataManager;
			DS.OID folder = adminData.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create("History check " + Guid.NewGuid().ToString("N"), ObjectsSchema.PropertyTags.DisplayName));
			adminData.AccessControlManager.SetACL(folder, user, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.AllAllowed, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.All);
			IObjectDataManager data = ModulesServer.Login(login, "Secret-3").ObjectDataManager;
			DS.OID category = adminData.CategoriesManager.GetObjectCategory(folder);
			if (!adminData.CategoriesManager.IsOrInheritedFrom(category, HistorySchema.Document.Category.OID))
				adminData.CategoriesManager.AppendParentCategories(category, HistorySchema.Document.Category.OID);

			string renamed = "Renamed " + Guid.NewGuid().ToString("N");
			data.SetProperties(folder, new[] { ObjectPropertyBuilder.Create(renamed, ObjectsSchema.PropertyTags.DisplayName) });

			// As in VelveLinTests: a module's notification the server skipped comes with the next event, so the change is made again
			// every 20 s.
			string events = null;
			for (int second = 1; second <= 120 && (events == null || !events.Contains(renamed)); second++, Thread.Sleep(1000))
			{
				if (second % 20 == 0)
					data.SetProperties(folder, new[] { ObjectPropertyBuilder.Create(renamed, ObjectsSchema.PropertyTags.DisplayName) });
				events = _History(adminData, folder);
			}
			Assert.NotNull(events);
			Assert.Contains("<Event", events);
			Assert.Contains(renamed, events);
		}
	}

	// The events of the object's history entry, or null while it has none.
	static string _History(IObjectDataManager data, DS.OID objectOID)
	{
		DS.ObjectProperty history = data.GetProperties(objectOID, new[] { HistorySchema.Document.Attributes.ModificationsHistory.Tag })[0];
		if (!Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(history.PropertyTag, HistorySchema.Document.Attributes.ModificationsHistory.Tag))
			return null;
		DS.OID entry = history.Value.GetoidVal();
		var text = new MemoryStream();
		using (StreamEx stream = data.UpdateBinaryStream(entry, HistorySchema.Entry.Attributes.AdditionalData.Tag, BinaryStreamAccessMode.Read))
			for (byte[] chunk; (chunk = stream.ReadData(65536)) != null && chunk.Length > 0; )
				text.Write(chunk, 0, chunk.Length);
		return Encoding.UTF8.GetString(text.ToArray());
	}
}
