/*
 * S/MIME provider for EML messages that marks objects for signing or encryption and opens a
 * certificate manager dialog. Both mark methods go through _SetSignatureOptions, which sets the
 * encryption property before installing the option string. ShowSettings keeps the given session,
 * reads the user's e-mail addresses through a disposable clone of the underlying session, and
 * hands them to the manager form.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML
{
	/// <summary>
	/// Represents the S/MIME crypto provider for EML messages.
	/// </summary>
	public class CryptoProviderEMLSmime : IEncryptionSignatureCryptoProvider
	{
		public String Name { get; set; }
		public String Description { get; set; }

		private IJalmeZoSession _Session;

		public void MarkToSign(IObjectHolder objectToApply)
		{
			// With Name "SMIME" the option becomes "SMIME---Sign". A null Name formats as empty,
			// giving "---Sign".
			this._SetSignatureOptions(objectToApply, string.Format("{0}---{1}", Name, "Sign"));
		}

		public void MarkToEncrypt(IObjectHolder objectToApply)
		{
			this._SetSignatureOptions(objectToApply, string.Format("{0}---{1}", Name, "Encrypt"));
		}

		private void _SetSignatureOptions(IObjectHolder objectHolder, String option)
		{
			CryptoProvidersHelper.SetEncryptionProperty(objectHolder);
			CryptoProvidersHelper.InstallPluginOptions(objectHolder, option);
		}

		/// <summary>
		/// Shows the manager forms as dialog.
		/// </summary>
		/// <param name="handle">The owner for the dialog.</param>
		public void ShowSettings(IntPtr handle, String pluginName, IJalmeZoSession session)
		{
			// The helper passed to the form below is built from this stored session, not from the
			// clone.
			this._Session = session;

			using (ISession clonedSession = session.Session.Clone())
			{
				// The act-as switch runs on the clone only, so the address lookup below happens
				// under the act-as identity without calling BeginActAs on session.Session.
				if (!session.ActAsUserOID.IsEquals(session.ActingUserOID))
				{
					clonedSession.AccessControlManager.RoleManager.BeginActAs(session.ActAsUserOID);
				}
				AddressDescription3[] emaileAdresses = clonedSession.MessagingManager.GetCurrentUserAddressDescriptions(UserAddresses.User);

				using (EmlCertificatesManagerForm settingsForm = new EmlCertificatesManagerForm(new SMimeCertificatesHelper(this._Session.Session),
					emaileAdresses, true, pluginName))
				{
					settingsForm.ShowDialog();
				}
			}
		}
	}
}
