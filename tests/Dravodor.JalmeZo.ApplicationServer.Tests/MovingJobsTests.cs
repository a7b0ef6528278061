using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
using JalmeZo.ServerHarness;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

/// <summary>The object data manager's moves, run on ServerJobsTests' server.</summary>
public partial class ServerJobsTests
{
	/// <summary>
	/// A move from a virtual container whose filter searches the whole database is left out, and the move of the next pair is
	/// made and reported as done.
	/// </summary>
	[Fact]
	public void AMoveAfterAPairLeftOutAsAVirtualContainerIsMade()
	{
		var session = (ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
		DS.OID root = ObjectsSchema.Objects.RootObjectOID;
		DS.OID search = Folder(session, root, "Search folder");
		session.ObjectDataManager.VirtualContainersManager.CreateFilter(search,
			new FilterInfo { Name = "Whole database", ContainerTag = ObjectsSchema.PropertyTags.ObjectHierarchy, Sources = new FilterSource[0] });
		DS.OID source = Folder(session, root, "Source folder");
		DS.OID moved = Folder(session, source, "Moved folder");
		DS.OID destination = Folder(session, root, "Destination folder");
		var hierarchy = ObjectsSchema.PropertyTags.ObjectHierarchy;

		var results = session.ObjectDataManager.MoveChildren(new[] { search, source }, new[] { hierarchy, hierarchy },
			new[] { destination, destination }, new[] { hierarchy, hierarchy }, new[] { new[] { moved }, new[] { moved } });

		Assert.All(results[0].PropertyResults, result => Assert.Equal(PropertyResult.IsVirtualContainer, result));
		Assert.Equal(ObjectResult.NoError, results[1].ObjectResult);
		Assert.Contains(moved, ChildrenOf(session, destination), OIDs.EqualityComparer.Instance);
	}

	static DS.OID[] ChildrenOf(ISession session, DS.OID parent)
	{
		return session.ObjectDataManager.GetChildren(new[] { parent }, new[] { ObjectsSchema.PropertyTags.ObjectHierarchy },
			default(DS.TableRestriction), default(DS.SortOrderSet));
	}
}
