using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Mail.Models.OutboundMessage;
using Xunit;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace JalmeZo.Web.Mail.Tests
{
    public class OutboundMessageTests
    {
        [Fact]
        public void WasSubmittedAndSended_OnlyWhenTheFlagsExistWithoutUnsent()
        {
            Assert.False(OutboundMessageDocumentCardPartialViewObjectController.DetectWasSubmittedAndSended(Message.Create(null)));
            Assert.False(OutboundMessageDocumentCardPartialViewObjectController.DetectWasSubmittedAndSended(Message.Create((int)MessageFlags.MSGFLAG_UNSENT | 1)));
            Assert.True(OutboundMessageDocumentCardPartialViewObjectController.DetectWasSubmittedAndSended(Message.Create(1)));
        }

        /// <summary>A message whose PR_MESSAGE_FLAGS is held in memory: the indexer and the property's Exists/IntValue only.</summary>
        private class Message : RealProxy
        {
            private readonly int? _Flags;
            private Message(int? flags) : base(typeof(IObjectHolder)) { _Flags = flags; }
            public static IObjectHolder Create(int? flags) { return (IObjectHolder)new Message(flags).GetTransparentProxy(); }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = new Flag(_Flags).GetTransparentProxy();
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private class Flag : RealProxy
        {
            private readonly int? _Value;
            public Flag(int? value) : base(typeof(IObjectPropertyHolder)) { _Value = value; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = call.MethodName == "get_Exists" ? (object)_Value.HasValue : _Value.Value;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
