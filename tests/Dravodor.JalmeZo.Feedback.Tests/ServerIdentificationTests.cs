using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Xunit;

namespace Dravodor.JalmeZo.Feedback.Tests
{
    public class ServerIdentificationTests
    {
        class Fake<T> : RealProxy
        {
            readonly Func<string, object[], object> _Answer;
            public Fake(Func<string, object[], object> answer) : base(typeof(T)) { _Answer = answer; }
            public T Object { get { return (T)GetTransparentProxy(); } }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(_Answer(call.MethodName, call.Args), null, 0, call.LogicalCallContext, call);
            }
        }

        // The categories storage with at most the server ID; a missing property comes back under an error tag.
        DS.ObjectProperty? _Stored;
        int _Writes;

        ISession Session()
        {
            var odm = new Fake<IObjectDataManager>((name, args) =>
            {
                if (name == "SetProperties")
                {
                    _Stored = ((DS.ObjectProperty[])args[1])[0];
                    _Writes++;
                    return null;
                }
                var missing = new DS.ObjectProperty { PropertyTag = new DS.TPropertyTag(10, ServerIdentification.UNIQUE_SERVER_ID.Id) };
                return new[] { _Stored ?? missing };
            }).Object;
            return new Fake<ISession>((name, args) => odm).Object;
        }

        [Fact]
        public void NewServerIdIsStoredAndReadByTheNextReader()
        {
            string id = new ServerIdentification(Session()).ServerUniqueID;

            Assert.True(Guid.TryParse(id, out _));
            Assert.Equal(id, new ServerIdentification(Session()).ServerUniqueID);
            Assert.Equal(1, _Writes);
        }
    }
}
