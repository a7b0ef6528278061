using System;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema;
using Xunit;
using Build = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Status = DSA.IContext_package.Status;

public class TicketSignInTests
{
	static readonly DS.OID TicketOID = OIDs.FromString("000000040000000000000000000000000000C001");
	static readonly DS.OID RecordOID = OIDs.FromString("000000040000000000000000000000000000C002");
	static readonly DS.OID ActingUser = OIDs.FromString("000000040000000000000000000000000000C003");

	// The server signs a ticket holder in through the module's "Ticket" algorithm: the e-mail finds
	// the ticket, the access code must match an access record that has not expired, and the
	// working session the holder gets wraps the acting user's session with the ticket.
	static DSA.IContext NewContext(DateTime expires, out Site site)
	{
		var data = new Fake<IObjectDataManager>((name, a) =>
		{
			var parent = name == "GetChildren" ? ((DS.OID[])a[0])[0] : (DS.OID)a[0];
			if (name == "GetChildren")
				return new[] { OIDs.Equals(parent, TicketDictionary.ObjectID) ? TicketOID : RecordOID };
			if (OIDs.Equals(parent, TicketOID))
				return new[] { Build.Create(ActingUser, Ticket.Attributes.UserForActing.Tag) };
			return new[] { Build.Create(expires, TicketAccessRecord.Attributes.ExpireDate.Tag) };
		});
		var admin = new Fake<ISession>((name, a) => name == "get_UTCTime" ? (object)DateTime.UtcNow : data.Object).Object;
		var provider = (IServerAlgorithmsProvider)Activator.CreateInstance(typeof(Dravodor.JalmeZo.ExternalModules.TicketAuthentication.ExternalModule).Assembly.GetType("Dravodor.JalmeZo.ExternalModules.TicketAuthentication.AuthenticationAlgorithmsProvider"), true);
		IServerAlgorithm algorithm = provider.ServerAlgorithms[0];
		Assert.Equal("Ticket", algorithm.AuthMethod.Name);
		site = new Site { AdministrativeSession = admin };
		return algorithm.CreateContext(site);
	}

	[Fact]
	public void TicketHolderSignsInWithTheAccessCode()
	{
		Site site;
		var context = NewContext(DateTime.Now.AddDays(1), out site);
		object data = "guest@example.com";
		Assert.Equal(Status.asContinue, context._Step(ref data));
		data = "4f1c2a";
		Assert.Equal(Status.asSuccess, context._Step(ref data));

		var session = (ITicketSession)context.GetWorkingInterface();
		Assert.Equal("guest@example.com", session.TicketEmail);
		Assert.True(OIDs.Equals(TicketOID, session.Ticket));
		Assert.True(OIDs.Equals(ActingUser, site.WorkingUser));
	}

	[Fact]
	public void ExpiredAccessCodeIsRefused()
	{
		Site site;
		var context = NewContext(DateTime.Now.AddMinutes(-1), out site);
		object data = "guest@example.com";
		context._Step(ref data);
		data = "4f1c2a";
		Assert.Equal(Status.asFailure, context._Step(ref data));
		Assert.Throws<DSA.Failure>(() => context.GetWorkingInterface());
	}

	class Site : IServerAlgorithmSite
	{
		public DS.OID WorkingUser;
		public ISession AdministrativeSession { get; set; }
		public IBruteForceProtection BruteForceProtection => throw new NotSupportedException();
		public IPAddress Address => IPAddress.Loopback;
		public MarshalByRefObject CreateWorkingInterface(DS.OID userOID)
		{
			WorkingUser = userOID;
			// The ticket session takes the working session's licensing manager as it is made.
			return (MarshalByRefObject)new Fake<ISession>((n, a) => n == "get_LicensingManager" ? null : throw new NotSupportedException(n)).GetTransparentProxy();
		}
		public object InitializeLifetimeService(object livetimeService) => null;
	}

	// A session object seen through any interface the module casts it to.
	class Fake<T> : RealProxy, IRemotingTypeInfo
	{
		readonly Func<string, object[], object> _Handler;

		public Fake(Func<string, object[], object> handler) : base(typeof(T)) { _Handler = handler; }

		public T Object { get { return (T)GetTransparentProxy(); } }

		public string TypeName { get; set; }

		public bool CanCastTo(Type fromType, object o) { return true; }

		public override IMessage Invoke(IMessage message)
		{
			var call = (IMethodCallMessage)message;
			return new ReturnMessage(_Handler(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
		}
	}
}
