using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.Tests
{
    /// <summary>
    /// The sign-in screens open from the layouts of their .resx (tools/form_resx.py): every shown control
    /// inside its parent, each label beside its field.
    /// </summary>
    public class FormLayoutTests
    {
        static void AssertInside(System.Windows.Forms.Control parent)
        {
            foreach (System.Windows.Forms.Control child in parent.Controls)
            {
                if (!child.Visible)
                    continue;
                Assert.True(child.Width > 0 && child.Height > 0, child.Name + " has no size");
                Assert.True(parent.ClientRectangle.Contains(child.Bounds), child.Name + " " + child.Bounds + " leaves " + parent.Name + " " + parent.ClientRectangle);
                AssertInside(child);
            }
        }

        static System.Windows.Forms.Control Find(System.Windows.Forms.Control parent, string name)
        {
            return parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void LoginDialogShowsServerLoginPasswordAuthenticationAndButtonsBottomRight()
        {
            using (var dialog = new Dialog())
            {
                dialog.Show();
                AssertInside(dialog);
                Assert.False(dialog.UpdateLogControl.Visible);

                int row = -1;
                foreach (var field in new[] { "ServerComboBox", "LoginTextBox", "PasswordTextBox", "AuthenticationComboBox" })
                {
                    var box = Find(dialog.Control, field);
                    var label = Find(dialog.Control, field.Replace("TextBox", "").Replace("ComboBox", "") + "Label");
                    Assert.True(label.Right <= box.Left && label.Bottom > box.Top && label.Top < box.Bottom, label.Name + " is not beside " + field);
                    Assert.True(box.Top > row, field + " is out of order");
                    row = box.Top;
                }

                var connect = Find(dialog, "connectButton");
                var cancel = Find(dialog, "dialogCancelButton");
                Assert.True(connect.Top > dialog.Control.Bottom && connect.Right < cancel.Left && cancel.Right > dialog.ClientSize.Width * 3 / 4);
            }
        }

        [Fact]
        public void SqlServerAuthenticationControlOpensWithItsFieldsInsideAndIntegratedSecurityDisablesThem()
        {
            var type = Assembly.Load("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Configurator")
                .GetType("Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Configurator.ЭлементУправленияАутентификацией", true);
            using (var host = new Form())
            {
                var control = (UserControl)System.Activator.CreateInstance(type, true);
                host.Controls.Add(control);
                host.Show();
                AssertInside(control);

                ((CheckBox)Find(control, "ФлажокИспользованияIntegratedSecurity")).Checked = true;
                Assert.False(Find(control, "LoginTextBox").Enabled || Find(control, "PasswordTextBox").Enabled);
            }
        }
    }
}
