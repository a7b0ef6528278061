// The module's IPortal (173) for one user's session: the department's portal password, as 002 keeps its EDI password
// (Document/Manager.cs): the client scrambles it with this instance's RSA public key, and the module stores it on the department
// encrypted the way the server keeps its other secrets (the access control manager's own Encrypt, as 002's Decryptor calls it).
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using PortalSettings = BrimeTro.ExternalModule.Schema.PortalSettings;

namespace BrimeTro.ExternalModule.Module
{
	class Portal : DisposableMarshalByRefObject, IPortal
	{
		readonly ISession _Session;
		readonly Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager _ServerAccessControl;
		readonly RSACryptoServiceProvider _RSA;
		byte[] _EncryptedByServerPassword;

		public Portal(ISession session, Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager serverAccessControl)
		{
			_Session = session;
			_ServerAccessControl = serverAccessControl;
			_RSA = (RSACryptoServiceProvider)RSA.Create(ScramblingAlgorithmName);
			_RSA.PersistKeyInCsp = false;
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public string ScramblingAlgorithmName
		{
			get { return "RSA"; }
		}

		public string ScramblingKeyXmlString
		{
			get { return _RSA.ToXmlString(false); }
		}

		public byte[] ScrambledPassword
		{
			set
			{
				string password = new string(System.Text.Encoding.UTF8.GetChars(_RSA.Decrypt(value, false)));
				_EncryptedByServerPassword = (byte[])_ServerAccessControl.GetType().GetMethod("Encrypt", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(_ServerAccessControl, new object[] { password });
			}
		}

		public void ApplyPasswordToDepartment(OID departmentID)
		{
			if (_EncryptedByServerPassword == null || _EncryptedByServerPassword.Length == 0)
				throw new ApplicationException("_EncryptedByServerPassword not set");
			_Session.ObjectDataManager.SetProperties(departmentID, new[] { ObjectPropertyBuilder.Create(_EncryptedByServerPassword, PortalSettings.Attributes.SystemPassword.Tag) });
		}

		/// <summary>
		/// The connection check that the portal settings' form waits on: the department's messages are asked of the OBTELIX portal at
		/// its settings' URL under its system id; the address book's and the documents' load dates are set, with the error as their
		/// status where the portal did not answer (no status: done).
		/// </summary>
		public void ApplyBasicSetup(OID departmentID)
		{
			var obj = _Session.ObjectDataManager;
			string error = null;
			try
			{
				using (var client = Client(_Session, departmentID, out string department))
					client.DownloadString("messages?department=" + Uri.EscapeDataString(department));
			}
			catch (Exception ex)
			{
				error = ex.Message;
			}
			DateTime now = DateTime.Now;
			obj.SetProperties(departmentID, new[] { ObjectPropertyBuilder.Create(now, PortalSettings.Attributes.LastAddressBookUpdateDate.Tag),
				ObjectPropertyBuilder.Create(now, PortalSettings.Attributes.LastDocumentsLoadDate.Tag) });
			TPropertyTag[] statuses = { PortalSettings.Attributes.LastAddressBookUpdateStatus.Tag, PortalSettings.Attributes.LastDocumentLoadStatus.Tag };
			if (error == null)
				obj.DeleteProperties(new[] { departmentID }, new[] { statuses });
			else
				obj.SetProperties(departmentID, statuses.Select(tag => ObjectPropertyBuilder.Create(error, tag)).ToArray());
		}

		/// <summary>A client for the department's portal (its settings' URL as its base address, its system id in the header), and the
		/// department's id on the portal (also the loading tasks').</summary>
		internal static System.Net.WebClient Client(ISession session, OID department, out string departmentId)
		{
			TPropertyTag[] tags = { PortalSettings.Attributes.URL.Tag, PortalSettings.Attributes.SystemID.Tag, PortalSettings.Attributes.FromDepartment.Tag };
			ObjectProperty[] settings = session.ObjectDataManager.GetProperties(department, tags);
			Func<int, string> value = i => settings[i].PropertyTag.IsEquals(tags[i]) ? settings[i].Value.GetstrVal() : string.Empty;
			departmentId = value(2);
			var client = new System.Net.WebClient { BaseAddress = value(0).TrimEnd('/') + "/", Encoding = System.Text.Encoding.UTF8 };
			client.Headers["OBTELIX-System"] = value(1);
			return client;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_RSA.Dispose();
			base.Dispose(disposing);
		}
	}
}
