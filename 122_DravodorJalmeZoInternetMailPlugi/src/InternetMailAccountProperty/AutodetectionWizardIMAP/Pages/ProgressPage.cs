/*
 * Runs IMAP autodetection as an IAction on a progress page. Perform takes credentials from the
 * preceding account page, or from the AdditionalLoginPassword page after a credential retry. It
 * RSA-encrypts the password with a key supplied by the transport, runs AutodetectIMAP on a worker
 * thread and polls every 100 ms until the thread completes or Skip is pressed. The worker and the
 * polling loop share _Settings, _AutodetectException and _SettingsLoadCompleted. CreateErrorPage
 * turns a first credential failure into a retry page. CommitTransaction either marks the account
 * to skip settings or converts the detected settings into the wizard's object.
 */
using System;
using System.ComponentModel;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Localization;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.InternetMail.Settings;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty.AutodetectionWizardIMAP.Pages
{
    /// <summary>
    /// Progress page.
    /// </summary>
    internal partial class ProgressPage : ActionsPage, IAction
    {
        #region Fields
        /// <summary>
        /// Autodetection Exception.
        /// </summary>
        Exception _AutodetectException;
        /// <summary>
        /// Settings load flag
        /// </summary>
        private bool _SettingsLoadCompleted;
        /// <summary>
        /// Settings.
        /// </summary>
        private MailServerAccountSettingsIMAP _Settings;
        /// <summary>
        /// User login.
        /// </summary>
        private string _EmailAddress;
        /// <summary>
        /// User name.
        /// </summary>
        private string _UserName;
        /// <summary>
        /// User password.
        /// </summary>
        private string _PwdText; 
        /// <summary>
        /// AdditionalLoginPassword.
        /// </summary>
        private AdditionalLoginPassword _AdditionalLoginPassword = null;
        /// <summary>
        /// Indicates progress skiipped
        /// </summary>
        private bool _Skip = false;
        #endregion

        /// <summary>
        /// Constractor.
        /// </summary>
        public ProgressPage()
        {
            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// IAction.Description.
        /// </summary>
        string IAction.Description
        {
            // This action supplies an empty description.
            get { return string.Empty; }
        }

        /// <summary>
        /// Wizard.
        /// </summary>
        internal Wizard Wizard
        {
            get { return (Wizard)Master; }
        }

        /// <summary>
        /// AdditionalLoginPassword page.
        /// </summary>
        public AdditionalLoginPassword AdditionalLoginPassword
        {
            // Null until CreateErrorPage builds the page after an InvalidCredentialException.
            // After that, Perform reads the login and password from it.
            get { return _AdditionalLoginPassword; }
        }
        #endregion
        
        #region Methods
        /// <summary>
        /// On IAction.BeginTransaction.
        /// </summary>
        void IAction.BeginTransaction() 
        {

        }

        /// <summary>
        /// IAction.Perform.
        /// </summary>
        /// <param name="actionProgressNotificatable">Action Progress Notificatable.</param>
        void IAction.Perform(INotificatable actionProgressNotificatable)
        {
            Wizard wizard = (Wizard)Master;
            // Both interface holders stay open for the whole detection run and are disposed on
            // every exit from Perform, including the return after Skip.
            using (new Dravodor.JalmeZo.ObjectModel.Data.ExternalModules.InterfaceHolder<Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ISecuritySupplier>(wizard.Session, "InternetMail transport", "Dravodor.JalmeZo.InternetMail.Transport.SecuritySupplier"))
            using (Dravodor.JalmeZo.ObjectModel.Data.ExternalModules.InterfaceHolder<IAutodetectSupplier> autodetectSupplier =
                new Dravodor.JalmeZo.ObjectModel.Data.ExternalModules.InterfaceHolder<IAutodetectSupplier>(wizard.Session, "InternetMail transport", "Dravodor.JalmeZo.InternetMail.Transport.AutodetectSmtpPop3BoxSettingsSupplier"))
            {

                // Stays null unless the additional login page supplies a login.
                string login = null;

                // If the previous page is not an AccountPropertiesPage, the name, e-mail and
                // password keep the values from an earlier run.
                AccountPropertiesPage page = PreviousPage as AccountPropertiesPage;
                if (page != null)
                {
                    _UserName = page.UserName;
                    _EmailAddress = page.EmailAddress;
                    _PwdText = page.Password;
                }               

                // The callback draws detection progress rows into this page's grid and picture
                // box.
                AsyncProgressCallback eventAsPartezan = new AsyncProgressCallback(_DataGridView, _PictureBox);
                // On a retry, the login and password typed on the additional page replace the
                // account page password.
                if (_AdditionalLoginPassword != null)
                {
                    login = _AdditionalLoginPassword.Login;
                    _PwdText = _AdditionalLoginPassword.Password;
                }
                using (Dravodor.JalmeZo.ApplicationServer.AccessControl.IPasswordChanger passwordChanger = autodetectSupplier.Interface.PasswordChanger)
                {
                    // Password from autorization window (_PwdText).
                    byte[] passwd;
                    // The algorithm name and public key both come from the password changer. The
                    // cast throws if Create returns another type.
                    using (var rsa = (RSACryptoServiceProvider)RSACryptoServiceProvider.Create(passwordChanger.ScramblingAlgorithmName))
                    {
                        rsa.FromXmlString(passwordChanger.ScramblingKeyXmlString);
                        // Encrypted with PKCS#1 v1.5 padding (false). Only these bytes, not the
                        // plain password, are passed to AutodetectIMAP.
                        passwd = rsa.Encrypt(Encoding.UTF8.GetBytes(_PwdText), false);
                    }
                    // Both values are reset before each run, so a retried Perform does not see the
                    // previous run's error or completion.
                    _AutodetectException = null;
                    _SettingsLoadCompleted = false;
                    // create and start worker thread that load account settings
                    Thread threadLoadAccountSettings = new Thread(new ThreadStart(
                        delegate()
                        {
                            // Makes text produced on the worker thread follow the application's
                            // localization settings.
                            FUIS.Localization.LocalizationManager.ApplyLocalizationSettingsToCurrentThread();

                            try
                            {
                                // An InvalidOperationException is swallowed and leaves _Settings
                                // as it was. If that leaves it null, CommitTransaction throws
                                // SettingsError.
                                _Settings = autodetectSupplier.Interface.AutodetectIMAP(login, _EmailAddress, passwd, eventAsPartezan);
                            }
                            catch (InvalidOperationException)
                            {
                                // There is nothing to do here.
                            }
                            catch (Exception ex)
                            {
                                // Other failures are stored so they can be rethrown on the calling
                                // thread after the wait.
                                _AutodetectException = ex;
                            }
                            finally
                            {
                                // Set on every exit from the worker, so the polling loop always
                                // ends once AutodetectIMAP returns or throws.
                                _SettingsLoadCompleted = true;
                            }
                        }
                    ));
                    threadLoadAccountSettings.Start();
                    // wait for loading or user request for cancel
                    while (!_SettingsLoadCompleted)
                    {
                        if (_Skip)
                        {
                            // Stops further grid updates from late callbacks before the worker is
                            // aborted. Perform then returns normally, so CommitTransaction takes
                            // the skip path.
                            eventAsPartezan.IgnoreIncomingData = true;
                            threadLoadAccountSettings.Abort();
                            return;
                        }
                        // wait for 100 mSec and check again
                        Thread.Sleep(100);
                    }
                    if (!_Skip)
                    {
                        // if load completed check for error
                        if (_AutodetectException != null)
                        {
                            // Rethrown on the action thread so the ActionsPage machinery reaches
                            // CreateErrorPage with this exception.
                            throw _AutodetectException;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// On CreateErrorPage.
        /// </summary>
        /// <param name="state">State.</param>
        /// <param name="exception">InvalidCredentialException.</param>
        protected override Page CreateErrorPage(State state, Exception exception)
        {
            // Only an InvalidCredentialException wrapped as the InnerException triggers credential
            // handling. A direct one goes to the base error page unchanged.
            if (exception != null && exception.InnerException != null && exception.InnerException is InvalidCredentialException)
            {
                if (!Wizard.AccountPropertiesPage.AskedForAdditionalLoginOrPassword)
                {
                    // On the first failure, the new retry page is both stored for Perform and
                    // returned as the error page.
                    return _AdditionalLoginPassword = new AdditionalLoginPassword();
                }
                else
                {
                    // On a repeat failure, the credential error is replaced by a generic settings
                    // error message.
                    exception = new Exception(Dravodor.JalmeZo.InternetMail.Plugin.Resource.SettingsError);
                }
            }
            Page page = base.CreateErrorPage(state, exception);
            ActionsErrorPage errorPage = page as ActionsErrorPage;
            if (errorPage != null)
            {
                // Restarting from the error page is disabled.
                errorPage.RestartAllowed = false;
            }
            return page;
        }

        /// <summary>
        /// On IAction.CommitTransaction.
        /// </summary>
        void IAction.CommitTransaction()
        {
            if (_Skip)
            {
                // When skipped, the account page fills the object from its own fields, and no
                // detected settings are used.
                Wizard.AccountPropertiesPage.FillObjectHolder();
                if (Wizard.InvokeRequired)
                {
                    // Runs on the wizard's thread without waiting, so the check box and Finished
                    // may change after CommitTransaction has returned.
                    Dravodor.TemplateLibrary.SynchronizeInvoker.InvokeAsync(Wizard, delegate()
                    {
                        Wizard.AccountPropertiesPage.CheckBoxSkipSettings.Checked = true;
                        Finished = true;
                    });
                }
                else
                {
                    Wizard.AccountPropertiesPage.CheckBoxSkipSettings.Checked = true;
                    Finished = true;
                }
                return;
            }
            if (_Settings == null)
            {
                // Reached when detection completed without settings, for example after a swallowed
                // InvalidOperationException.
                throw new InvalidOperationException(Dravodor.JalmeZo.InternetMail.Plugin.Resource.SettingsError);
            }
            // The created account id is stored on the wizard, built from the detected settings and
            // the credentials captured in Perform.
            Wizard.CreatedAccountOID = SettingsToObjectConverter.FillObjectHolder(Wizard.SettingsObject, _Settings, _UserName, _EmailAddress, _PwdText, true);
        }

        /// <summary>
        /// On IAction.RollbackTransaction.
        /// </summary>
        void IAction.RollbackTransaction()
        {
            // Nothing to do here
        }

        /// <summary>
        /// On Skip
        /// </summary>
        private void _SkipButton_Click(object sender, System.EventArgs e)
        {
            // Only sets the flag. The polling loop in Perform notices it within about 100 ms and
            // aborts the worker.
            _Skip = true;
        }
        #endregion
    }
}
