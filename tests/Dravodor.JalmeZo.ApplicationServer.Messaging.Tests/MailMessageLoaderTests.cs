using System;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.MailMessageLoaderSite;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Xunit;

public class MailMessageLoaderTests
{
	/// <summary>A session whose managers are the session itself; its RTF converter writes the text "Hello".</summary>
	class Session : RealProxy, IRemotingTypeInfo
	{
		public Session() : base(typeof(MarshalByRefObject)) { }

		public string TypeName { get; set; }

		public bool CanCastTo(Type fromType, object o) { return true; }

		public override IMessage Invoke(IMessage message)
		{
			var call = (IMethodCallMessage)message;
			if (call.MethodName == "Convert")
				((Stream)call.Args[1]).Write(Encoding.UTF8.GetBytes("Hello"), 0, 5);
			return new ReturnMessage(((MethodInfo)call.MethodBase).ReturnType.IsInterface ? GetTransparentProxy() : null, null, 0, call.LogicalCallContext, call);
		}
	}

	[Fact]
	public void ATooBigRtfBodyGivesItsPlainTextView()
	{
		var mail = new StoredObjectProxy();
		var tooBig = new DS.ObjectProperty { PropertyTag = new DS.TPropertyTag(DS.ptError.ConstVal, Message.PR_RTF_COMPRESSED.Id) };
		tooBig.Value.SetlErr(unchecked((int)0x80040305));
		mail.Properties[Message.PR_RTF_COMPRESSED.Id] = tooBig;
		var loader = new MailMessageLoader(new DefaultMailMessageLoaderSite(mail.Object, (Dravodor.JalmeZo.ApplicationServer.ISession)new Session().GetTransparentProxy()));
		var message = new ExtendedMailMessageInTransportContext();
		Action<string, object> set = (name, value) => typeof(MailMessageLoader).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(loader, value);
		set("_DestinationMailMessage", message);
		set("_SourceMessageClass", "IPM.Note");

		typeof(MailMessageLoader).GetMethod("_LoadBody", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(loader, null);

		Assert.Equal("text/plain", message.AlternateViews[0].ContentType.Type);
		Assert.Equal("Hello", new StreamReader(message.AlternateViews[0].ContentStream).ReadToEnd());
	}
}
