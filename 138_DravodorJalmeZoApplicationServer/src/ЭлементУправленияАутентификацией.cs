/*
 * Switches the inherited login and password boxes between integrated security and explicit
 * credentials, and checks that choice for a server. The check box handler updates the boxes, then
 * calls OnStateChanged. ValidateAuthenticationSettings sets ErrorProvider messages on the login
 * box and the check box, but its result depends only on the login check.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.Configurator
{
    /// <summary>
    /// Элемент управления настройки аутентификации SQL Server.
    /// </summary>
    internal partial class ЭлементУправленияАутентификацией
        : Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.AuthenticationUIControl
    {
        public ЭлементУправленияАутентификацией()
        {
            InitializeComponent();
        }

        // Обработает изменение значения переключателя Integrated Security.
        private void _ФлажокИспользованияIntegratedSecurity_CheckedChanged(object sender, EventArgs e)
        {
            bool используетсяIntegratedSecurity = ФлажокИспользованияIntegratedSecurity.Checked;

            // Credentials can be edited only while integrated security is off.
            LoginTextBox.Enabled = PasswordTextBox.Enabled = !используетсяIntegratedSecurity;

            // On switching it off, an empty login becomes "sa", and a login already typed is kept.
            if (!используетсяIntegratedSecurity && string.IsNullOrEmpty(LoginTextBox.Text))
            {
                LoginTextBox.Text = "sa";
            }

            OnStateChanged(EventArgs.Empty);
        }

        #region IAuthenticaionUIControl Members

        public override bool ValidateAuthenticationSettings(string serverName)
        {
            bool используетсяIntegratedSecurity = ФлажокИспользованияIntegratedSecurity.Checked;

            // Null clears the error. For example, integrated security off with an empty login
            // gives String2, while integrated security on gives null whatever the login holds.
            string errorMessage =
                используетсяIntegratedSecurity || !string.IsNullOrEmpty(LoginTextBox.Text) ?
                null : Properties.Resources.String2;

            ErrorProvider.SetError(LoginTextBox, errorMessage);

            // Set only for a non-empty server name that ЯвляетсяЛокальнымСервером rejects; this
            // message never changes the return value.
            if ((используетсяIntegratedSecurity) && (!string.IsNullOrEmpty(serverName)) && (!УправлениеСтрокойПодключения.ЯвляетсяЛокальнымСервером(serverName)))
            {
                ErrorProvider.SetError(ФлажокИспользованияIntegratedSecurity, Properties.Resources.String1);
            }
            else
            {
                ErrorProvider.SetError(ФлажокИспользованияIntegratedSecurity, null);
            }

            return errorMessage == null;
        }

        #endregion

        private void ЭлементУправленияАутентификацией_Load(object sender, EventArgs e)
        {
            // In the designer the handler returns early, so the ErrorProvider layout is set only
            // at run time.
            if (DesignMode)
            {
                return;
            }

            Dravodor.FUIS.ErrorProviderLayout.SetInternalLayout(ErrorProvider, new Control[] { ФлажокИспользованияIntegratedSecurity });
        }
    }
}
