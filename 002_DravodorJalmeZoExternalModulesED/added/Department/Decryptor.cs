// Gap: ServerSession creates "new Decryptor(session.AccessControlManager)" and Document.Manager stores
// the department password through it; no part holds the class. Like the mail transport's
// ExternalAccountPasswordChanger (182), it hands the work to the access control manager's own
// non-public Encrypt/Decrypt, so passwords are kept the way the server keeps its other secrets.
using System;
using System.Reflection;

using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Department
{
    internal class Decryptor : IDecryptor
    {
        private readonly IManager _AccessControlManager;

        public Decryptor(IManager accessControlManager)
        {
            _AccessControlManager = accessControlManager ?? throw new ArgumentNullException(nameof(accessControlManager));
        }

        public byte[] Encrypt(string data)
        {
            object ret = _AccessControlManager.GetType().GetMethod("Encrypt", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_AccessControlManager, new object[] { data });
            return (byte[])ret;
        }

        public string Decrypt(byte[] encryptedData)
        {
            object ret = _AccessControlManager.GetType().GetMethod("Decrypt", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_AccessControlManager, new object[] { encryptedData });
            return (string)ret;
        }
    }
}
