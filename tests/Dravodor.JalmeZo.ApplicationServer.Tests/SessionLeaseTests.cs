using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using JalmeZo.ServerHarness;
using Xunit;

// Each class of this assembly starts a server of its own on the same ports.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The server with the shortest remoting lease its session controller takes (6 minutes, its .config's lifetime element; the
/// controller looks at the sessions every minute), a call renewing a lease by 75 seconds (as the default 2 minutes do against the
/// 30 minutes lease its controller looks at every 5), and a lease manager that looks at the leases every second.
/// </summary>
public sealed class ServerWithShortLease : IDisposable
{
	public static readonly TimeSpan Lease = TimeSpan.FromMinutes(6);
	readonly string _Folder = Path.Combine(Path.GetTempPath(), "short-lease-server-" + Guid.NewGuid().ToString("N"));
	public readonly ServerProcess Server;

	public ServerWithShortLease()
	{
		string harness = Environment.GetEnvironmentVariable("JALMEZO_SERVER_HARNESS")
			?? Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "JalmeZo.ServerHarness"));
		Directory.CreateDirectory(_Folder);
		using (var copy = Process.Start("cp", "-r \"" + harness + "/.\" \"" + _Folder + "\""))
			copy.WaitForExit();
		string config = Path.Combine(_Folder, "JalmeZo.ServerHarness.exe.config");
		File.WriteAllText(config, File.ReadAllText(config).Replace("<lifetime leaseTime=\"30M\" />",
			"<lifetime leaseTime=\"" + Lease.TotalMinutes + "M\" renewOnCallTime=\"75S\" leaseManagerPollTime=\"1S\" />"));
		Environment.SetEnvironmentVariable("JALMEZO_SERVER_HARNESS", _Folder);
		try { Server = new ServerProcess(); }
		finally { Environment.SetEnvironmentVariable("JALMEZO_SERVER_HARNESS", harness == Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "JalmeZo.ServerHarness")) ? null : harness); }
	}

	public void Dispose()
	{
		Server.Dispose();
		Directory.Delete(_Folder, true);
	}
}

public class SessionLeaseTests : IClassFixture<ServerWithShortLease>
{
	[Fact]
	public void AClientSessionLeftIdleLongerThanTheLeaseGoesOnWithTheManagersItHolds()
	{
		var session = (ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
		var categories = session.ObjectDataManager.CategoriesManager;
		Assert.NotEmpty(categories.Categories);

		// Past the lease and one more look of the session controller.
		Thread.Sleep(ServerWithShortLease.Lease + TimeSpan.FromMinutes(1));

		Assert.NotEmpty(categories.Categories);
	}
}

/// <summary>The server's group jobs, run on ServerJobsTests' server.</summary>
public partial class ServerJobsTests
{
	static Dravodor.JalmeZo.ApplicationServer.AccessControl.IGroupManagment Groups()
	{
		return ((ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl))).AccessControlManager.GroupManagment;
	}

	[Fact]
	public void AGroupWhoseNameIsAPartOfAnotherGroupsNameIsMade()
	{
		var groups = Groups();
		string name = "Group " + Guid.NewGuid().ToString("N").Substring(0, 8);
		groups.Create(name + " and more", null);

		DS.OID made = groups.Create(name, null);

		Assert.Contains(made, groups.FindGroups(name), Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
	}

	[Fact]
	public void AUserIsNotAddedAsASubgroupOfAGroupWithoutSubgroups()
	{
		var session = (ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
		var groups = session.AccessControlManager.GroupManagment;
		DS.OID group = groups.Create("Group " + Guid.NewGuid().ToString("N"), null);
		string login = "tester" + Guid.NewGuid().ToString("N").Substring(0, 8);
		DS.OID user = session.AccessControlManager.UserManagment.Create(new Dravodor.JalmeZo.ApplicationServer.AccessControl.UserInfo { Login = login, FullName = "Test user " + login });

		Assert.Equal(new[] { false }, groups.AddGroups(group, user));
		Assert.Empty(groups.GetGroups(group));
	}
}
