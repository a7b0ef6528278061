/*
 * Copies autodetected IMAP and SMTP settings, a display name, an address and a password into an
 * account object holder, and saves it when asked. FillObjectHolder writes each attribute through
 * _SetValue, which skips attributes the holder does not expose. CalculatePriority gives the
 * account a priority one above the highest among its parent's existing addresses. When saving, the
 * object save, the ACL reset for a new account and the password writes run in one transaction.
 * _SetPassword stores each password RSA-encrypted with a key supplied by the security supplier.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.InternetMail.Settings;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizardIMAP
{
    /// <summary>
    /// Fills an object holder with IMAP account data
    /// from mail server account settings.
    /// </summary>
    public class SettingsToObjectConverter
    {
        /// <summary>
        /// Fills the supplied object holder with data.
        /// </summary>
        /// <param name="settingsObject">Settings object to fill.</param>
        /// <param name="settings">Internet mail server settings.</param>
        /// <param name="displayName">Display name of the account.</param>
        /// <param name="emailAddress">Email address of the owner of this account.</param>
        /// <param name="password">Password for the account.</param>
        /// <param name="saveChanges">True to save changes.</param>
        /// <returns>
        /// OID of the filled object.
        /// </returns>
        public static OID FillObjectHolder(IObjectHolder settingsObject, MailServerAccountSettingsIMAP settings, string displayName, string emailAddress, string password, bool saveChanges)
        {
            // Strings, ports and logins are written only when non-empty or non-zero, so the holder
            // keeps its current values where a setting is missing; the channel and authentication
            // types below are always written.
            IObjectHolder newObject = settingsObject;
            if (!string.IsNullOrEmpty(displayName))
            {
                _SetValue(newObject, PropertyTags.DisplayName, displayName);
            }
            if (!string.IsNullOrEmpty(settings.IMAP.Address))
            {
                _SetValue(newObject, ExternalIMAPAccount.Attributes.IMAPServerAddress.Tag, settings.IMAP.Address);
            }
            if (!string.IsNullOrEmpty(settings.SMTP.Address))
            {
                _SetValue(newObject, ExternalIMAPAccount.Attributes.SmtpServerAddress.Tag, settings.SMTP.Address);
            }
            if (!string.IsNullOrEmpty(emailAddress))
            {
                _SetValue(newObject, ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS, emailAddress);
            }
            if (settings.IMAP.Port != 0)
            {
                _SetValue(newObject, ExternalIMAPAccount.Attributes.IMAPPort.Tag, settings.IMAP.Port);
            }
            if (settings.SMTP.Port != 0)
            {
                _SetValue(newObject, ExternalIMAPAccount.Attributes.SmtpPort.Tag, settings.SMTP.Port);
            }
            // The IMAP channel type is derived from the SSL flag (2 when UseSSLConnection is true,
            // otherwise 1), while the SMTP channel type is copied as given.
            if (settings.IMAP.UseSSLConnection)
            {
                _SetValue(newObject, ExternalIMAPAccount.Attributes.IMAPChannelType.Tag, 2);
            }
            else
            {
                _SetValue(newObject, ExternalIMAPAccount.Attributes.IMAPChannelType.Tag, 1);
            }
            _SetValue(newObject, ExternalIMAPAccount.Attributes.SmtpChannelType.Tag, settings.SMTP.ChannelType);
            _SetValue(newObject, ExternalIMAPAccount.Attributes.IMAPAuthType.Tag, settings.IMAP.AuthenticationType);
            _SetValue(newObject, ExternalIMAPAccount.Attributes.SmtpAuthType.Tag, settings.SMTP.AuthenticationType);

            if (!string.IsNullOrEmpty(settings.IMAPLogin))
            {
                _SetValue(newObject, ExternalIMAPAccount.Attributes.IMAPLogin.Tag, settings.IMAPLogin);
            }
            // string.Equals is true for matching logins, and also when both are null, so only the
            // same-as-IMAP flag is set and no separate SMTP login is written; for example,
            // IMAPLogin "a" with SMTPLogin "b" writes SmtpLogin "b" instead.
            if(string.Equals(settings.IMAPLogin, settings.SMTPLogin))
            {
                _SetValue(newObject, ExternalIMAPAccount.Attributes.SmtpAuthorizationSameIMAP.Tag, true);
            }
            else if (!string.IsNullOrEmpty(settings.SMTPLogin))
            {
                _SetValue(newObject, ExternalIMAPAccount.Attributes.SmtpLogin.Tag, settings.SMTPLogin);
            }

            _SetValue(newObject, ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE, "SMTP");
            // The priority is recomputed on every call, including when an existing object is
            // refilled, so the address ranks above every address already under the parent.
            int priority = CalculatePriority(settingsObject.Parent);
            _SetValue(newObject, ApplicationServer.Messaging.Schema.Address.Priority, priority);

            if (settings.IMAP.CheckCertificateRevocation)
            {
                _SetValue(newObject, ExternalIMAPAccount.Attributes.CheckMailServerCertificateRevocation.Tag, true);
            }

            if (saveChanges)
            {
                // Note changes in this method must always run in one transaction:
                using (ITransaction transaction = settingsObject.Session.TransactionManager.BeginTransactionIfNotExist())
                {
                    // IsNew is read before SaveChanges so that the ACL decision uses the state the
                    // object had before this save.
                    bool isNew = newObject.IsNew;
                    newObject.SaveChanges();

                    if (isNew)
                    {
                        // Only a newly created account gets this ACL, which allows all five listed
                        // rights; ResetACLs receives the parent's Id and the ACL as one-element
                        // arrays at matching positions.
                        ACL acl = new ACL();
                        acl.Read = PermissionState.Allowed;
                        acl.Modify = PermissionState.Allowed;
                        acl.DeleteChildren = PermissionState.Allowed;
                        acl.Delete = PermissionState.Allowed;
                        acl.CreateChildren = PermissionState.Allowed;
                        newObject.Session.ObjectDataManager.AccessControlManager.ResetACLs(newObject.Id, new []{newObject.Parent.Id}, new []{acl});
                    }

                    // The security supplier is resolved from a module name and a type name string,
                    // and both password changers are queried with the account's Id after the save.
                    InterfaceHolder<ISecuritySupplier> sec = new InterfaceHolder<ISecuritySupplier>(settingsObject.Session, "InternetMail transport", "Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier");
                    // The same password goes to SMTP and IMAP, each only when the matching login
                    // is non-empty; with both logins empty no password is stored, and the SMTP
                    // password is still written when the same-as-IMAP flag was set.
                    if (!string.IsNullOrEmpty(settings.SMTPLogin))
                    {
                        using (IPasswordChanger pwdChanger = sec.Interface.QueryExternalAccountSmtpPwdSecurePropertyChanger(newObject.Id))
                        {
                            _SetPassword(password, pwdChanger);
                        }
                    }

                    if (!string.IsNullOrEmpty(settings.IMAPLogin))
                    {
                        using (IPasswordChanger pwdChanger = sec.Interface.QueryExternalAccountIMAPPwdSecurePropertyChanger(newObject.Id))
                        {
                            _SetPassword(password, pwdChanger);
                        }
                    }

                    // BeginTransactionIfNotExist may return null, which the using block tolerates,
                    // and in that case no commit happens here.
                    if (transaction != null)
                    {
                        transaction.Commit();
                    }
                }
            }
            // The Id is returned whether or not the changes were saved.
            return newObject.Id;
        }

        /// <summary>
        /// Calculates the priority.
        /// </summary>
        /// <param name="objectWithAddresses">Object with addresses.</param>
        /// <returns>Priority</returns>
        public static int CalculatePriority(IObjectHolder objectWithAddresses)
        {
            IObjectPropertyHolder addressHierarchyProp = objectWithAddresses[ObjectWithAddresses.AddressHierarchyTag];
            // Starting at 1 makes the result at least 2: with no addresses, or only priorities of
            // 1 or below, it returns 2; with existing priorities 1 and 3, the maximum 3 becomes 4.
            int priority = 1;
            if (addressHierarchyProp != null && addressHierarchyProp.Exists)
            {
                using (IObjectContainer addressHierarchyContainer = addressHierarchyProp.OpenChildrenObjectsContainer())
                {
                    // Only the Priority attribute is requested for the queried addresses, and
                    // entries without it are skipped in the loop.
                    addressHierarchyContainer.ReSetFetchedAttributes(ApplicationServer.Messaging.Schema.Address.Priority);
                    foreach (IObjectHolder oh in addressHierarchyContainer.QueryObjects(0, false))
                    {
                        IObjectPropertyHolder prioProp = oh[ApplicationServer.Messaging.Schema.Address.Priority];
                        if (prioProp != null && prioProp.Exists)
                        {
                            priority = Math.Max(priority, prioProp.IntValue);
                        }
                    }
                }
            }

            return ++priority;
        }

        private static void _SetPassword(string password, IPasswordChanger pwdChanger)
        {
            // The algorithm name and the public key come from the password changer; RSA.Create
            // returns null for an unknown name, which makes FromXmlString throw, and any
            // implementation other than RSACryptoServiceProvider fails the cast.
            using (RSACryptoServiceProvider cryptoServiceProvider = (RSACryptoServiceProvider)RSA.Create(pwdChanger.ScramblingAlgorithmName))
            {
                cryptoServiceProvider.FromXmlString(pwdChanger.ScramblingKeyXmlString);
                // Passing false selects PKCS#1 v1.5 padding, which limits the UTF-8 password to
                // the key size in bytes minus 11 (117 bytes for a 1024-bit key); longer input
                // throws a CryptographicException, and a null password throws in GetBytes.
                pwdChanger.ScrambledPassword = cryptoServiceProvider.Encrypt(Encoding.UTF8.GetBytes(password), false);
            }
        }

        private static void _SetValue(IObjectHolder mailSettingsObject, TPropertyTag tPropertyTag, object val)
        {
            // A null property holder means the attribute is not exposed, and the write is dropped
            // without any error.
            IObjectPropertyHolder prop = mailSettingsObject[tPropertyTag];
            if (prop != null)
            {
                prop.Value = val;
            }
        }
    }
}
