using System;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using RoutesSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils.User;
using Reminder = Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema.Reminder;

// 040: when the business logic (134) starts a point of a route, the document routing module makes it a task: the point goes into
// the task folder ("Incoming tasks") of its performer and into the author's "Outgoing tasks". Both are employees of a department,
// made from 040's executor template (its task folders). 040 reads the started point inside 134's start transaction, through its own
// session: the server keeps a transaction per thread, so 040 runs beside 134 in the server's embedded loader, as the modules are
// deployed (003's autoconfig: a module without a type is Embedded).
public class RouteTasksTests : IClassFixture<ModulesServer>
{
	const string Name = "EDMS.RoutingDocuments";
	// 040's executor template (Schemas.Templates.Objects.Employee.Executor.Minimal.xml) and its Base point category
	// (EDMS_Routes_BasePoint); the employee's task folders (096 PropertyTags.User_TaskSubsystem).
	static readonly DS.OID ExecutorTemplate = OIDs.FromString("000000040D69CE6A31DB4090982779BA914A66E3");
	static readonly DS.OID BasePoint = OIDs.FromString("00000004938A81D2898E46C28B2F65CDBDAD47F6");
	static readonly DS.TPropertyTag TaskInbox = Tags.FromString("0x818F0F00");
	static readonly DS.TPropertyTag TaskOutBox = Tags.FromString("0x81910F00");

	readonly ModulesServer _Server;

	public RouteTasksTests(ModulesServer server)
	{
		_Server = server;
	}

	static DS.OID _TaskFolder(IObjectDataManager data, DS.OID employee, DS.TPropertyTag folder)
	{
		DS.ObjectProperty property = data.GetProperties(employee, new[] { folder })[0];
		Assert.True(Tags.Equals(property.PropertyTag, folder), "the employee has no task folder");
		return property.Value.GetoidVal();
	}

	[Fact]
	public void APerformerGetsTheStartedPointAsATaskInItsTaskFolder()
	{
		_Server.Requires("Business logic");
		ModulesServer.Embedded(Name, ModulesServer.Programs[Name][0]);
		_SendAndCheckTasks();
	}

	// The administrator stops the business logic and starts it again, then the document routing module (which takes the business
	// logic's route and persistent events through its session), the server running on: a point started afterwards is a task again
	// (034's shared users and departments caches are built anew for the new session).
	[Fact]
	public void APerformerGetsTheTaskAfterTheModulesAreRestarted()
	{
		_Server.Requires("Business logic");
		ModulesServer.Embedded(Name, ModulesServer.Programs[Name][0]);
		_SendAndCheckTasks();
		var modules = ModulesServer.Administrator().ExternalModulesManager;
		foreach (string name in new[] { "Business logic", Name })
		{
			DS.OID module = ModulesServer.Find(modules, name).ObjectID;
			modules.StopExternalModule(module);
			modules.StartExternalModule(module);
		}
		_SendAndCheckTasks();
	}

	// A reminder (103) is a recurrent task of the EDMS whose responsible module is "EDMS.Recurrent tasks": at its time the server's task
	// manager asks that module by name for its task executor (133 TaskExecutor). The executor sends the reminder's text as a task of
	// a route from the reminder's owner to its recipients, so the recipient finds the task in its task folder.
	[Fact]
	public void AReminderAtItsTimeGivesItsRecipientATask()
	{
		_Server.Requires("Business logic");
		ModulesServer.Embedded(Name, ModulesServer.Programs[Name][0]);
		ModulesServer.Embedded("EDMS.Recurrent tasks", "Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks");
		ISession admin = ModulesServer.Administrator();
		IObjectDataManager data = admin.ObjectDataManager;
		string id = Guid.NewGuid().ToString("N").Substring(0, 8);
		DS.OID author, performer;
		_Employees(admin, id, out author, out performer);
		DS.OID reminder = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
			ObjectPropertyBuilder.Create(Reminder.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
			ObjectPropertyBuilder.Create("Reminder " + id, ObjectsSchema.PropertyTags.DisplayName),
			ObjectPropertyBuilder.Create("Call back " + id, Reminder.Attributes.EDMS_FIELD_DOCUMENT_CONTENT.Tag),
			ObjectPropertyBuilder.Create(new[] { performer }, Reminder.Attributes.Recipients.Tag));
		data.AccessControlManager.SetOwner(reminder, author);
		data.AccessControlManager.SetACL(reminder, author, ACL.AllAllowed, ACL.Fields.All);

		using (var tasks = (ITaskExecutor)admin.ExternalModulesManager.GetExternalModuleInterface("EDMS.Recurrent tasks", typeof(ITaskExecutor).FullName))
			tasks.Execute(reminder);

		Assert.Single(data.GetChildren(_TaskFolder(data, performer, TaskInbox), BL.Folder.Attributes.Documents.Tag));
	}

	// A department and its two employees, as the program makes them (015's Utils.User: the account, its department and category,
	// the template).
	static void _Employees(ISession admin, string id, out DS.OID author, out DS.OID performer)
	{
		IObjectDataManager data = admin.ObjectDataManager;
		DS.OID department = data.CreateObject(BL.DepartmentDictionary.Folder.OID, BL.DepartmentDictionary.Attributes.Departments.Tag,
			ObjectPropertyBuilder.Create(BL.Department.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
			ObjectPropertyBuilder.Create(BL.Templates.Department, BL.Department.Attributes.Template.Tag),
			ObjectPropertyBuilder.Create("Tasks " + id, ObjectsSchema.PropertyTags.DisplayName));
		author = OIDs.NewOID(0);
		performer = OIDs.NewOID(0);
		foreach (var user in new[] { Tuple.Create(author, "author" + id), Tuple.Create(performer, "performer" + id) })
			new Employee(admin, "Route " + user.Item2, user.Item2, "Secret-5", user.Item1, department, ExecutorTemplate)
			{ CategoryID = BL.Employee.Category.OID, UserOptions = AccountOptions.None }.Validate();
	}

	static void _SendAndCheckTasks()
	{
		ISession admin = ModulesServer.Administrator();
		IObjectDataManager data = admin.ObjectDataManager;
		string id = Guid.NewGuid().ToString("N").Substring(0, 8);
		DS.OID author, performer;
		_Employees(admin, id, out author, out performer);

		DS.OID document = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
			ObjectPropertyBuilder.Create(RoutesSchema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
			ObjectPropertyBuilder.Create("Task document " + id, ObjectsSchema.PropertyTags.DisplayName));
		foreach (DS.OID user in new[] { author, performer })
			data.AccessControlManager.SetACL(document, user, ACL.AllAllowed, ACL.Fields.All);

		ISession authorSession = ModulesServer.Login("author" + id, "Secret-5");
		var manager = (IRouteManager)authorSession.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName);
		var point = new RoutePoint { OID = OIDs.NewOID(0), CategoryOID = BasePoint, ExecutorOID = performer, DisplayName = "Check " + id };
		var route = new Route { OID = OIDs.NewOID(0), DisplayName = "Route " + id, Points = new[] { point } };
		manager.CreateRoute(document, route);
		manager.StartRoutes(route.OID);

		Assert.Contains(point.OID, data.GetChildren(_TaskFolder(data, performer, TaskInbox), BL.Folder.Attributes.Documents.Tag), OIDs.EqualityComparer.Instance);
		Assert.Contains(point.OID, data.GetChildren(_TaskFolder(data, author, TaskOutBox), BL.Folder.Attributes.Documents.Tag), OIDs.EqualityComparer.Instance);
	}
}
