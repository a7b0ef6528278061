using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks;
using Xunit;

public class LicensingTests
{
	// A session whose licensing manager answers GetLicenseUserValue from the given function.
	class Fake<T> : RealProxy
	{
		readonly Func<IMethodCallMessage, object> _Answer;
		public Fake(Func<IMethodCallMessage, object> answer) : base(typeof(T)) { _Answer = answer; }
		public T Object { get { return (T)GetTransparentProxy(); } }
		public override IMessage Invoke(IMessage msg)
		{
			var call = (IMethodCallMessage)msg;
			return new ReturnMessage(_Answer(call), null, 0, call.LogicalCallContext, call);
		}
	}

	static ISession Session(string value, Action<string> askedFor = null)
	{
		var licensing = new Fake<Dravodor.JalmeZo.ApplicationServer.Licensing.IManager>(c =>
		{
			askedFor?.Invoke((string)c.InArgs[0]);
			return value;
		}).Object;
		return new Fake<ISession>(c => licensing).Object;
	}

	[Fact]
	public void CheckLicense_ReadsRemindersKeyAndGrantsOnTrue()
	{
		string key = null;
		Assert.True(Licensing.CheckLicense(Session("True", k => key = k)));
		Assert.Equal("EDMS_Reminders", key);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("yes")]
	public void CheckLicense_OtherValuesDoNotGrant(string value)
	{
		Assert.False(Licensing.CheckLicense(Session(value)));
	}
}
