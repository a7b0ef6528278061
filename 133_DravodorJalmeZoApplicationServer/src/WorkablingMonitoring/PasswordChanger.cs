/*
 * Accepts a new monitoring password that was encrypted with a per-instance RSA public key, and
 * stores it on the WorkablingMonitoring object in the form produced by the access control
 * manager's own encryption. A client reads ScramblingKeyXmlString, encrypts the password with that
 * key and assigns the bytes to ScrambledPassword. The setter decrypts them with the private key,
 * re-encrypts the text and saves it, or deletes the stored password when the text is empty.
 * Encrypt and Decrypt call non-public methods of the session's AccessControlManager through
 * reflection.
 */
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Implementation;

namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    class PasswordChanger : XInterface, IPasswordChanger
    {

        public const string CryptoContinerName = "Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring";
        private readonly RSACryptoServiceProvider _RSA;
        private readonly ISessionFactory _SessionFactory;
        private ISession _Session;

        public PasswordChanger(ISessionFactory sessionFactory)
        {
            _RSA = (RSACryptoServiceProvider)RSA.Create(ScramblingAlgorithmName);
            // The key pair lives only in this instance. Another instance has a different key, so
            // bytes scrambled for one instance cannot be read by another.
            _RSA.PersistKeyInCsp = false;
            _SessionFactory = sessionFactory;
            _Session = _SessionFactory.CreateInternalAdministrativeSession();
        }

        internal byte[] Encrypt(string data)
		{
            // The method is looked up by name on the manager's runtime type, and its result is
            // cast to byte[].
            return (byte[])_Session.AccessControlManager.GetType().GetMethod("Encrypt", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(_Session.AccessControlManager, new object[] { data });
        }

        internal string Decrypt(byte[] encryptedData)
		{
            return (string)_Session.AccessControlManager.GetType().GetMethod("Decrypt", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(_Session.AccessControlManager, new object[] { encryptedData });
        }




        #region IPasswordChanger Members

        public string ScramblingAlgorithmName
		{
			get {return "RSA";}
		}

		public string ScramblingKeyXmlString
		{
            
			// Passing false exports only the public parameters, so the private key never leaves
			// this object.
			get { return _RSA.ToXmlString(false);}
		}

		public byte[] ScrambledPassword 
		{ 
			set 
            {
                // With fOAEP false, decryption expects PKCS#1 v1.5 padding, so the client must
                // encrypt with that padding. The decrypted bytes are read as UTF-8.
                string passwordPlain = new string(Encoding.UTF8.GetChars(_RSA.Decrypt(value, false)));
                // Only an empty result deletes the stored password; whitespace is encrypted and
                // stored like any other text.
                if (!string.IsNullOrEmpty(passwordPlain))
                {
                    byte[] bytesPasswordEncrypted = Encrypt(passwordPlain);
                    _Session.ObjectDataManager.SetProperties(Schema.WorkablingMonitoring.Objects.WorkablingMonitoringOID, new DS.ObjectProperty[] { ObjectPropertyBuilder.Create(bytesPasswordEncrypted, Schema.WorkablingMonitoring.Attributes.UserPassword.Tag) });
                }
                else
                {
                    _Session.ObjectDataManager.DeleteProperties(new[] { Schema.WorkablingMonitoring.Objects.WorkablingMonitoringOID }, new[] { new DS.TPropertyTag[] { Schema.WorkablingMonitoring.Attributes.UserPassword.Tag } });
                }

            } 
		}


        #endregion

        /// <summary>
        /// Builds a temporary instance, with its own session, only to reach the instance Decrypt;
        /// its RSA key plays no part.
        /// </summary>
        internal static string Decrypt(ISessionFactory sessionFactory, byte[] encryptedData)
        {
            PasswordChanger passwordChanger = new PasswordChanger(sessionFactory);
            return passwordChanger.Decrypt(encryptedData);
        }
    }
}
