using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using JalmeZo.ServerHarness;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

// Jobs of the object data manager that run through the MySQL provider (119), on ServerJobsTests' server.
public partial class ServerJobsTests
{
	static DS.OID Folder(ISession session, DS.OID parent, string name)
	{
		return session.ObjectDataManager.CreateObject(parent, ObjectsSchema.PropertyTags.ObjectHierarchy,
			Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(name, ObjectsSchema.PropertyTags.DisplayName));
	}

	static DS.OID[] Reached(ISession session, DS.OID top, int deepLevelLimit)
	{
		var rows = session.ObjectDataManager.GetChildrenObjectsWithDeepLevel(new[] { top },
			new[] { ObjectsSchema.PropertyTags.ObjectHierarchy }, true, new DS.TableRestriction(), deepLevelLimit);
		return rows.SelectMany(r => new[] { r.ParentOID }.Concat(r.Children.SelectMany(c => c.OIDs))).ToArray();
	}

	[Fact]
	public void ADepthLimitOfOneWalksOneLevelAndZeroWalksTheWholeHierarchy()
	{
		var session = (ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
		DS.OID a = Folder(session, ObjectsSchema.Objects.RootObjectOID, "Level A");
		DS.OID b = Folder(session, a, "Level B");
		DS.OID c = Folder(session, b, "Level C");

		DS.OID[] one = Reached(session, a, 1);
		Assert.Contains(b, one, OIDs.EqualityComparer.Instance);
		Assert.DoesNotContain(c, one, OIDs.EqualityComparer.Instance);
		Assert.Contains(c, Reached(session, a, 0), OIDs.EqualityComparer.Instance);
	}

	[Fact]
	public void TheTagsOfAnObjectThatIsNotThereListedTwiceAreNoneAtBothPlaces()
	{
		var session = (ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
		DS.OID folder = Folder(session, ObjectsSchema.Objects.RootObjectOID, "Folder beside a missing object");
		DS.OID missing = OIDs.NewOID();

		var tags = session.ObjectDataManager.GetSimplePropertiesTags(missing, folder, missing);
		Assert.Null(tags[0]);
		Assert.NotEmpty(tags[1]);
		Assert.Null(tags[2]);
	}
}
