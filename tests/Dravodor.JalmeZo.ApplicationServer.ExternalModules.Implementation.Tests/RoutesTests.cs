using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using IManager = Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using RoutesSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 134: a user sends a document on a route through the business logic's route manager (IRouteManager, as 112's RouteHelper
// asks for it); the module starts the route's first point, the point's performer approves it (sets its finish date, as the
// approval form does) and the module moves the route on to the next point; the last point closed, the route is finished.
public class RoutesTests : IClassFixture<ModulesServer>
{
	readonly ModulesServer _Server;

	public RoutesTests(ModulesServer server)
	{
		_Server = server;
	}

	static DS.OID _User(ISession admin, string login, string password)
	{
		DS.OID user = admin.AccessControlManager.UserManagment.Create(new UserInfo { Login = login, FullName = "Route user " + login });
		using (var changer = admin.AccessControlManager.UserManagment.ChangePassword(user))
		using (var rsa = new RSACryptoServiceProvider())
		{
			rsa.FromXmlString(changer.ScramblingKeyXmlString);
			changer.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes(password), false);
		}
		return user;
	}

	static bool _Has(IObjectDataManager data, DS.OID objectOID, DS.TPropertyTag tag)
	{
		return Tags.Equals(data.GetProperties(objectOID, new[] { tag })[0].PropertyTag, tag);
	}

	// Sends a new document on a two-point route (its first point for a new user, the last back to the sender) and approves the
	// first point: the first point started, then the last; gives back the sender's data, the route and its last point.
	static IObjectDataManager _SendAndApprove(out Route route, out RoutePoint secondPoint)
	{
		ISession admin = ModulesServer.Administrator();
		string id = Guid.NewGuid().ToString("N").Substring(0, 8);
		DS.OID sender = _User(admin, "sender" + id, "Secret-5");
		DS.OID first = _User(admin, "first" + id, "Secret-5");
		IObjectDataManager adminData = admin.ObjectDataManager;
		DS.OID document = adminData.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
			ObjectPropertyBuilder.Create(RoutesSchema.Document.Category.OID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
			ObjectPropertyBuilder.Create("Routed " + id, ObjectsSchema.PropertyTags.DisplayName));
		foreach (DS.OID user in new[] { sender, first })
			adminData.AccessControlManager.SetACL(document, user, ACL.AllAllowed, ACL.Fields.All);

		ISession senderSession = ModulesServer.Login("sender" + id, "Secret-5");
		var manager = (IRouteManager)senderSession.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName);
		var firstPoint = new RoutePoint { OID = OIDs.NewOID(0), ExecutorOID = first, DisplayName = "Approve " + id };
		// The route comes back to the sender at its end.
		secondPoint = new RoutePoint { OID = OIDs.NewOID(0), ExecutorOID = sender, DisplayName = "Acknowledge " + id };
		firstPoint.NextPointsOIDs = new[] { secondPoint.OID };
		route = new Route { OID = OIDs.NewOID(0), DisplayName = "Route " + id, Points = new[] { firstPoint, secondPoint } };
		manager.CreateRoute(document, route);
		manager.StartRoutes(route.OID);

		IObjectDataManager data = senderSession.ObjectDataManager;
		Assert.True(_Has(data, firstPoint.OID, RoutesSchema.RoutePoint.Attributes.StartDate.Tag));
		Assert.False(_Has(data, secondPoint.OID, RoutesSchema.RoutePoint.Attributes.StartDate.Tag));

		// The first performer approves: the point gets its finish date.
		ModulesServer.Login("first" + id, "Secret-5").ObjectDataManager.SetProperties(firstPoint.OID,
			new[] { ObjectPropertyBuilder.Create(DateTime.Now, RoutesSchema.RoutePoint.Attributes.FinishDate.Tag) });
		for (DateTime until = DateTime.Now.AddSeconds(30); DateTime.Now < until && !_Has(data, secondPoint.OID, RoutesSchema.RoutePoint.Attributes.StartDate.Tag); )
			Thread.Sleep(500);
		Assert.True(_Has(data, secondPoint.OID, RoutesSchema.RoutePoint.Attributes.StartDate.Tag), "the approval did not start the next point");
		Assert.False(_Has(data, route.OID, RoutesSchema.Route.Attributes.FinishDate.Tag));
		return data;
	}

	[Fact]
	public void ADocumentSentOnARouteIsMovedOnWhenItsPointIsApproved()
	{
		_Server.Requires("Business logic");
		Route route;
		RoutePoint secondPoint;
		IObjectDataManager data = _SendAndApprove(out route, out secondPoint);

		// The sender closes the last point: the route is finished.
		data.SetProperties(secondPoint.OID,
			new[] { ObjectPropertyBuilder.Create(DateTime.Now, RoutesSchema.RoutePoint.Attributes.FinishDate.Tag) });
		for (DateTime until = DateTime.Now.AddSeconds(30); DateTime.Now < until && !_Has(data, route.OID, RoutesSchema.Route.Attributes.FinishDate.Tag); )
			Thread.Sleep(500);
		Assert.True(_Has(data, route.OID, RoutesSchema.Route.Attributes.FinishDate.Tag), "closing the last point did not finish the route");
	}

	// The administrator stops the business logic and starts it again (the external modules manager), the server running on:
	// a document sent on a route afterwards is moved on as before.
	[Fact]
	public void ARouteIsMovedOnAfterTheModuleIsRestarted()
	{
		_Server.Requires("Business logic");
		Route route;
		RoutePoint secondPoint;
		_SendAndApprove(out route, out secondPoint);
		IManager modules = ModulesServer.Administrator().ExternalModulesManager;
		DS.OID module = ModulesServer.Find(modules, "Business logic").ObjectID;
		modules.StopExternalModule(module);
		modules.StartExternalModule(module);
		_SendAndApprove(out route, out secondPoint);
	}

	[Fact]
	public void StartingNoRoutesOrFinishingAPointOfNoRouteIsRefused()
	{
		_Server.Requires("Business logic");
		var manager = (IRouteManager)ModulesServer.Administrator().ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteManager).FullName);
		Assert.Throws<ArgumentNullException>(() => manager.StartRoutes(new DS.OID[0]));
		Assert.Throws<ArgumentException>(() => manager.SetPointFinished(OIDs.Unspecified, OIDs.NewOID(0)));
	}
}
