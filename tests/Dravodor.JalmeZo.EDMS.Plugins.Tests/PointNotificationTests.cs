using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.EDMS.Plugins.Data.Routes.Notification;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.Route;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.EDMS.Plugins.Tests
{
    public class PointNotificationTests
    {
        [Fact]
        public void TheClosedPointNotificationIsReadBackAsItWasStored()
        {
            // A route point card stores the choice on the point; the next card reading the point sees the same choice.
            foreach (var choice in new[] { NotifyPointClosedType.None, NotifyPointClosedType.All, NotifyPointClosedType.Agree, NotifyPointClosedType.NotAgree })
            {
                var point = RoutePoint.Create();
                new PointNotifactionHelper(point).NotifactionState = choice;
                Assert.Equal(choice, new PointNotifactionHelper(point).NotifactionState);
            }
        }

        /// <summary>A route point whose properties live in memory: only the members the helper touches.</summary>
        private class RoutePoint : RealProxy
        {
            private readonly Dictionary<string, bool> _Values = new Dictionary<string, bool>();

            private RoutePoint() : base(typeof(IObjectHolder)) { }

            public static IObjectHolder Create() { return (IObjectHolder)new RoutePoint().GetTransparentProxy(); }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var tag = (DS.TPropertyTag)call.Args[0];
                var key = tag.Id + ":" + tag.Type;
                return new ReturnMessage(new Property(_Values, key).GetTransparentProxy(), null, 0, call.LogicalCallContext, call);
            }
        }

        private class Property : RealProxy
        {
            private readonly Dictionary<string, bool> _Values;
            private readonly string _Key;

            public Property(Dictionary<string, bool> values, string key) : base(typeof(IObjectPropertyHolder))
            {
                _Values = values;
                _Key = key;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = null;
                switch (call.MethodName)
                {
                    case "get_Exists": result = _Values.ContainsKey(_Key); break;
                    case "get_BoolValue": result = _Values[_Key]; break;
                    case "set_BoolValue": _Values[_Key] = (bool)call.Args[0]; break;
                    case "DeleteValue": _Values.Remove(_Key); break;
                    default: throw new System.NotSupportedException(call.MethodName);
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
