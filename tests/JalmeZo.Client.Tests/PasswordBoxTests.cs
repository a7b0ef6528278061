using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace JalmeZo.Client.Tests
{
	/// <summary>
	/// The password boxes of the client, its plug-ins, the connection dialog and the host configurator, made as their forms make
	/// them (their layout .resx): what is typed into each is shown as mask characters only.
	/// </summary>
	public class PasswordBoxTests
	{
		static readonly string Build = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(PasswordBoxTests).Assembly.Location), ".."));

		[Theory]
		[InlineData("JalmeZo.Client/Dravodor.JalmeZo.ObjectModel.DataRepresentation.dll", "Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users.UserPropertiesControl", "_PasswordTextBox", "_PasswordConfirmTextBox")]
		[InlineData("JalmeZo.Client/Dravodor.JalmeZo.ObjectModel.DataRepresentation.dll", "Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.WorkablingMonitoring.WorkablingMonitoringControl", "_UserPasswordTextBox")]
		[InlineData("JalmeZo.Client/Dravodor.JalmeZo.ApplicationServer.Connection.UI.dll", "Dravodor.JalmeZo.ApplicationServer.Connection.UI.ChangePasswordForm", "_PasswordTextBox", "_PasswordConfirmationTextBox")]
		[InlineData("JalmeZo.Client/JalmeZo.Client.exe", "Dravodor.JalmeZo.Client.LockUI.UnlockClientForm", "_TextBoxPassword")]
		[InlineData("JalmeZo.Client/Plugins/Dravodor.JalmeZo.EDI.Plugin/Dravodor.JalmeZo.EDI.Plugin.dll", "Dravodor.JalmeZo.EDI.Plugin.EncryptionCertificateSettingForm", "_PwdTextBox")]
		[InlineData("JalmeZo.Client/Plugins/Dravodor.JalmeZo.WebXsp.Plugin/Dravodor.JalmeZo.WebXsp.Plugin.dll", "Dravodor.JalmeZo.WebXsp.Plugin.Settings.UpdateCertificateForm", "_CertificatePasswordTextBox")]
		[InlineData("JalmeZo.Client/Plugins/Dravodor.JalmeZo.EDMS.Plugins/Dravodor.JalmeZo.EDMS.Plugins.dll", "Dravodor.JalmeZo.EDMS.Plugins.SEV.SEVDepartmentForm", "_TextBoxPass")]
		[InlineData("JalmeZo.Client/Plugins/BrimeTro.Plugin/BrimeTro.Plugin.dll", "BrimeTro.Plugin.PortalOBTELIXForm", "_TextBoxPass")]
		[InlineData("Dravodor.JalmeZo.ApplicationServer.Host.Configurator/Dravodor.JalmeZo.ApplicationServer.Host.Configurator.exe", "Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера.EditChannel", "SSLPasswordTextBox")]
		public void APasswordBoxMasksWhatIsTyped(string assembly, string type, params string[] boxes)
		{
			using (var control = (Control)Activator.CreateInstance(Assembly.LoadFrom(Path.Combine(Build, assembly)).GetType(type, true)))
			{
				foreach (string name in boxes)
				{
					var box = (TextBox)control.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(control);
					box.Text = "Secret-1";
					Assert.True(box.PasswordChar != '\0' || box.UseSystemPasswordChar, type + "." + name + " shows what is typed");
				}
			}
		}
	}
}
