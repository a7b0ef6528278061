using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML.PGP
{
	/// <summary>
	/// The PGP crypto provider for EML messages; its keys are managed by PgpCertificatesHelper.
	/// </summary>
	public class CryptoProviderEMLPGP : IEncryptionSignatureCryptoProvider
	{
		public String Name { get; set; }
		public String Description { get; set; }

		public void MarkToSign(IObjectHolder objectToApply)
		{
			_SetSignatureOptions(objectToApply, string.Format("{0}---{1}", Name, "Sign"));
		}

		public void MarkToEncrypt(IObjectHolder objectToApply)
		{
			_SetSignatureOptions(objectToApply, string.Format("{0}---{1}", Name, "Encrypt"));
		}

		private void _SetSignatureOptions(IObjectHolder objectHolder, String option)
		{
			CryptoProvidersHelper.SetEncryptionProperty(objectHolder);
			CryptoProvidersHelper.InstallPluginOptions(objectHolder, option);
		}

		/// <summary>
		/// Shows the key manager for the addresses of the user the session acts as.
		/// </summary>
		public void ShowSettings(IntPtr handle, String pluginName, IJalmeZoSession session)
		{
			using (ISession clonedSession = session.Session.Clone())
			{
				if (!session.ActAsUserOID.IsEquals(session.ActingUserOID))
				{
					clonedSession.AccessControlManager.RoleManager.BeginActAs(session.ActAsUserOID);
				}
				AddressDescription3[] addresses = clonedSession.MessagingManager.GetCurrentUserAddressDescriptions(UserAddresses.User);

				using (EmlCertificatesManagerForm settingsForm = new EmlCertificatesManagerForm(new PgpCertificatesHelper(session.Session),
					addresses, true, pluginName))
				{
					settingsForm.ShowDialog();
				}
			}
		}
	}
}
