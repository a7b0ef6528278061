using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using JalmeZo.ClientPluginJobs;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.EmailNotifications.Plugin.Tests
{
    // The module's (087) e-mail sender filling a message from its template: the copy is made in the send's own session (the
    // notification account's, in its transaction), and its body is filled there.
    public class EmailSenderTests
    {
        /// <summary>A session whose managers are the session itself; a call not answered returns nothing.</summary>
        class Session : RealProxy, IRemotingTypeInfo
        {
            public readonly Dictionary<string, Func<object[], object>> Answers = new Dictionary<string, Func<object[], object>>();

            public Session() : base(typeof(Dravodor.JalmeZo.ApplicationServer.ISession)) { }

            public string TypeName { get; set; }

            public bool CanCastTo(Type fromType, object o) { return true; }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                object[] args = call.Args;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                Func<object[], object> answer;
                object result = Answers.TryGetValue(call.MethodName, out answer) ? answer(args)
                    : type.IsInterface ? GetTransparentProxy() : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void TheTemplatesCopyIsFilledInTheSendsSession()
        {
            DS.OID message = OIDs.FromString(7.ToString("X40"));
            var written = new MemoryStream();
            var send = new Session();
            send.Answers["GetCurrentUserDefaultAddressDescription"] = a => new Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3("robot@example.org", "SMTP", "Robot", message);
            send.Answers["TryGetSpecialMessagingFolder"] = a => { a[1] = message; return true; };
            send.Answers["CopyObject"] = a => message;
            send.Answers["GetProperties"] = a => new[] { ObjectPropertyBuilder.Create(65001, Message.PR_INTERNET_CPID), ObjectPropertyBuilder.Create(new byte[0], Message.PR_BODY),
                ObjectPropertyBuilder.Create(new byte[0], Message.PR_HTML) };
            send.Answers["UpdateBinaryStream"] = a => new StreamExWrapper((BinaryStreamAccessMode)a[2] == BinaryStreamAccessMode.Read
                ? new MemoryStream(Encoding.UTF8.GetBytes("Dear [[AUTHOR_NAME]]")) : written);
            var caller = new Session();
            caller.Answers["Clone"] = a => send.GetTransparentProxy();
            Type type = Assembly.LoadFrom(Path.Combine(PluginClient.TestFolder, "..", "Dravodor.JalmeZo.ExternalModules.EmailNotifications",
                "Dravodor.JalmeZo.ExternalModules.EmailNotifications.exe")).GetType("Dravodor.JalmeZo.ExternalModules.EmailNotifications.EmailSend.EmailSender", true);
            object sender = Activator.CreateInstance(type, caller.GetTransparentProxy());

            type.GetMethod("SendExistEmail").Invoke(sender, new object[] { OIDs.FromString(8.ToString("X40")), "Task", "ann@example.org", "Inbox", "Ann",
                "Memo", "Check", "Today", "http://localhost/task", OIDs.Unspecified, OIDs.Unspecified });

            Assert.Equal("Dear Ann", Encoding.UTF8.GetString(written.ToArray()));
        }
    }
}
