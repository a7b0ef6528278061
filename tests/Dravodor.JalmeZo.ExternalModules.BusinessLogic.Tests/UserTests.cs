using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Xunit;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Tests
{
    public class UserTests
    {
        [Fact]
        public void Validate_ActiveAccountWithEmptyPassword_CreatesNoAccount()
        {
            var calls = new List<string>();
            var users = new Fake<IUserManagment>((name, args) => { calls.Add(name); return name == "Create" ? (object)default(DS.OID) : null; }).Object;
            var access = new Fake<IManager>((name, args) => name == "get_UserManagment" ? users : null).Object;
            var data = new Fake<IObjectDataManager>((name, args) => name == "GetExistance" ? (object)false : null).Object;
            var session = new Fake<ISession>((name, args) =>
                name == "get_AccessControlManager" ? access : name == "get_ObjectDataManager" ? (object)data : null).Object;

            var user = new Utils.User(session, "Clerk", "clerk", "", OIDs.NewOID(), OIDs.Unspecified, OIDs.Unspecified);

            Assert.Throws<ApplicationException>(() => user.Validate());
            Assert.Empty(calls);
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
}
