/*
 * Shows a modal access-denied dialog for an AccessDenied exception. The message text comes from
 * AccessDeniedMessageHelper, is built in the constructor and is put into the label on Load. The
 * link opens a help page chosen by the UI culture, and the copy button puts the exception's full
 * text on the clipboard. ShowForm is the entry point: it creates the form, shows it modally and
 * disposes it.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.FUIS;
using System.Threading;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied
{
	public partial class AccessDeniedForm : Form
	{
		private AccessDeniedMessageHelper _Msg;      // access denied about that information was taken
		private Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied _Exception;

		public AccessDeniedForm( IJalmeZoSession session, Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied ex )
		{
			InitializeComponent();
			// This runs after InitializeComponent so the designer-created controls already exist
			// when the font is applied.
			FontApplier.ApplyFont( this );
			_Msg = new AccessDeniedMessageHelper( session, ex );
			_Exception = ex;
		}

		public static void ShowForm( IJalmeZoSession session, Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied ex )
		{
			// ShowDialog does not dispose the form on close, so the using block releases it once
			// the dialog returns.
			using ( AccessDeniedForm adf = new AccessDeniedForm( session, ex ) )
				adf.ShowDialog();
		}
		public static void ShowForm( IWin32Window parentWindow, IJalmeZoSession session, Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied ex )
		{
			using ( AccessDeniedForm adf = new AccessDeniedForm( session, ex ) )
				adf.ShowDialog( parentWindow );
		}

		private void AccessDeniedForm_Load( object sender, EventArgs e )
		{
			_LabelMainMessage.Text = _Msg.ErrorMessage;
		}

		private void _LinkLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			try
			{
				using ( new SystemWaitCursor() )
				{
					// This is a substring test on the culture name. "ru-RU" or "uk-UA" take the
					// first page, and "en-US" takes the second.
					if ( CultureInfo.CurrentCulture.Name.Contains( "ru" ) || CultureInfo.CurrentCulture.Name.Contains( "uk" ) )
					{
						Process.Start( "https://docs-ru.example/articles/how-to-provide-access-to-folders-and-documents/provide-access-to-folders-and-documents" );
					}
					else
					{
						Process.Start( "https://docs.example/articles/how-to-provide-access-to-folders-and-documents/provide-access-to-folders-and-documents" );
					}
				}
			}
			catch ( Exception )
			{
				// Кое-кто использует "урезанную" XP Embedded, где нету браузера... А форма всё же показывалась
			}
		}

		private void _Button_Copy_Click( object sender, EventArgs e )
		{
			// –Здесь бывают глюки: "Requested Clipboard operation did not succeed" (видимо, блокируется помощью доступа)
			int retryCounter = 0;
			// The loop makes at most five attempts. Each failure waits 100 ms. After the fifth
			// failure retryCounter is 5 and the loop ends without telling the user.
			do
			{
				try
				{
					Clipboard.SetText( _Exception.ToString() );
					// On success the loop ends at once without retrying.
					break;
				}
				catch ( Exception )
				{
					++retryCounter;
					Thread.Sleep( 100 );
					continue;
				}
			} while ( retryCounter < 5 );
		}
	}
}
