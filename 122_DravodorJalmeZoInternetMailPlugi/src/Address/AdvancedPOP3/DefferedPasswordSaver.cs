/*
 * Holds a password until its object holder is saved, then encrypts and stores it. The constructor
 * subscribes to AfterSave, and once a save to the server succeeds, Save asks the security supplier
 * for the SMTP or POP3 password changer for the holder's Id. It encrypts the UTF-8 bytes of the
 * password with the RSA key that the changer supplies and assigns the result. SetData must run
 * before such a save, and Dispose unsubscribes.
 */
using System;
using System.Text;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Security.Cryptography;
using System.Security.Permissions;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.InternetMail.Plugin.Address.AdvancedPOP3
{
    class DefferedPasswordSaver : IDisposable
    {
        ISecuritySupplier _SecuritySupplier;
        string _Pwd;
        IObjectHolder _ObjectHolder;
        bool _IsSmtp;

        public DefferedPasswordSaver(IObjectHolder objectHolder, bool isSmtp)
        {
            _IsSmtp = isSmtp;
            _ObjectHolder = objectHolder;
            _ObjectHolder.AfterSave += new AfterSaveObjectHolderEventHandler(_ObjectHolder_AfterSave);
        }

        void _ObjectHolder_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            // Local saves and failed saves leave the password pending; only a successful save to
            // the server writes it.
            if (!e.SavingToServer)
            {
                return;
            }

            if (!e.Succeeded)
            {
                return;
            }

            Save();
        }

        internal void SetData(ISecuritySupplier securitySupplier, string pwd)
        {
            _SecuritySupplier = securitySupplier;
            _Pwd = pwd;
        }

        internal void Save()
        {
            using (IPasswordChanger securePropertyChanger = _IsSmtp ? _SecuritySupplier.QueryExternalAccountSmtpPwdSecurePropertyChanger(_ObjectHolder.Id) : _SecuritySupplier.QueryExternalAccountPop3PwdSecurePropertyChanger(_ObjectHolder.Id))
            {
                // The cast requires the algorithm name to create an RSACryptoServiceProvider, and
                // Encrypt with false uses PKCS#1 v1.5 padding rather than OAEP.
                using (RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)RSA.Create(securePropertyChanger.ScramblingAlgorithmName))
                {
                    rsa.FromXmlString(securePropertyChanger.ScramblingKeyXmlString);
                    securePropertyChanger.ScrambledPassword = rsa.Encrypt(Encoding.UTF8.GetBytes(_Pwd), false);
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            if (_ObjectHolder != null)
            {
                // A new delegate for the same method and target removes the handler added in the
                // constructor.
                _ObjectHolder.AfterSave -= new AfterSaveObjectHolderEventHandler(_ObjectHolder_AfterSave);
            }
        }

        #endregion
    }
}
