/*
 * Moves an external POP3/SMTP mail account between the stored object and its edit form, and back
 * again. BeforeLoad reads each account attribute from the object holder into form properties,
 * filling in defaults and masking passwords. BeforeSave writes the form values back, decides which
 * SMTP credential attributes to keep or delete, and records in instance fields whether a password
 * was typed or a change was asked for. AfterSave reads those fields: it re-masks passwords, and
 * for a new account or a requested change it RSA-encrypts each password with a key from the
 * security supplier and saves the object again. BeforeSave must run on the same instance before
 * AfterSave, because the password fields are filled only there.
 */
using System.Text;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using static Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.InternetMail.Authentication;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using static Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Settings;

namespace JalmeZo.Web.Mail.Models.Account
{
    /// <summary>
    /// Controller for the external address form; every form value it reads or writes is keyed under
    /// ExternalMailAddressFormInfo.FormUniqueName.
    /// </summary>
    public class ExternalMailAddressPartialViewObjectController : JalmeZo.Web.Controllers.BasePartialViewObjectController
    {
        public ExternalMailAddressPartialViewObjectController(IFormInfo formInfo
            , ApplicationController ApplicationController
            , PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        #region Заполнение формы
        /// <summary>
        /// Copies each stored attribute into a form property and substitutes a default when the
        /// attribute is absent, then calls the base load after the properties are set.
        /// </summary>
        public override void BeforeLoad()
        {
            // Forces edit-only mode however the form was opened.
            this._PartialFormModel.EditMode = EditMode.EditOnly;
            IObjectHolder OH = this._PartialFormModel.ObjectHolder;

            // Any exception while reading attributes is swallowed, so the form still loads: the
            // properties set before the failing step stay set, and those after it are not written.
            try
            {
                string Name = GetStringValue(OH[PropertyTags.DisplayName]);
                _SetPartialProperty("DisplayName", Name);
                string Address = GetStringValue(OH[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS]);
                _SetPartialProperty("Address", Address);
                string POP3 = GetStringValue(OH[ExternalPop3Account.Attributes.Pop3ServerAddress.Tag]);
                _SetPartialProperty("POP3Server", POP3);
                string SMTP = GetStringValue(OH[ExternalPop3Account.Attributes.SmtpServerAddress.Tag]);
                _SetPartialProperty("SMTPServer", SMTP);
                string Login = GetStringValue(OH[ExternalPop3Account.Attributes.Pop3Login.Tag]);
                _SetPartialProperty("Login", Login);
                // The stored password never reaches the form, only a fixed mask when one exists or
                // an empty string when not. BeforeSave takes any non-empty value as typed text,
                // but uses it only when NeedChangePop3Password is set or the account is new.
                if (OH[ExternalPop3Account.Attributes.Pop3Password.Tag].Exists)
                {
                    _SetPartialProperty("Password", "**********");
                }
                else
                {
                    _SetPartialProperty("Password", "");
                }

                // Kept in a local because it is read again when NeedSMTPAuth is decided below.
                bool isSameAuthPop3 = GetBoolValue(OH[ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag]);
                _SetPartialProperty("AuthSameAsPOP3", isSameAuthPop3);

                // The SMTP login and password holders are kept so that their Exists flags can
                // decide NeedSMTPAuth below.
                IObjectPropertyHolder lp = OH[ExternalPop3Account.Attributes.SmtpLogin.Tag];
                string loginSmtp = GetStringValue(lp);
                _SetPartialProperty("SmtpLogin", loginSmtp);

                IObjectPropertyHolder pp = OH[ExternalPop3Account.Attributes.SmtpPassword.Tag];
                if (pp.Exists)
                {
                    _SetPartialProperty("SmtpPassword", "**********");
                }
                else
                {
                    _SetPartialProperty("SmtpPassword", "");
                }

                // When no auth type is stored, SmtpAuthType is not set at all. Otherwise the enum
                // maps to the form's index order: 0 None, 1 Plain, 2 Ntlm, 3 Login, 4 Kerberos5.
                // BeforeSave applies the inverse mapping, so the two switches must change
                // together. A stored value that matches no listed member shows as 0.
                IObjectPropertyHolder t = OH[ExternalPop3Account.Attributes.SmtpAuthType.Tag];
                if (t.Exists)
                {
                    switch ((AuthenticationType)(t.IntValue))
                    {
                        case AuthenticationType.Login:
                            {
                                _SetPartialProperty("SmtpAuthType", 3);
                                break;
                            }
                        case AuthenticationType.Ntlm:
                            {
                                _SetPartialProperty("SmtpAuthType", 2);
                                break;
                            }
                        case AuthenticationType.Plain:
                            {
                                _SetPartialProperty("SmtpAuthType", 1);
                                break;
                            }
                        case AuthenticationType.Kerberos5:
                            {
                                _SetPartialProperty("SmtpAuthType", 4);
                                break;
                            }
                        case AuthenticationType.None:
                        default:
                            {
                                _SetPartialProperty("SmtpAuthType", 0);
                                break;
                            }
                    }
                }

                // For an existing account, SMTP auth shows as needed when it reuses the POP3
                // credentials or has both its own login and password stored. A new account always
                // starts with SMTP auth on and shared with POP3, which overrides the
                // AuthSameAsPOP3 value set above.
                if (!_PartialFormModel.IsNew)
                {
                    if (isSameAuthPop3 || (pp.Exists && lp.Exists))
                    {
                        _SetPartialProperty("NeedSMTPAuth", true);
                    }
                    else
                    {
                        _SetPartialProperty("NeedSMTPAuth", false);
                    }
                }
                else
                {
                    _SetPartialProperty("NeedSMTPAuth", true);
                    _SetPartialProperty("AuthSameAsPOP3", true);
                }

                // GetIntValue gives 0 for an absent attribute, so a missing port and a stored 0
                // both become the standard port. For example, no SmtpPort gives 0 and then 25; a
                // missing Pop3Port gives 110.
                int smtpPort = GetIntValue(OH[ExternalPop3Account.Attributes.SmtpPort.Tag]);
                _SetPartialProperty("SMTPPort", (smtpPort == 0) ? 25 : smtpPort);
                int pop3Port = GetIntValue(OH[ExternalPop3Account.Attributes.Pop3Port.Tag]);
                _SetPartialProperty("POP3Port", (pop3Port == 0) ? 110 : pop3Port);
                // The POP3 channel has no default, so a missing value shows as 0.
                int pop3Cannal = GetIntValue(OH[ExternalPop3Account.Attributes.Pop3ChannelType.Tag]);
                _SetPartialProperty("Pop3ChannelType", pop3Cannal);
                // The SMTP channel tests Exists, unlike the ports, so a stored 0 is kept and only
                // an absent value becomes 1.
                IObjectPropertyHolder s = OH[ExternalPop3Account.Attributes.SmtpChannelType.Tag];
                if (s.Exists)
                {
                    int smtpChanelIndex = GetIntValue(s);
                    _SetPartialProperty("SmtpChannelType", smtpChanelIndex);
                }
                else
                {
                    _SetPartialProperty("SmtpChannelType", 1);
                }

                // The deletion permission is read from a Settings attribute, not an account
                // attribute, and shows false when absent.
                bool allDel = GetBoolValue(OH[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Settings.Attributes.AllowDeletionViaPOP3ForClientExternalAddress.Tag]);
                _SetPartialProperty("AllowDeleteMessage", allDel);
                // The default depends on Exists rather than on zero: a stored 0 stays 0 and only a
                // missing value becomes 1000.
                IObjectPropertyHolder maxHolder = OH[ExternalPop3Account.Attributes.MaximumCountOfDownloadingMessages];
                int iMax = GetIntValue(maxHolder);
                if (maxHolder.Exists)
                {
                    _SetPartialProperty("MaxMessagesToDownload", iMax);
                }
                else
                {
                    _SetPartialProperty("MaxMessagesToDownload", 1000);
                }
            }
            catch
            {
            }
            // Runs even when reading failed, because the catch above swallows the error.
            base.BeforeLoad();
        }

        /// <summary>
        /// These readers turn a null or absent property into a neutral value (empty string, empty
        /// array, false or 0), so callers need no Exists check. Absent and empty or zero then
        /// cannot be told apart, which is why some fields above test Exists directly.
        /// </summary>
        private static string GetStringValue(IObjectPropertyHolder propertyHolder)
        {
            if (propertyHolder == null || !propertyHolder.Exists)
            {
                return string.Empty;
            }
            return propertyHolder.StringValue;
        }

        private static byte[] GetBinValue(IObjectPropertyHolder propertyHolder)
        {
            if (propertyHolder == null || !propertyHolder.Exists)
            {
                return new byte[0];
            }
            return propertyHolder.BinaryValue;
        }

        /// <summary>
        /// Decodes the binary value as UTF-8; an absent property yields an empty string by way of
        /// the empty array.
        /// </summary>
        private static string GetStringFromBinValue(IObjectPropertyHolder propertyHolder)
        {
            return Encoding.UTF8.GetString(GetBinValue(propertyHolder));
        }

        private static bool GetBoolValue(IObjectPropertyHolder propertyHolder)
        {
            if (propertyHolder == null || !propertyHolder.Exists)
            {
                return false;
            }
            return propertyHolder.BoolValue;
        }

        private static int GetIntValue(IObjectPropertyHolder propertyHolder)
        {
            if (propertyHolder == null || !propertyHolder.Exists)
            {
                return 0;
            }
            return propertyHolder.IntValue;
        }

        /// <summary>
        /// Plain-text passwords taken from the form in BeforeSave and held until AfterSave encrypts
        /// them; null when no text was typed.
        /// </summary>
        private string _SmtpPassword;
        private string _Pop3Password;
        /// <summary>
        /// Set only when the form asks for a password change; AfterSave encrypts a password only
        /// when its flag is set or the account is new.
        /// </summary>
        private bool _IsPop3PasswordChanged = false;
        private bool _IsSmtpPasswordChanged = false;
        /// <summary>
        /// True when a password is typed or already stored; AfterSave uses these to re-mask the
        /// form and to pick the new-account path.
        /// </summary>
        private bool _IsPop3PasswordExist = false;
        private bool _IsSmtpPasswordExist = false;
        /// <summary>
        /// Captured in BeforeSave so that AfterSave works from the state before the save.
        /// </summary>
        private bool _InternalNew;

        /// <summary>
        /// BeforeSave reads values back with the same owner name, so load and save must use
        /// matching keys.
        /// </summary>
        private void _SetPartialProperty(string key, object value)
        {
            this._PartialFormModel.SetPartialPropertyValue(ExternalMailAddressFormInfo.FormUniqueName, key, value);
        }
        #endregion

     
 

        #region Сохранение формы

        /// <summary>
        /// Copies form values back onto the object holder and records the password intent in
        /// instance fields; any exception is rethrown, so the base save is skipped.
        /// </summary>
        public override void BeforeSave()
        {
            this._PartialFormModel.EditMode = EditMode.EditOnly;
            IObjectHolder OH = this._PartialFormModel.ObjectHolder;
            _InternalNew = _PartialFormModel.IsNew;

 
            ((IFetchedAttributes)OH).ReSetFetchedAttributes(new DS.TPropertyTag[] 
            {
                Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE
                , ExternalPop3Account.Attributes.Pop3AuthType.Tag
                , ExternalPop3Account.Attributes.SmtpAuthType.Tag
                , PropertyTags.DisplayName
                , Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS
                , ExternalPop3Account.Attributes.Pop3ServerAddress.Tag
                , ExternalPop3Account.Attributes.SmtpServerAddress.Tag
                , ExternalPop3Account.Attributes.Pop3Login.Tag
                , ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag
                , ExternalPop3Account.Attributes.SmtpLogin.Tag
                , ExternalPop3Account.Attributes.SmtpPassword.Tag
                , ExternalPop3Account.Attributes.SmtpPassword.Tag
                , ExternalPop3Account.Attributes.SmtpAuthType.Tag
                , ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag
                , ExternalPop3Account.Attributes.SmtpPort.Tag
                , ExternalPop3Account.Attributes.Pop3Port.Tag
                , ExternalPop3Account.Attributes.Pop3ChannelType.Tag
                , ExternalPop3Account.Attributes.SmtpChannelType.Tag
                , Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Settings.Attributes.AllowDeletionViaPOP3ForClientExternalAddress.Tag
            });
               
            try
            {
                // A new account gets address type "SMTP" and both auth types set to 0; the branch
                // below then replaces the SMTP auth type.
                if (_PartialFormModel.IsNew)
                {
                    OH[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE].StringValue = "SMTP";
                    OH[ExternalPop3Account.Attributes.Pop3AuthType.Tag].IntValue = 0;
                    OH[ExternalPop3Account.Attributes.SmtpAuthType.Tag].IntValue = 0;
                }
                string Name = this._PartialFormModel.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, "DisplayName");
                OH[PropertyTags.DisplayName].StringValue = Name;
                string Address = this._PartialFormModel.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, "Address");
                OH[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS].StringValue = Address;
                string POP3 = this._PartialFormModel.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, "POP3Server");
                OH[ExternalPop3Account.Attributes.Pop3ServerAddress.Tag].StringValue = POP3;
                string SMTP = this._PartialFormModel.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, "SMTPServer");
                OH[ExternalPop3Account.Attributes.SmtpServerAddress.Tag].StringValue = SMTP;
                string Login = this._PartialFormModel.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, "Login");
                OH[ExternalPop3Account.Attributes.Pop3Login.Tag].StringValue = Login;

                // Only a non-empty value is remembered. An empty field leaves _Pop3Password null,
                // and AfterSave then encrypts an empty string if a change was requested.
                string pop3Password = this._PartialFormModel.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, "Password");
                if (!string.IsNullOrEmpty(pop3Password))
                {
                    _Pop3Password = pop3Password;
                    _IsPop3PasswordExist = true;
                }
                
                


                // A missing NeedSMTPAuth counts as false and takes the else branch, which clears
                // the SMTP credentials.
                bool? NeedSMTPAuth = this._PartialFormModel.GetPartialPropertyBoolValue(ExternalMailAddressFormInfo.FormUniqueName, "NeedSMTPAuth");

                if (NeedSMTPAuth.HasValue && NeedSMTPAuth.Value)
                {
                    bool? AuthSameAsPOP3 = this._PartialFormModel.GetPartialPropertyBoolValue(ExternalMailAddressFormInfo.FormUniqueName, "AuthSameAsPOP3");
                    // Throws if NeedSMTPAuth is true but AuthSameAsPOP3 is absent. The outer catch
                    // then rethrows and the save is abandoned.
                    if (AuthSameAsPOP3.Value)
                    {
                        // Sharing the POP3 credentials removes any separate SMTP login, password
                        // and auth type; the auth type is written again just below.
                        OH[ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag].BoolValue = AuthSameAsPOP3.Value;
                        OH[ExternalPop3Account.Attributes.SmtpLogin.Tag].DeleteValue();
                        OH[ExternalPop3Account.Attributes.SmtpPassword.Tag].DeleteValue();
                        OH[ExternalPop3Account.Attributes.SmtpAuthType.Tag].DeleteValue();
                    }
                    else
                    {
                        OH[ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag].BoolValue = AuthSameAsPOP3.Value;
                        string smtpLogin = this._PartialFormModel.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, "SmtpLogin");
                        OH[ExternalPop3Account.Attributes.SmtpLogin.Tag].StringValue = smtpLogin;
                        string smtpPassword = this._PartialFormModel.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, "SmtpPassword");
                        // Same rule as for POP3: an empty field records no SMTP password.
                        if (!string.IsNullOrEmpty(smtpPassword))
                        {
                            _SmtpPassword = smtpPassword;
                            _IsSmtpPasswordExist = true;
                        }
                        

                    }
                    // Inverse of the BeforeLoad mapping. For example, form value 3 becomes
                    // AuthenticationType.Login. A missing value, or one outside 0 to 4, leaves
                    // index at -1, and that is stored.
                    int? SmtpAuthType = this._PartialFormModel.GetPartialPropertyIntValue(ExternalMailAddressFormInfo.FormUniqueName, "SmtpAuthType");
                    int index = -1;
                    if (SmtpAuthType!=null)
                    {
                        switch (SmtpAuthType.Value)
                        {
                            case 0: index = (int)AuthenticationType.None; break;
                            case 1: index = (int)AuthenticationType.Plain; break;
                            case 2: index = (int)AuthenticationType.Ntlm; break;
                            case 3: index = (int)AuthenticationType.Login; break;
                            case 4: index = (int)AuthenticationType.Kerberos5; break;
                        }
                    }
                    
                    
                    OH[ExternalPop3Account.Attributes.SmtpAuthType.Tag].IntValue = index;

                }
                else
                {
                    // Without SMTP auth the credentials and auth type are deleted, but the shared
                    // flag is stored as false rather than deleted.
                    OH[ExternalPop3Account.Attributes.SmtpAuthType.Tag].DeleteValue();
                    OH[ExternalPop3Account.Attributes.SmtpAuthorizationSamePop3.Tag].BoolValue = false;
                    OH[ExternalPop3Account.Attributes.SmtpLogin.Tag].DeleteValue();
                    OH[ExternalPop3Account.Attributes.SmtpPassword.Tag].DeleteValue();
                }


                // These .Value reads throw on a missing form value, which abandons the save and
                // the exception is rethrown.
                int SMTPPort = this._PartialFormModel.GetPartialPropertyIntValue(ExternalMailAddressFormInfo.FormUniqueName, "SMTPPort").Value;
                OH[ExternalPop3Account.Attributes.SmtpPort.Tag].IntValue = SMTPPort;
                int? POP3Port = this._PartialFormModel.GetPartialPropertyIntValue(ExternalMailAddressFormInfo.FormUniqueName, "POP3Port");
                OH[ExternalPop3Account.Attributes.Pop3Port.Tag].IntValue = POP3Port.Value;
                int? pop3Cannel = this._PartialFormModel.GetPartialPropertyIntValue(ExternalMailAddressFormInfo.FormUniqueName, "Pop3ChannelType");
                OH[ExternalPop3Account.Attributes.Pop3ChannelType.Tag].IntValue = pop3Cannel.Value;
                int? smtpIndex = this._PartialFormModel.GetPartialPropertyIntValue(ExternalMailAddressFormInfo.FormUniqueName, "SmtpChannelType");
                OH[ExternalPop3Account.Attributes.SmtpChannelType.Tag].IntValue = smtpIndex.Value;
                bool? allDel = this._PartialFormModel.GetPartialPropertyBoolValue(ExternalMailAddressFormInfo.FormUniqueName, "AllowDeleteMessage");
                OH[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Settings.Attributes.AllowDeletionViaPOP3ForClientExternalAddress.Tag].BoolValue = allDel.Value;
                int? max = this._PartialFormModel.GetPartialPropertyIntValue(ExternalMailAddressFormInfo.FormUniqueName, "MaxMessagesToDownload");
                OH[ExternalPop3Account.Attributes.MaximumCountOfDownloadingMessages].IntValue = max.Value;

                // BeforeLoad never sets these change requests. When a request is absent or false,
                // the Exist flag is overwritten with whether a password is already stored on the
                // object.
                bool? NeedChangePop3Passwords = _PartialFormModel.GetPartialPropertyBoolValue(ExternalMailAddressFormInfo.FormUniqueName, "NeedChangePop3Password");
                bool? NeedChangeSmtpPasswords = _PartialFormModel.GetPartialPropertyBoolValue(ExternalMailAddressFormInfo.FormUniqueName, "NeedChangeSmtpPassword");

                if (NeedChangePop3Passwords != null && NeedChangePop3Passwords.Value)
                {
                    _IsPop3PasswordChanged = true;
                }
                else
                {
                    _IsPop3PasswordExist = OH[ExternalPop3Account.Attributes.Pop3Password.Tag].Exists;
                }

                if (NeedChangeSmtpPasswords != null && NeedChangeSmtpPasswords.Value)
                {
                    _IsSmtpPasswordChanged = true;
                }
                else
                {
                    _IsSmtpPasswordExist = OH[ExternalPop3Account.Attributes.SmtpPassword.Tag].Exists;
                }

            }

            catch
            {
                // Rethrowing here is what keeps base.BeforeSave from running after a failed copy.
                throw;
            }


            base.BeforeSave();
        }
        #endregion 



        /// <summary>
        /// Runs the base save first, re-masks every password the form should show as set, and
        /// returns early unless the account was new or a password change was requested. Otherwise
        /// it encrypts each password to store and commits both with one SaveChanges on the object
        /// holder.
        /// </summary>
        public override void AfterSave()
        {
            base.AfterSave();

            if (this._IsSmtpPasswordExist) this._SetPartialProperty("SmtpPassword", "**********");
            if (this._IsPop3PasswordExist) this._SetPartialProperty("Password", "**********");

            if (!_InternalNew && !_IsPop3PasswordChanged && !_IsSmtpPasswordChanged) return;

            // The security supplier is obtained by its module and type names and bound to the
            // object holder's session; the finally block detaches the session even when encryption
            // fails.
            InterfaceHolder<ISecuritySupplier> iholder =
                new InterfaceHolder<ISecuritySupplier>("InternetMail transport", "Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier");

            iholder.Session = ((Dravodor.JalmeZo.ObjectModel.Data.ISessionHolder)_PartialFormModel.ObjectHolder).Session;
            
            ISecuritySupplier ss = iholder.Interface;

            try
            {
                // For a new account that has a password, the change path is forced. A password
                // already stored on the object, decoded as UTF-8, replaces the typed text.
                if (_InternalNew && _IsPop3PasswordExist)
                {
                    _IsPop3PasswordChanged =true;

                    IObjectPropertyHolder holderPasswordValue = _PartialFormModel.ObjectHolder[ExternalPop3Account.Attributes.Pop3Password.Tag];

                    if (holderPasswordValue.Exists)
                    {
                        _Pop3Password = Encoding.UTF8.GetString(holderPasswordValue.BinaryValue);
                    }
                }
                if (_IsPop3PasswordChanged)
                {
                    // A requested change with no typed text stores an encrypted empty string.
                    if (_Pop3Password == null) _Pop3Password = string.Empty;

                    // The changer for this object's Id supplies the algorithm name and an XML
                    // public key, and receives the ciphertext through ScrambledPassword. The cast
                    // requires the named algorithm to be an RSACryptoServiceProvider; if it is
                    // not, an InvalidCastException is thrown and rethrown. Encrypt with false uses
                    // PKCS#1 v1.5 padding.
                    using (IPasswordChanger changer = ss.QueryExternalAccountPop3PwdSecurePropertyChanger(_PartialFormModel.ObjectHolder.Id))
                    {
                        using (System.Security.Cryptography.RSACryptoServiceProvider RSACryptoProvider = (System.Security.Cryptography.RSACryptoServiceProvider)
                               System.Security.Cryptography.RSACryptoServiceProvider.Create(changer.ScramblingAlgorithmName))
                        {
                            RSACryptoProvider.FromXmlString(changer.ScramblingKeyXmlString);
                            changer.ScrambledPassword = RSACryptoProvider.Encrypt(Encoding.UTF8.GetBytes(_Pop3Password), false);
                        }
                    }
                }

                // The SMTP password follows the same new-account and change rules as POP3, using
                // its own changer.
                if (_InternalNew && _IsSmtpPasswordExist)
                {
                    _IsSmtpPasswordChanged = true;

                    IObjectPropertyHolder holderPasswordValue = _PartialFormModel.ObjectHolder[ExternalPop3Account.Attributes.SmtpPassword.Tag];

                    if (holderPasswordValue.Exists)
                    {
                        _SmtpPassword = Encoding.UTF8.GetString(holderPasswordValue.BinaryValue);
                    }
                }
                if (_IsSmtpPasswordChanged)
                {
                    if (_SmtpPassword == null) _SmtpPassword = string.Empty;
                  
                    using (IPasswordChanger changer = ss.QueryExternalAccountSmtpPwdSecurePropertyChanger(_PartialFormModel.ObjectHolder.Id))
                    {
                        using (System.Security.Cryptography.RSACryptoServiceProvider RSACryptoProvider = (System.Security.Cryptography.RSACryptoServiceProvider)
                               System.Security.Cryptography.RSACryptoServiceProvider.Create(changer.ScramblingAlgorithmName))
                        {
                            RSACryptoProvider.FromXmlString(changer.ScramblingKeyXmlString);
                            changer.ScrambledPassword = RSACryptoProvider.Encrypt(Encoding.UTF8.GetBytes(_SmtpPassword), false);
                        }
                    }
                }


                ((DS.ITransactiveEntity)this._PartialFormModel.ObjectHolder).SaveChanges();
            }
            catch
            {
                throw;
            }
            finally
            {
                iholder.Session = null;
            }
        }
    }
}
