/*
 * Turns a readiness check into a yes-or-no decision: success passes, missing signatures on some
 * files pass only if the user confirms, and any other result shows its message and fails.
 */
namespace BrimeTro.Plugin
{
	using System;
	using System.Windows.Forms;
	using BrimeTro.ExternalModule;
	using BrimeTro.Client.Components;
	
	class DocumentReadyUI
	{
		public static bool ConfirmReady(IWin32Window parentWindow, DocumentValidationResult result)
		{
			// A null result throws rather than being read as not ready.
			if(result == null)
			{
				throw new ArgumentNullException("result");
			}
			
			if(result.Result == DocumentSendCheckResult.Success)
			{
				return true;
			}
			
			if(result.Result == DocumentSendCheckResult.DigitalSignaturesNotFoundForSomeFiles)
			{
				var confirmForm = new Dravodor.JalmeZo.EDI.Plugin.ConfirmNoDigitalSignatureForm();
				confirmForm.ErrorMessage = result.Message;
				
				if(confirmForm.ShowDialog(parentWindow) != DialogResult.OK)
				{
					return false;
				}
				
			}
			else
			{
				MessageBox.Show (parentWindow, result.Message,
					                Resource.ErrorOccured, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			
			return true;
		}
	}
}
