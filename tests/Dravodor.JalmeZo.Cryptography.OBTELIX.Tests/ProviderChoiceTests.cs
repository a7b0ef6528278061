using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ObjectModel.Data;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using SignManager = Dravodor.JalmeZo.DigitalSignature.Sign.Manager;

using Dravodor.JalmeZo.Cryptography.Inter;
namespace Dravodor.JalmeZo.Cryptography.OBTELIX.Tests
{
	public class ProviderChoiceTests
	{
		[Fact]
		public void TestSign_WithOBTELIXChosenAndNoCertificateNamed_ReportsTheProvidersSignatureError()
		{
			var manager = new SignManager(ProviderDictionary.SessionChoosing(typeof(Provider)));
			Environment.SetEnvironmentVariable("OBTELIX_CERTIFICATE", null);

			// The trial signature reaches the provider's producer context, which signs through the OBTELIX wrapper; the module
			// has no certificate to sign with and signs nothing, which the provider reports as its signature error.
			var error = Assert.Throws<Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.DigitalSignatureException>(() => manager.TestSign());
			Assert.Contains("OBTELIX", error.Message);
		}
	}
	/// <summary>
	/// The client's sessions as the signing manager sees them: the server's providers dictionary names PROVIDER as the
	/// default provider, with its assembly and class.
	/// </summary>
	static class ProviderDictionary
	{
		static readonly DS.OID ProviderId = OID.FromString("00000004000000000000000000000000000000AA");

		public static IJalmeZoSession SessionChoosing(Type provider)
		{
			var objectDataManager = Fake<IObjectDataManager>.Create((method, args) =>
			{
				if (method == "get_DigitalSignatureManager")
					return null;
				Assert.Equal("GetProperties", method);
				var oid = (DS.OID)args[0];
				if (OID.Equals(oid, Objects.ProvidersDictionary))
					return new[] { ObjectPropertyBuilder.Create(ProviderId, PropertyTags.DefaultProvider) };
				Assert.True(OID.Equals(oid, ProviderId));
				return new[]
				{
					ObjectPropertyBuilder.Create(provider.Assembly.FullName, PropertyTags.ProviderFilename),
					ObjectPropertyBuilder.Create(provider.FullName, PropertyTags.ProviderClassname)
				};
			});
			var session = Fake<ISession>.Create((method, args) => method == "get_ObjectDataManager" ? objectDataManager : throw new NotSupportedException(method));
			var userSettings = Fake<IUserSettingsManager>.Create((method, args) => method == "get_Settings" ? new UserSettingsData() : throw new NotSupportedException(method));
			return Fake<IJalmeZoSession>.Create((method, args) =>
				method == "get_Session" ? session : method == "get_UserSettingsManager" ? userSettings : throw new NotSupportedException(method));
		}
	}

	/// <summary>
	/// An interface whose calls are answered by a function of the method's name and arguments.
	/// </summary>
	class Fake<T> : RealProxy
	{
		readonly Func<string, object[], object> _Answer;

		Fake(Func<string, object[], object> answer) : base(typeof(T)) { _Answer = answer; }

		public static T Create(Func<string, object[], object> answer) => (T)new Fake<T>(answer).GetTransparentProxy();

		public override IMessage Invoke(IMessage message)
		{
			var call = (IMethodCallMessage)message;
			return new ReturnMessage(_Answer(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
		}
	}
}
