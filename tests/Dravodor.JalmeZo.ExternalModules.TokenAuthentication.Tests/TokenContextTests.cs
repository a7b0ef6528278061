using System;
using System.Net;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
using Dravodor.JalmeZo.ExternalModules.TokenAuthentication;
using Xunit;

public class TokenContextTests
{
	// The server reaches the JWT algorithm through the module's provider (an internal class).
	static DSA.IContext NewContext()
	{
		var type = typeof(ITokenManager).Assembly.GetType("Dravodor.JalmeZo.ExternalModules.TokenAuthentication.AuthenticationAlgorithmsProvider");
		var provider = (IServerAlgorithmsProvider)Activator.CreateInstance(type, true);
		IServerAlgorithm algorithm = provider.ServerAlgorithms[0];
		Assert.Equal("JWT", algorithm.AuthMethod.Name);
		return algorithm.CreateContext(new Site());
	}

	[Fact]
	public void TokenIsTakenThenAnInvalidOneIsRefused()
	{
		var context = NewContext();
		object data = "not.a.token";
		Assert.Equal(DSA.IContext_package.Status.asContinue, context._Step(ref data));
		data = string.Empty;
		Assert.Throws<TokenNotValidException>(() => context._Step(ref data));
	}

	[Fact]
	public void EmptyTokenFails()
	{
		object data = null;
		Assert.Equal(DSA.IContext_package.Status.asFailure, NewContext()._Step(ref data));
	}

	class Site : IServerAlgorithmSite
	{
		public ISession AdministrativeSession => throw new NotSupportedException();
		public IBruteForceProtection BruteForceProtection => throw new NotSupportedException();
		public IPAddress Address => IPAddress.Loopback;
		public MarshalByRefObject CreateWorkingInterface(DS.OID userOID) => throw new NotSupportedException();
		public object InitializeLifetimeService(object livetimeService) => null;
	}
}
