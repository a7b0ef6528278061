using System;
using System.Collections.Specialized;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms;
using Xunit;

public class MobileIDTests
{
    /// <summary>An access root whose Mobile ID context accepts the sign-in, and the session it opens.</summary>
    class Server : RealProxy, IRemotingTypeInfo
    {
        int _Steps;

        public Server() : base(typeof(MarshalByRefObject)) { }

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o) { return true; }

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            switch (call.MethodName)
            {
                case "GetAuthenticationContext":
                case "GetWorkingInterface": return new ReturnMessage(GetTransparentProxy(), null, 0, call.LogicalCallContext, call);
                case "_Step": return new ReturnMessage(_Steps++ == 0 ? DSA.IContext_package.Status.asContinue : DSA.IContext_package.Status.asSuccess, call.Args, call.ArgCount, call.LogicalCallContext, call);
                case "Destroy": return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
                default: return new ReturnMessage(new NotSupportedException(call.MethodName), call);
            }
        }
    }

    [Fact]
    public void AShortLoginStillGetsItsSession()
    {
        var server = new Server();
        // A number typed without the mask.
        var parts = new StringDictionary { { "Login", "0501234567" }, { "Password", "2" } };
        Assert.Same(server.GetTransparentProxy(), new MobileID().Connect((FD.IAccessRoot)server.GetTransparentProxy(), parts));
    }
}
