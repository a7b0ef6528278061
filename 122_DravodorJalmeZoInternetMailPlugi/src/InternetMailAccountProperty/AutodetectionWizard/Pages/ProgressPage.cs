/*
 * Wizard page that runs mail-server autodetection as an action and turns the result into an
 * account. Perform reads the credentials from the account page or a retry page, encrypts the
 * password with an RSA key from the transport module, and runs autodetection on a worker thread.
 * It polls that thread until it finishes or the user skips. CommitTransaction creates the account
 * from the detected settings, or from the account page's own data on skip.
 */
namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizard.Pages
{
	using System;
	using System.ComponentModel;
	using System.Security.Authentication;
	using System.Security.Cryptography;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;
	using Dravodor.JalmeZo.ApplicationServer.AccessControl;
	using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
	using Dravodor.FUIS.ActionProgress;
	using Dravodor.FUIS.Localization;
	using Dravodor.FUIS.Wizard.Blocks;
	using Dravodor.InternetMail.Settings;
	using FUIS		= Dravodor.FUIS;
	using TL		= Dravodor.TemplateLibrary;
	using Wzrd		= Dravodor.FUIS.Wizard;

	internal partial class ProgressPage : ActionsPage, IAction
	{
		#region Fields

		private bool _SettingsLoadCompleted;
		private MailServerAccountSettings _Settings;
		private string _EmailAddress;
		private string _UserName;
		private string _PwdText;
		private AdditionalLoginPassword _AdditionalLoginPassword;
		private Exception _AutodetectException;
		/// <summary>
		/// Set by the Skip button. Perform polls it, and CommitTransaction uses it to choose the
		/// manual path.
		/// </summary>
		private bool _Skip;

		#endregion
		#region code

		public ProgressPage()
		{
			InitializeComponent();
		}

		#endregion
		#region IAction

		string IAction.Description
		{
			get
			{
				return string.Empty;
			}
		}

		void IAction.BeginTransaction()
		{}

		#endregion
		#region ActionsPage

		internal Wizard Wizard
		{
			get
			{
				return (Wizard)Master;
			}
		}

		public AdditionalLoginPassword AdditionalLoginPassword
		{
			get
			{
				return _AdditionalLoginPassword;
			}
		}

		void IAction.Perform( INotificatable actionProgressNotificatable )
		{
			Wizard wizard = (Wizard)Master;

			byte[] passwd;
			string login;

			using( var sSupplier = new JalmeZo.ObjectModel.Data.ExternalModules.InterfaceHolder<ISecuritySupplier>(
				wizard.Session,
				"InternetMail transport",
				"Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier" ) )
			{
				using( var autodetectSupplier = new JalmeZo.ObjectModel.Data.ExternalModules.InterfaceHolder<IAutodetectSupplier>(
					wizard.Session,
					"InternetMail transport",
					"Dravodor.JalmeZo.InternetMail.Transport.AutodetectSmtpPop3BoxSettingsSupplier" ) )
				{
					// Login stays null unless a retry page exists, so the first attempt passes no
					// explicit login to Autodetect.
					login = null;
					var previousPage	= PreviousPage as AccountPropertiesPage;

					if( previousPage != null )
					{
						_UserName	= previousPage.UserName;
						_EmailAddress = previousPage.EmailAddress;
						_PwdText	= previousPage.Password;
					}

					var incomingData 	= new AsyncProgressCallback( _DataGridView, _PictureBox );

					if( _AdditionalLoginPassword != null )
					{
						login		= _AdditionalLoginPassword.Login;
						_PwdText	= _AdditionalLoginPassword.Password;
					}

					using( IPasswordChanger passwordChanger = autodetectSupplier.Interface.PasswordChanger )
					{
						using( var rsa = (RSACryptoServiceProvider)RSA.Create( passwordChanger.ScramblingAlgorithmName ) )
						{
							rsa.FromXmlString( passwordChanger.ScramblingKeyXmlString );
							// Passing false selects PKCS#1 v1.5 padding rather than OAEP.
							passwd = rsa.Encrypt( Encoding.UTF8.GetBytes( _PwdText ), false );
						}

						// Both flags are reset before the thread starts, because the worker sets
						// them and the loop below reads them. A stale true would end the wait at
						// once.
						_AutodetectException = null;
						_SettingsLoadCompleted = false;

						var thread = new Thread( delegate()
							{
								LocalizationManager.ApplyLocalizationSettingsToCurrentThread();

								try
								{
									// An InvalidOperationException is discarded, so Perform
									// returns normally with _Settings unchanged. Other exceptions
									// are kept and rethrown on the calling thread after the wait.
									_Settings = autodetectSupplier.Interface.Autodetect(
										login,
										_EmailAddress,
										passwd,
										incomingData );
								}
								catch( System.InvalidOperationException )
								{}
								catch( Exception e )
								{
									_AutodetectException = e;
								}
								finally
								{
									_SettingsLoadCompleted = true;
								}
							} );

						thread.Start();

						// Polls every 100 ms. On skip, progress updates are ignored, the worker is
						// aborted and Perform returns without error, leaving CommitTransaction to
						// take the skip path.
						while( !_SettingsLoadCompleted )
						{
							if( _Skip )
							{
								incomingData.IgnoreIncomingData = true;
								thread.Abort();
								return;
							}
							Thread.Sleep( 100 );
						}

						if( !_Skip && _AutodetectException != null )
							throw _AutodetectException;
					}
				}
			}
		}

		protected override Wzrd.Page CreateErrorPage( ActionsPage.State state, Exception exception )
		{
			// Only an InvalidCredentialException wrapped as the inner exception counts as a
			// rejected login. The first time, a new retry page replaces the error page and is kept
			// so the next Perform reads it. After that page has been shown, the error becomes the
			// generic settings message.
			if( exception != null && exception.InnerException != null && exception.InnerException is InvalidCredentialException )
			{
				if( !Wizard.AccountPropertiesPage.AskedForAdditionalLoginOrPassword )
				{
					_AdditionalLoginPassword = new AdditionalLoginPassword();
					return _AdditionalLoginPassword;
				}
				exception = new System.Exception( Resource.SettingsError );
			}

			Wzrd.Page page = base.CreateErrorPage( state, exception );

			ActionsErrorPage errorPage = page as ActionsErrorPage;

			// Error pages from here cannot restart the action.
			if( errorPage != null )
				errorPage.RestartAllowed = false;
			return page;
		}

		void IAction.CommitTransaction()
		{
			if( _Skip )
			{
				Wizard.AccountPropertiesPage.FillObjectHolder();

				// The check box and Finished are UI state, so off the UI thread they are set
				// asynchronously on the wizard's thread.
				if( Wizard.InvokeRequired )
				{
					TL.SynchronizeInvoker.InvokeAsync(
						Wizard,
						new TL.SynchronizeInvoker.VoidInvoker( delegate
						{
							Wizard.AccountPropertiesPage.CheckBoxSkipSettings.Checked	= true;
							Finished													= true;
						} ) );
				}
				else
				{
					Wizard.AccountPropertiesPage.CheckBoxSkipSettings.Checked				= true;
					Finished																= true;
				}

				return;
			}

			// Without skip, missing settings fail the commit, for example after a discarded
			// InvalidOperationException.
			if( _Settings == null )
				throw new System.InvalidOperationException( Resource.SettingsError );

			Wizard.CreatedAccountOID = SettingsToObjectConverter.FillObjectHolder(
				Wizard.SettingsObject,
				_Settings,
				_UserName,
				_EmailAddress,
				_PwdText,
				true );
		}

		void IAction.RollbackTransaction()
		{}

		#endregion

		private void _SkipButton_Click( object sender, System.EventArgs e )
		{
			_Skip = true;
		}
	}
}
