using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Mail.Helpers;
using Xunit;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTagConverter = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace JalmeZo.Web.Mail.Tests
{
    public class MessageIconHelperTests
    {
        [Theory]
        [InlineData(MessageIconIndex.RepliedMail, "MailReply.png", "MailReply_32.png")]
        [InlineData(MessageIconIndex.ForwardedMail, "MailForward.png", "MailForward_32.png")]
        [InlineData(MessageIconIndex.DeliveryRecipient, "DeliveryRecipient.png", null)]
        [InlineData(MessageIconIndex.NonDeliveryRecipient, "NonDeliveryRecipient.png", null)]
        [InlineData(MessageIconIndex.ReadRecipient, "ReadRecipient.png", null)]
        [InlineData(MessageIconIndex.NonReadRecipient, "NonReadRecipient.png", null)]
        [InlineData(MessageIconIndex.Recall_FMail, "Recall_FMail.png", null)]
        [InlineData(MessageIconIndex.Recall_SMail, "Recall_SMail.png", null)]
        public void MessageImage_FollowsTheStoredIconIndex(MessageIconIndex index, string desktop, string mobile)
        {
            var message = Message.Create(InboundMessage.CategoryOID, (int)index, false);
            Assert.Equal(desktop, MessageIconHelper.DetermMessageImageFileName(message, false));
            Assert.Equal(mobile, MessageIconHelper.DetermMessageImageFileName(message, true));
        }

        [Fact]
        public void MessageImage_WithoutAnIconIndexShowsTheReadState_AndOtherObjectsGetNone()
        {
            Assert.Equal("ReadedMessage.png", MessageIconHelper.DetermMessageImageFileName(Message.Create(OutboundMessage.CategoryOID, null, true), false));
            Assert.Equal("UnreadMessage.png", MessageIconHelper.DetermMessageImageFileName(Message.Create(InboundMessage.CategoryOID, null, false), false));
            Assert.Equal("UnreadMessage.png", MessageIconHelper.DetermMessageImageFileName(Message.Create(InboundMessage.CategoryOID, (int)MessageIconIndex.UnreadMail, false), false));
            Assert.Null(MessageIconHelper.DetermMessageImageFileName(Message.Create(OIDConverter.FromString("0000000400000000000000000000000000000009"), null, true), false));
        }

        /// <summary>A message of one category (and its ancestors' none) whose icon index and read flag are held in memory.</summary>
        private class Message : RealProxy
        {
            private readonly OID _Category;
            private readonly int? _Icon;
            private readonly bool _Read;
            private Message(OID category, int? icon, bool read) : base(typeof(IObjectHolder)) { _Category = category; _Icon = icon; _Read = read; }
            public static IObjectHolder Create(OID category, int? icon, bool read) { return (IObjectHolder)new Message(category, icon, read).GetTransparentProxy(); }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = null;
                switch (call.MethodName)
                {
                    case "get_CategoryId":
                        result = _Category;
                        break;
                    case "get_Session":
                        result = new Calls(typeof(IJalmeZoSession), c => new Calls(typeof(ICategoriesManagerHolder),
                            m => OIDConverter.Equals((OID)m.Args[0], _Category) && OIDConverter.Equals((OID)m.Args[1], _Category)).GetTransparentProxy()).GetTransparentProxy();
                        break;
                    case "get_Category":
                        result = new Calls(typeof(ICategoryDescriptionHolder), c => c.Args[0] is OID && OIDConverter.Equals((OID)c.Args[0], _Category)).GetTransparentProxy();
                        break;
                    case "get_Item":
                        var tag = (DS.TPropertyTag)call.Args[0];
                        object value = PropertyTagConverter.Equals(tag, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_ICON_INDEX) ? (object)_Icon
                            : PropertyTagConverter.Equals(tag, PropertyTags.ObjectReaded) ? (object)_Read : null;
                        result = new Calls(typeof(IObjectPropertyHolder), p => p.MethodName == "get_Exists" ? (object)(value != null) : value).GetTransparentProxy();
                        break;
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private class Calls : RealProxy
        {
            private readonly Func<IMethodCallMessage, object> _Answer;
            public Calls(Type type, Func<IMethodCallMessage, object> answer) : base(type) { _Answer = answer; }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(_Answer(call), null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
