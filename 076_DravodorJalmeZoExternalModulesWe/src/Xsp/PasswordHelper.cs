/*
 * Receives a password scrambled by a client and stores it encrypted in the database. A fresh RSA
 * key pair lives only in memory. The client gets the public key from ScramblingKeyXmlString,
 * scrambles the password with it and assigns the result to ScrambledPassword. The setter
 * unscrambles it, encrypts it through the access control manager and writes it to the configured
 * object and property, and Decrypt turns the stored form back into text.
 */
#region Using Directives
using System.Reflection;
using M = Dravodor.JalmeZo.ApplicationServer.Managment;
using AC = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using System.Security.Cryptography;
using System.Text;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Managment;
#endregion


namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	#region Password helper
	class PasswordHelper : XInterface, AC.IPasswordChanger
	{
		RSACryptoServiceProvider _RSA;
		DS.OID _LibOID;
		DS.TPropertyTag _PropTag;
		FD.ISession _ServerSession;


		public PasswordHelper(FD.ISession serverSession, DS.OID libOID, DS.TPropertyTag propTag)
		{
			this._RSA = (RSACryptoServiceProvider)RSACryptoServiceProvider.Create(this.ScramblingAlgorithmName);
			// The key is not kept in a key container, so each helper has its own key, which goes
			// away with the helper.
			this._RSA.PersistKeyInCsp = false;
			this._ServerSession = serverSession;
			this._LibOID = libOID;
			this._PropTag = propTag;
		}
		internal byte[] Encrypt(string data)
		{
			// Calls the non-public Encrypt method of the access control manager through
			// reflection, so it depends on an instance method of that name taking one string.
			byte[] retValue = (byte[])_ServerSession.AccessControlManager.GetType().GetMethod("Encrypt", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_ServerSession.AccessControlManager, new object[] { data });
			return retValue;
		}
		internal string Decrypt(byte[] encryptedData)
		{
			string retValue = (string)_ServerSession.AccessControlManager.GetType().GetMethod("Decrypt", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_ServerSession.AccessControlManager, new object[] { encryptedData });
			return retValue;
		}


		// Scrambling
		public string ScramblingAlgorithmName
		{
			get
			{
				return "RSA";
			}
		}
		public string ScramblingKeyXmlString
		{
			get
			{
				// Passing false exports only the public half of the key.
				return this._RSA.ToXmlString(false);
			}
		}
		public byte[] ScrambledPassword
		{
			// Decrypt is called without OAEP, so the value must use PKCS#1 v1.5 padding for this
			// helper's key and hold UTF-8 text.
			set
			{
				// Descrambling
				string descrambled = new string(Encoding.UTF8.GetChars(this._RSA.Decrypt(value, false)));
				// Hashing and encrypting
				byte[] hashed = this.Encrypt(descrambled);
				// Store
				this._ServerSession.ObjectDataManager.SetProperties(this._LibOID, new DS.ObjectProperty[] { ObjectPropertyBuilder.Create(hashed, this._PropTag) });
			}
		}
		internal static string Decrypt(FD.ISession serverSession, byte[] encryptedData)
		{
			// Decryption uses only the session, so the object and tag are left at their defaults.
			// The finally block clears the RSA key.
			PasswordHelper ph = new PasswordHelper(serverSession, default(DS.OID), default(DS.TPropertyTag));
			try
			{
				return ph.Decrypt(encryptedData);
			}
			finally
			{
				ph.Dispose();
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this._RSA != null)
			{
				this._RSA.Clear();
			}
			base.Dispose(disposing);
		}
	}
	#endregion
}
