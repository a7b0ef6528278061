/*
 * Receives an external account's password encrypted under a short-lived RSA key, then re-encrypts
 * it with the access control manager and stores it on the account. The caller fetches
 * ScramblingKeyXmlString, encrypts the password with that public key, and assigns the result to
 * ScrambledPassword. The access control manager's non-public Encrypt and Decrypt are reached by
 * reflection, and Decrypt also serves stored values through the static helper.
 */
using System.Reflection;
using System.Text;
using System.Security.Cryptography;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	/// <summary>
	/// Changes the stored password of an external account.
	/// </summary>
	internal class ExternalAccountPasswordChanger : Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface, IPasswordChanger
	{
		public const string CryptoContinerName = "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ExtAccounts";

		public ExternalAccountPasswordChanger(ServerSession serverSession, OID accountOID, TPropertyTag propTag) : base()
		{
			// The key pair lives only in this instance because it is not persisted in the CSP, so
			// the key must be fetched from the same object that later receives ScrambledPassword.
			_RSA	= (RSACryptoServiceProvider) (RSACryptoServiceProvider.Create(ScramblingAlgorithmName));
			_RSA.PersistKeyInCsp				= false;

			this._ServerSession = serverSession;
			_AccountOID	= accountOID;
			_PropTag	= propTag;
		}

		readonly RSACryptoServiceProvider _RSA;
		readonly OID _AccountOID;
		readonly TPropertyTag _PropTag;
		readonly ServerSession _ServerSession;

		internal byte[] Encrypt(string data)
		{
			// The manager's runtime type must declare a non-public instance Encrypt taking this
			// string; exceptions it throws arrive wrapped in TargetInvocationException.
			object ret = _ServerSession.Session.AccessControlManager.GetType().GetMethod("Encrypt", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_ServerSession.Session.AccessControlManager, new object[] {data});
			return (byte[])ret;
		}

		internal string Decrypt(byte[] encryptedData)
		{
			object ret = _ServerSession.Session.AccessControlManager.GetType().GetMethod("Decrypt", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_ServerSession.Session.AccessControlManager, new object[] { encryptedData });
			return (string)ret;
		}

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
				// Passing false exports only the public parameters, so the private key never
				// leaves this object.
				return _RSA.ToXmlString(false);
			}
		}

		public byte[] ScrambledPassword
		{
			set
			{
				// Decrypts with PKCS#1 v1.5 padding, since fOAEP is false, and reads the plaintext
				// as UTF-8.
				string password					= new string(Encoding.UTF8.GetChars(_RSA.Decrypt(value, false)));
				byte[] passwordEx				= Encrypt(password);

				_ServerSession.Session.ObjectDataManager.SetProperties(_AccountOID, new ObjectProperty[] { ObjectPropertyBuilder.Create(passwordEx, _PropTag) });
			}
		}

		internal static string Decrypt(ServerSession serverSession, byte[] encryptedData)
		{
			// A throwaway instance with default OID and tag is built only to reach the instance
			// Decrypt; it never writes a property.
			ExternalAccountPasswordChanger changer = new ExternalAccountPasswordChanger(serverSession, default(OID), default(TPropertyTag));
			return changer.Decrypt(encryptedData);
		}
	}
}
