using System;
using System.Linq;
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
		public void TheCryptoProvidersOfTheEncryptedForm_ReachTheAddOnsAbsentNativeManager()
		{
			// The encrypted form's actions list a command per crypto provider; the FPK providers come from the add-on's plug-ins manager,
			// which 042 loads from beside itself (208), and whose native half is absent here.
			var form = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { OutboundMessage }, null).Single(f => f.UniqueName == EncryptedForm);

			var exception = Assert.Throws<DllNotFoundException>(() => ((ICommandsInfo)form).ActionInfos);
			Assert.Contains("crypto plug-ins manager", exception.Message);
		}
	}
}
