using System;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.WebXsp;
using Xunit;
using Build = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Policy = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.LockUI.Schema.Policy;
using UserSession = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserSession;

public class WebLockTests
{
	static readonly DS.OID User = OIDs.FromString("000000040000000000000000000000000000A001");
	static readonly DS.OID WebSession = OIDs.FromString("000000040000000000000000000000000000B001");
	static readonly DS.OID ClientSession = OIDs.FromString("000000040000000000000000000000000000B002");

	// The lock policy starts disabled; the administrator then enables it with one minute of idle time
	// allowed, and the module, told of the policy object's change, drops the web (IIS worker) sessions
	// of a user idle for two minutes on its next inactivity check, leaving the user's other sessions.
	[Fact]
	public void IdleUsersWebSessionsAreDeletedOncePolicyIsEnabled()
	{
		bool enabled = false;
		DS.OID[] deleted = null;
		var data = new Fake<IObjectDataManager>((name, a) =>
		{
			switch (name)
			{
				case "GetProperties" when a[0] is DS.OID:
					return new[] { Build.Create(enabled, Policy.Attributes.Enabled.Tag), Build.Create(1, Policy.Attributes.TimeoutInMinutes.Tag) };
				case "GetChildren":
					return new[] { WebSession, ClientSession };
				case "GetProperties":
					return new[] { new[] { Build.Create("w3wp.exe:4312", UserSession.Origin) }, new[] { Build.Create("JalmeZo client", UserSession.Origin) } };
				case "DeleteObjects":
					deleted = (DS.OID[])a[0];
					return null;
			}
			throw new NotSupportedException(name);
		});
		var session = new Fake<ISession>((name, a) => data.Object).Object;

		using (var manager = new WebLockManager(session))
		{
			var controller = (IObjectContainerNotifierEx)Activator.CreateInstance(typeof(WebLockManager).Assembly.GetType("Dravodor.JalmeZo.ExternalModules.WebXsp.Controller"), session, manager);
			manager.RenewUserActivityStatus(User);
			// The user's last activity was two minutes ago.
			var lastActivity = (System.Collections.Generic.Dictionary<DS.OID, DateTime>)typeof(WebLockManager)
				.GetField("_ActiveUser", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(manager);
			lastActivity[User] = DateTime.Now.AddMinutes(-2);
			Thread.Sleep(5500);
			Assert.Null(deleted);

			enabled = true;
			var info = new DS.Events.EventInfo();
			info.SetaObjectModified(new DS.Events.ObjectModified { ObjectId = Policy.ObjectID });
			controller.OnRowsModified(new[] { Policy.ObjectID }, new DS.OID[1], new[] { new[] { Policy.Attributes.Enabled.Tag } }, new[] { new DS.Events._Event { Info = info } });
			Assert.True(manager.Enabled);

			for (int i = 0; i < 80 && deleted == null; i++)
				Thread.Sleep(100);
			Assert.Equal(new[] { OIDs.ToString(WebSession) }, deleted.Select(OIDs.ToString));
		}
	}

	// Enabled at runtime with no idle time allowed, the policy stays off, as when the module starts
	// with it: no user counts as idle and no session is deleted.
	[Fact]
	public void PolicyEnabledWithoutIdleTimeStaysOff()
	{
		DS.OID[] deleted = null;
		var data = new Fake<IObjectDataManager>((name, a) =>
		{
			switch (name)
			{
				case "GetProperties" when a[0] is DS.OID:
					return new[] { Build.Create(false, Policy.Attributes.Enabled.Tag), Build.Create(0, Policy.Attributes.TimeoutInMinutes.Tag) };
				case "GetChildren":
					return new[] { WebSession };
				case "GetProperties":
					return new[] { new[] { Build.Create("w3wp.exe:4312", UserSession.Origin) } };
				case "DeleteObjects":
					deleted = (DS.OID[])a[0];
					return null;
			}
			throw new NotSupportedException(name);
		});
		var session = new Fake<ISession>((name, a) => data.Object).Object;

		using (var manager = new WebLockManager(session))
		{
			manager.RenewUserActivityStatus(User);
			manager.SetUseLockPolicy(true, 0);
			Assert.False(manager.Enabled);
			Thread.Sleep(5500);
			Assert.Null(deleted);
		}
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
