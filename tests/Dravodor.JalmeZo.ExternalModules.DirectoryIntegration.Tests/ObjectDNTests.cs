using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration;
using Xunit;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

// The DNs the LDAP server gives JalmeZo objects (cn=<display name>,oid=<oid> under the search
// base), read back to the object as a client's later request names it.
public class ObjectDNTests
{
	static readonly Type ObjectType = typeof(ExternalModule).Assembly.GetType(
		"Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Server.DataStorage.Object", true);

	class Fake : RealProxy
	{
		readonly Func<IMethodCallMessage, object> _Answer;

		public Fake(Type type, Func<IMethodCallMessage, object> answer) : base(type)
		{
			_Answer = answer;
		}

		public override IMessage Invoke(IMessage msg)
		{
			var call = (IMethodCallMessage)msg;
			return new ReturnMessage(_Answer(call), null, 0, call.LogicalCallContext, call);
		}
	}

	static ISession SessionWithDisplayName(string displayName)
	{
		var value = new DS.PropertyValue();
		value.SetstrVal(displayName);
		var manager = (IObjectDataManager)new Fake(typeof(IObjectDataManager), call =>
			call.MethodName == "GetProperties"
				? new[] { new[] { new DS.ObjectProperty(default(DS.TPropertyTag), value) } }
				: null).GetTransparentProxy();
		return (ISession)new Fake(typeof(ISession), call =>
			call.MethodName == "get_ObjectDataManager" ? manager : null).GetTransparentProxy();
	}

	static DS.OID ReadBack(string dn)
	{
		var arguments = new object[] { dn, null };
		Assert.True((bool)ObjectType.GetMethod("GetOIDFromDN").Invoke(null, arguments));
		return (DS.OID)arguments[1];
	}

	[Fact]
	public void ADisplayNameWithACommaReadsBackToItsObject()
	{
		DS.OID oid = OIDConverter.FromString("00000004C195C256BBE54868AC5B6AC67CC34029");
		ISession session = SessionWithDisplayName("Smith, John");

		string dn;
		try
		{
			dn = (string)ObjectType.GetMethod("GetDN").Invoke(null, new object[] { session, "o=JalmeZo", oid });
			Assert.Equal(OIDConverter.ToString(oid), OIDConverter.ToString(ReadBack(dn)));

			string[] dns = (string[])ObjectType.GetMethod("GetDNs").Invoke(null, new object[] { session, "o=JalmeZo", new[] { oid } });
			Assert.Equal(OIDConverter.ToString(oid), OIDConverter.ToString(ReadBack(dns[0])));
		}
		catch (TargetInvocationException e)
		{
			throw e.InnerException;
		}
	}
}
