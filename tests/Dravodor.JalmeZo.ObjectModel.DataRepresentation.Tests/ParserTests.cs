using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.ContactsContainer.VCF;
using Xunit;
using SDC = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MailUser;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class ParserTests
    {
        [Fact]
        public void FirstEmailWithoutPrefIsStoredAsFirstEmail()
        {
            string fileName = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(fileName, new[] { "BEGIN:VCARD", "VERSION:3.0", "N:Smith;John;;;", "EMAIL;TYPE=INTERNET:john@example.com", "END:VCARD" });

                var properties = Parser.Parse(Session.Create(), fileName);

                var email = properties.Single(p => ApplicationServer.Converters.PropertyTag.Equals(p.PropertyTag, SDC.Attributes.Email1EmailAddress.Tag));
                Assert.Equal("john@example.com", email.Value.GetstrVal());
            }
            finally
            {
                File.Delete(fileName);
            }
        }

        /// <summary>A session whose address book resolves no name: only the members the parser touches.</summary>
        private class Session : RealProxy
        {
            private Session(System.Type type) : base(type) { }

            public static ISession Create() { return (ISession)new Session(typeof(ISession)).GetTransparentProxy(); }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                switch (call.MethodName)
                {
                    case "get_MessagingManager":
                        return new ReturnMessage(new Session(typeof(ApplicationServer.Messaging.IManager)).GetTransparentProxy(), null, 0, call.LogicalCallContext, call);
                    case "get_AddressBook":
                        return new ReturnMessage(new Session(typeof(ApplicationServer.Messaging.IAddressBook)).GetTransparentProxy(), null, 0, call.LogicalCallContext, call);
                    case "ResolveName":
                        return new ReturnMessage(false, new object[] { call.Args[0], null }, 2, call.LogicalCallContext, call);
                    default:
                        throw new System.NotSupportedException(call.MethodName);
                }
            }
        }
    }
}
