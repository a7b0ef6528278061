using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Dravodor.JalmeZo.Messaging.CryptoPlugin;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Tests
{
	public class PluginLoadingTests
	{
		const string OutboundMessage = "JalmeZo.System.Messaging.Outbound message";
		const string InboundMessageEncrypted = "JalmeZo.System.Messaging.Inbound message.Encrypted";
		const string EncryptedForm = "Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms.OutboundMessageEncryptedForm";

		static PluginLoadingTests()
		{
			// The client looks for *plugin.dll under its Plugins folder; here the plug-in stands beside the tests, with 042 and the add-on 208.
			PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
		}

		[Fact]
		public void OutboundMessagesGetTheEncryptedForm_EncryptedOnesTheirButtons_AndSettingsTheSecurityPage()
		{
			// Named as strings: PluginManagment skips a plug-in that is already loaded, as naming its types here would do.
			var forms = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { OutboundMessage }, null);
			var form = Assert.Single(forms, f => f.UniqueName == EncryptedForm);
			Assert.Contains("Dravodor.JalmeZo.Messaging.Plugin.OutboundMessageForm", ((IFormInfoOverride)form).OverridenFromsUniqueNames);

			var commands = PluginManagment.GetCommandsExtensionInfo(new[] { InboundMessageEncrypted }, null);
			Assert.Contains(commands, c => c.GetType().FullName == "Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.MessageEncryptionInstallButtonsExtensionInfo");

			Assert.Contains(PluginManagment.GlobalSettingsInfos, s => s.UniqueName == "Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.SecuritySettingsControl");
		}

		[Fact]
		public void AnEncryptionErrorKeepsItsErrorInfoWhenSerialized()
		{
			var sent = new FPKCryptedException("Encryption failed", new FpkPluginErrorInfo { ResultCode = -220, Description = "No key" });
			var stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, sent);
			stream.Position = 0;
			var received = (FPKCryptedException)new BinaryFormatter().Deserialize(stream);
			Assert.NotNull(received.ErrorInfo);
			Assert.Equal(-220, received.ErrorInfo.ResultCode);
			Assert.Equal("No key", received.ErrorInfo.Description);
		}
	}
}
