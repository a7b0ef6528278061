using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.PushNotifications;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Tags = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using Schema = Dravodor.JalmeZo.ExternalModules.PushNotifications.Schema;

public class TokenTests
{
	static readonly DS.OID User = OIDs.NewOID(), OldEntry = OIDs.NewOID();

	// The module's session holds the user and the entry the device registered before; calls on
	// its object data manager are recorded. The calling user's session acts as callerId.
	static IPushNotifications Module(DS.OID callerId, List<string> calls, List<DS.ObjectProperty[]> created)
	{
		var data = new Fake<IObjectDataManager>((n, a) =>
		{
			calls.Add(n);
			switch (n)
			{
				case "GetExistance": return true;
				case "GetChildren": return new[] { OldEntry };
				case "RemoveChildren": Assert.Equal(new[] { OldEntry }, (DS.OID[])a[2]); return null;
				case "CreateObject":
					Assert.True(OIDs.Equals(User, (DS.OID)a[0]) && Tags.Equals(Schema.TokenDictionary.Attributes.Tokens.Tag, (DS.TPropertyTag)a[1]));
					created.Add((DS.ObjectProperty[])a[2]);
					return OIDs.NewOID();
			}
			throw new NotSupportedException(n);
		}).Object;
		var users = new Fake<IUserManagment>((n, a) => false).Object;
		var access = new Fake<IManager>((n, a) => n == "WhatAre" ? new[] { ActorIdentity.User } : (object)users).Object;
		var server = new Fake<ISession>((n, a) => n == "get_ObjectDataManager" ? data : (object)access).Object;
		var roles = new Fake<Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles.IManager>((n, a) => callerId).Object;
		var callerAccess = new Fake<IManager>((n, a) => roles).Object;
		var caller = new Fake<ISession>((n, a) => callerAccess).Object;
		return new PushNotifications(caller, new TokenHelper(caller, server));
	}

	[Fact]
	public void DeviceTokenIsStoredOnceUnderTheUser()
	{
		var calls = new List<string>();
		var created = new List<DS.ObjectProperty[]>();

		Module(User, calls, created).AddToken("Pixel", "token-1", User);

		// The entry already holding this token goes first, then the new one is written.
		Assert.Equal(new[] { "GetExistance", "GetChildren", "RemoveChildren", "CreateObject" }, calls.ToArray());
		var properties = created.Single();
		Func<DS.TPropertyTag, DS.PropertyValue> value = tag => properties.Single(p => Tags.Equals(p.PropertyTag, tag)).Value;
		Assert.True(OIDs.Equals(Schema.Token.Category.OID, value(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID).GetoidVal()));
		Assert.Equal("Pixel", value(Schema.Token.Attributes.Device.Tag).GetstrVal());
		Assert.Equal("token-1", value(Schema.Token.Attributes.Token.Tag).GetstrVal());
	}

	[Fact]
	public void AnotherUserWhoIsNoAdministratorIsRefused()
	{
		var calls = new List<string>();
		var created = new List<DS.ObjectProperty[]>();

		var error = Assert.Throws<ApplicationException>(() => Module(OIDs.NewOID(), calls, created).AddToken("Pixel", "token-1", User));

		Assert.Equal("No access rights", error.Message);
		Assert.Empty(created);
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
