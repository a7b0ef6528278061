using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA.Tests
{
	public class ParametersFormTests
	{
		// OK with timestamps on and no server: the warning is shown (and closed here by a timer) and the dialog stays open.
		[Fact]
		public void OK_WithTimestampsOnAndNoServer_KeepsTheDialogOpen()
		{
			using (var form = new AccreditedKeyCertificationCenterParametersForm())
			using (var timer = new Timer { Interval = 200 })
			{
				Func<string, object> field = name => typeof(AccreditedKeyCertificationCenterParametersForm)
					.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				((CheckBox)field("_GetTimestampCheckBox")).Checked = true;
				typeof(AccreditedKeyCertificationCenterParametersForm).GetMethod("_AdviseOnEvents", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				timer.Tick += (sender, e) => { foreach (Form open in Application.OpenForms) if (open != form) { open.Close(); break; } };
				timer.Start();

				// The OK button's own click, as the user presses it: it sets the button's DialogResult, then runs the handler.
				typeof(Button).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(field("_OKButton"), new object[] { EventArgs.Empty });

				Assert.Equal(DialogResult.None, form.DialogResult);
			}
		}
	}
}
