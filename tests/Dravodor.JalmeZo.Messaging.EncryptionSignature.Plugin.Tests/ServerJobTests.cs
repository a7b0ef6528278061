using System;
using Dravodor.JalmeZo.Messaging.Plugin;
using JalmeZo.ServerHarness;
using Xunit;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Tests
{
	/// <summary>The plug-in in a client logged in to the server: a new message opens with its encrypted form.</summary>
	public class ServerJobTests : IClassFixture<ServerProcess>
	{
		static ServerJobTests()
		{
			LoggedInClient.LoadPlugins();
		}

		[Fact]
		public void ANewMessageOpensWithTheEncryptedForm_WhoseProviderListReachesTheAddOnsAbsentNativeManager()
		{
			var session = LoggedInClient.Login();
			using (var helper = new MessagingHelper(session, null))
			{
				// The administrator's drafts folder on the server gets the new message; its window lists the actions of the
				// encrypted form, one per crypto provider, which the add-on's absent native manager cannot give.
				var failure = Assert.Throws<InvalidOperationException>(() => LoggedInClient.Run(() =>
				{
					Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder draft;
					var window = helper.CreateNewOutboundMessageForm(out draft);
					window.Show();
					return window;
				}));
				Assert.Contains("crypto plug-ins manager", failure.Message);
			}
		}
	}
}
