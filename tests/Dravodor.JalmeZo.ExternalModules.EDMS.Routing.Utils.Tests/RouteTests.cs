using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using IRouteStorageManager = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteStorageManager;
using Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using RouteSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

public class RouteTests
{
	// The object data manager the route is written through: objects with their properties and
	// containers, kept in memory under the text form of OIDs and tags.
	class Store
	{
		public readonly Dictionary<string, string> Names = new Dictionary<string, string>();
		public readonly Dictionary<string, DS.ObjectProperty[]> Objects = new Dictionary<string, DS.ObjectProperty[]>();
		public readonly Dictionary<string, List<DS.OID>> Children = new Dictionary<string, List<DS.OID>>();

		public List<DS.OID> In(DS.OID parent, DS.TPropertyTag tag)
		{
			string key = OIDs.ToString(parent) + "/" + Tags.ToString(tag);
			if (!Children.ContainsKey(key)) Children[key] = new List<DS.OID>();
			return Children[key];
		}

		public object Call(string name, object[] a)
		{
			switch (name)
			{
				case "GetObjectDisplayName": return Names[OIDs.ToString((DS.OID)a[0])];
				case "CreateObjectWithOID":
					Objects[OIDs.ToString((DS.OID)a[2])] = (DS.ObjectProperty[])a[3];
					In((DS.OID)a[0], (DS.TPropertyTag)a[1]).Add((DS.OID)a[2]);
					return null;
				case "GetChildren": return In((DS.OID)a[0], (DS.TPropertyTag)a[1]).ToArray();
				case "GetChildrenCount":
					return ((DS.OID[])a[0]).Select((oid, i) => In(oid, ((DS.TPropertyTag[])a[1])[i]).Count).ToArray();
				case "AddChild": In((DS.OID)a[0], (DS.TPropertyTag)a[1]).Add((DS.OID)a[2]); return null;
				case "AddChildren": In((DS.OID)a[0], (DS.TPropertyTag)a[1]).AddRange((DS.OID[])a[2]); return null;
			}
			throw new NotSupportedException(name);
		}

		public DS.ObjectProperty Property(DS.OID oid, DS.TPropertyTag tag)
		{
			return Objects[OIDs.ToString(oid)].Single(p => Tags.Equals(p.PropertyTag, tag));
		}
	}

	[Fact]
	public void ExecutionRouteIsWrittenWithItsStepsLinkedAndAttachedToTheDocument()
	{
		var store = new Store();
		DS.OID document = OIDs.NewOID(), author = OIDs.NewOID(), first = OIDs.NewOID(), second = OIDs.NewOID(), storage = OIDs.NewOID();
		store.Names[OIDs.ToString(document)] = "Order 5";
		store.Names[OIDs.ToString(author)] = "Ann";
		store.Names[OIDs.ToString(first)] = "Bob";
		store.Names[OIDs.ToString(second)] = "Carl";
		var data = new Fake<IObjectDataManager>(store.Call).Object;
		bool committed = false;
		var transaction = new Fake<ITransaction>((n, a) => { if (n == "Commit") committed = true; return null; }).Object;
		var transactions = new Fake<ITransactionManager>((n, a) => transaction).Object;
		var storageManager = new Fake<IRouteStorageManager>((n, a) => storage).Object;

		var route = new Route(data, transactions, author, OIDs.Unspecified, RouteTypes.ExecutionRoute, document);
		route.AddStep(new RoutePoint(data, OIDs.Unspecified, document, TaskTypes.ExecutionAutoClose, first, "Execute"));
		route.AddStep(new RoutePoint(data, OIDs.Unspecified, document, TaskTypes.Examination, second, "Examine"));
		route.CreateRoute(storageManager);

		Assert.True(committed);
		Assert.Equal(new[] { route.ID }, store.In(storage, RouteSchema.RoutesStorage.Attributes.Routes.Tag));
		Assert.Equal(new[] { route.ID }, store.In(document, RouteSchema.Document.Attributes.Routes.Tag));
		Assert.True(OIDs.Equals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.Execution.Category.OID,
			store.Property(route.ID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID).Value.GetoidVal()));
		string name = store.Property(route.ID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName).Value.GetstrVal();
		Assert.Contains("\"Order 5\" (Ann)", name);

		// Both points are in the route; the second step follows the first.
		DS.OID[] points = store.In(route.ID, RouteSchema.Route.Attributes.RoutePoints.Tag).ToArray();
		Assert.Equal(route.Points.Select(p => OIDs.ToString(p.ID)), points.Select(OIDs.ToString));
		Assert.Equal(new[] { points[1] }, store.In(points[0], RouteSchema.RoutePoint.Attributes.NextRoutePoints.Tag));
		Assert.Equal(TaskTypes.Examination, RoutePoint.GetTaskTypeFromCategory(
			store.Property(points[1], Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID).Value.GetoidVal()));
	}

	[Fact]
	public void RouteBuiltFromAnExistingIdCannotBeCreated()
	{
		var data = new Fake<IObjectDataManager>((n, a) => throw new NotSupportedException(n)).Object;
		var route = new Route(data, OIDs.NewOID());
		Assert.Throws<ApplicationException>(() => route.CreateRoute(new Fake<IRouteStorageManager>((n, a) => OIDs.NewOID()).Object));
	}

	class Fake<T> : RealProxy
	{
		readonly Func<string, object[], object> _Handler;

		public Fake(Func<string, object[], object> handler) : base(typeof(T)) { _Handler = handler; }

		public T Object { get { return (T)GetTransparentProxy(); } }

		public override IMessage Invoke(IMessage message)
		{
			var call = (IMethodCallMessage)message;
			return new ReturnMessage(_Handler(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
		}
	}
}
