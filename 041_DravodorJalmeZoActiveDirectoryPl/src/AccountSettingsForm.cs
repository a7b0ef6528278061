/*
 * Dialog that shows four account flags as check boxes. The constructor splits the incoming
 * AccountOptions into check box states, and the read-only properties report the boxes as they
 * stand when the dialog closes. The caller recombines them into flags. A Cancel result does not
 * reset the boxes, so the properties still return whatever the user ticked.
 */
#region

using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

#endregion

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
	public partial class AccountSettingsForm : Form
	{
		#region Constructors (1) 

		public AccountSettingsForm(AccountOptions accountOptions)
		{
			InitializeComponent();
            FontApplier.ApplyFont(this);
			 //=====включение/выключение галочек======
			_ChangePwdOnNextLogonCheckBox.Checked = (accountOptions & AccountOptions.ChangePasswordOnNextLogon) == AccountOptions.ChangePasswordOnNextLogon;
			// Each box is ticked only when its whole flag is present, so a value of 0 leaves all
			// four boxes unchecked.
			_PasswordChangeDisabledCheckBox.Checked = (accountOptions & AccountOptions.UserCannotChangePassword) == AccountOptions.UserCannotChangePassword;
			_PasswordNotExpiredCheckBox.Checked = (accountOptions & AccountOptions.PasswordNeverExpires) == AccountOptions.PasswordNeverExpires;
            _AccountDisabledCheckBox.Checked = (accountOptions & AccountOptions.Disabled) == AccountOptions.Disabled;
		}

		#endregion Constructors 

		#region Properties (4) 

        /// <summary>
        /// Атрибут 'При следующем входе в систему пользователь должен сменить пароль'.
        /// </summary>
        public Boolean UserMustChangePasswordAtNextLogon
		{
            get
            {
				// Reads the check box directly rather than a stored copy, so it reports the user's
				// last click.
				return _ChangePwdOnNextLogonCheckBox.Checked;
			}
		}

		///<summary>
		/// Атрибут 'Запретить смену пароля пользователем'
		///</summary>
        public Boolean UserCannotChangePassword
        {
			get
            {
				return _PasswordChangeDisabledCheckBox.Checked;
			}
		}
		/// <summary>
		/// Атрибут 'Срок действия пароля не ограничен'
		/// </summary>
        public Boolean PasswordNeverExpires
		{
			get
            {
				return _PasswordNotExpiredCheckBox.Checked;
			}
		}
		/// <summary>
		/// Атрибут 'Учетная запись отключена'
		/// </summary>
        public Boolean AccountIsDisabled
        {
			get
            {
				return _AccountDisabledCheckBox.Checked;
			}
		}

		#endregion Properties 
	}
}
