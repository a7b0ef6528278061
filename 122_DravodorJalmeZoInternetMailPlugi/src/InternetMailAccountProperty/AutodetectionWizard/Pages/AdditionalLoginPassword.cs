/*
 * Wizard page that asks for another login and password after autodetection rejects the
 * credentials. When shown, it splits the account's email address at '@' into a login guess and a
 * server name, prefills both boxes, and keeps Next disabled while the login is blank. On Next it
 * sends the wizard on to the progress and results pages. If the skip box is ticked, it instead
 * builds the account settings directly and finishes.
 */
namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard.Pages
{
	using System.ComponentModel;
	using System.Windows.Forms;
	using FUIS = Dravodor.FUIS;
	using TL = Dravodor.TemplateLibrary;
	using Wzrd = Dravodor.FUIS.Wizard;

	[ToolboxItem( false )]
	[Browsable( false )]
	internal partial class AdditionalLoginPassword : Wzrd.Page
	{
		/// <summary>
		/// These are set only by the email split in AdditionalLoginPassword_ShowPage and are never
		/// cleared there, so an address without a usable '@' keeps the earlier values.
		/// </summary>
		private string _Login = string.Empty;
		private string _Server = string.Empty;
		private AccountPropertiesPage _AccountPropertiesPage;

		public AdditionalLoginPassword()
		{
			InitializeComponent();
		}

		public CheckBox CheckBoxSkipAuotomaticSettings
		{
			get
			{
				return _CheckBoxSkipAuotomaticSettings;
			}
		}

		public string Login
		{
			get
			{
				// Off the UI thread, the getter runs itself again through the invoker, so the text
				// box is read only on its owning thread. The result is trimmed.
				if( _TextBoxLogin.InvokeRequired )
				{
					return TL.SynchronizeInvoker.Invoke<string>(
						_CheckBoxSkipAuotomaticSettings,
						new TL.SynchronizeInvoker.Invoker<string>( delegate
						{
							return Login;
						} ) );
				}

				return _TextBoxLogin.Text.Trim();
			}
		}

		public string Password
		{
			get
			{
				if( _TextBoxPassword.InvokeRequired )
				{
					return TL.SynchronizeInvoker.Invoke<string>(
						_TextBoxPassword,
						new TL.SynchronizeInvoker.Invoker<string>( delegate
						{
							return Password;
						} ) );
				}

				return _TextBoxPassword.Text;
			}
		}

		#region Wzrd.Page

		protected override void OnShowPage( Wzrd.Page.ShowEventArgs e )
		{
			base.OnShowPage( e );
			Master.BackEnabled	= false;
			// Records that this page has been shown. ProgressPage.CreateErrorPage checks this
			// flag, so a second credential failure gives an error page instead of this page again.
			Wizard.AccountPropertiesPage.AskedForAdditionalLoginOrPassword = true;
		}

		#endregion

		#region implementation

		private void _TextBoxLogin_TextChanged( object sender, System.EventArgs e )
		{
			// Whitespace-only input counts as empty.
			if( string.IsNullOrEmpty( _TextBoxLogin.Text.Trim() ) )
			{
				_PictureBoxWarningLogin.Visible	= true;
				_LabelWarningLogin.Text			= Resource.EnterLogin;
				Master.NextEnabled				= false;
			}
			else
			{
				_PictureBoxWarningLogin.Visible	= false;
				_LabelWarningLogin.Text			= string.Empty;
				Master.NextEnabled				= true;
			}
		}

		#endregion

		internal Wizard Wizard
		{
			get
			{
				return (Wizard)Master;
			}
		}

		#region Wzrd.Page

		/// <summary>
		/// Callback called when validating the page in Next mode
		/// </summary> 
		protected override void OnValidatedPage( System.EventArgs e )
		{
			_AccountPropertiesPage	= Wizard.AccountPropertiesPage;

			SetSequence(
				Wizard.ProgressPage,
				Wizard.ResultsPage );

			base.OnValidatedPage( e );

			// Without the skip box, ProgressPage runs next and reads Login and Password from this
			// page.
			if( !_CheckBoxSkipAuotomaticSettings.Checked )
				return;

			Finished = _CheckBoxSkipAuotomaticSettings.Checked;

			using( new FUIS.SystemWaitCursor() )
			{
				var serverSettings = new Dravodor.InternetMail.Settings.MailServerAccountSettings();
				// The server taken from the email domain serves both protocols, on the standard
				// ports 110 and 25. The password is the one typed here.
				serverSettings.POP3Login		= _TextBoxLogin.Text.Trim();
				serverSettings.POP3.Address		= _Server;
				serverSettings.SMTP.Address		= _Server;
				serverSettings.POP3.Port		= 110;
				serverSettings.SMTP.Port		= 25;

				Wizard.CreatedAccountOID = SettingsToObjectConverter.FillObjectHolder(
					((Wizard)Master).SettingsObject,
					serverSettings,
					_AccountPropertiesPage.UserName,
					_AccountPropertiesPage.EmailAddress,
					_TextBoxPassword.Text,
					true );
			}
		}

		/// <summary>
		/// Callback called when the page is being shown.
		/// </summary>
		private void AdditionalLoginPassword_ShowPage( object sender, Wzrd.Page.ShowEventArgs e )
		{
			string emailAddress				= Wizard.AccountPropertiesPage.EmailAddress;
			PreviousPage					= Wizard.AccountPropertiesPage;
			Master.NextEnabled = false;

			if( !string.IsNullOrEmpty( emailAddress ) )
			{
				// Example: with '@' at index 4 of a 10-character address, the login is characters
				// 0 to 3 and the server is Substring(5, 5). An '@' at index 0 sets neither, and a
				// trailing '@' sets only the login.
				int index = emailAddress.IndexOf( '@' );

				if( index > 0 )
				{
					_Login = emailAddress.Substring( 0, index );

					if( index < emailAddress.Length - 1 )
						_Server = emailAddress.Substring( index + 1, emailAddress.Length - index - 1 );
				}
			}

			_TextBoxLogin.Text		= _Login;
			_TextBoxPassword.Text	= Wizard.AccountPropertiesPage.Password;
		}

		private void _CheckBoxSkipAuotomaticSettings_CheckedChanged( object sender, System.EventArgs e )
		{
			Finished = _CheckBoxSkipAuotomaticSettings.Checked;
		}
		#endregion
	}
}
