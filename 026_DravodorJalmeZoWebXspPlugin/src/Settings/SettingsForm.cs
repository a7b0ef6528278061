/*
 * Presents a settings page for a web site hosted in IIS and managed through a remote
 * IWebSiteManagement interface: port, bound IP address, HTTPS with a server certificate,
 * start/stop/restart, and two CA file paths stored as object properties. ActivateRoutine validates
 * the module, obtains the interface, checks that IIS and the .NET Framework are present, then
 * loads the server state, the current binding, the network interfaces and the certificates before
 * it wires the event handlers. Each edit compares the live control values with the cached
 * _IISConfiguration to decide whether Apply is enabled. _ApplySettings runs stop, rebind and start
 * behind a progress form and reloads the configuration on the UI thread. Server state flows
 * through the IISServerState property, whose setter redraws the management buttons. Shutdown
 * unhooks the handlers and disposes the interface holder.
 */
namespace Dravodor.JalmeZo.WebXsp.Plugin.Settings
{
    using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
    using Dravodor.JalmeZo.ExternalModules.WebXsp.IIS;
    using static Dravodor.JalmeZo.ExternalModules.WebXsp.Schema.Settings;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
    using Dravodor.FUIS.Controls.AdditionalInformation;
    using Dravodor.FUIS.ErrorUI;
    using Dravodor.TemplateLibrary;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Hidden from the designer's property grid and toolbox. The base class drives it through
    /// Activate, ActivateRoutine, SaveCompleted and Shutdown.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public class SettingsForm : BasePropertiesControl
    {
        /// <summary>
        /// Holds the form's full type name, computed once when the type is initialized.
        /// </summary>
        public static string UniqueName = typeof(SettingsForm).FullName;

        /// <summary>
        /// Интерфейс управления конфигурацией IIS
        /// </summary>
        private InterfaceHolder<IWebSiteManagement> _WebSiteManagement;

        /// <summary>
        /// Конфигурация IIS
        /// </summary>
        private IISConfiguration _IISConfiguration;

        /// <summary>
        /// Путь к файлу с сертификатами УЦ
        /// </summary>
        private string _URLCACertificates_p7bInitialValue;

        /// <summary>
        /// Путь к файлу с соответствиями УЦ
        /// </summary>
        private string _URLCAs_jsonInitialValue;

        /// <summary>
        /// Maps a certificate hash to the entry shown in the certificate combo box, so the
        /// selection can be restored from the hash in _IISConfiguration. _ReloadCertificates
        /// rebuilds it. Entries without a hash are listed but not indexed, and a later duplicate
        /// hash overwrites the earlier entry.
        /// </summary>
        private readonly Dictionary<string, SSLCertificateInfo> _CertificatesByHash = new Dictionary<string, SSLCertificateInfo>();

        /// <summary>
        /// Хелпер для работы с сообщением о состоянии IIS
        /// </summary>
        private AdditionalInformationControlHelper _AdditionalInformationHelper;

        /// <summary>
        /// true - если добавление внешнего модуля на усмотрение JalmeZo
        /// </summary>
        private bool _ExtendIISConfiguration;
        /// <summary>
        /// Backing field for IISServerState; write through the property so the management buttons
        /// and status picture are redrawn.
        /// </summary>
        private IISServerState _IISServerState;

        /// <summary>
        /// Puts the "not selected" placeholder at index 0 of the certificate list, which
        /// _UpdateButtonCertificateInfo and _CertificateHash rely on. It then disables management
        /// and hides the settings until ActivateRoutine confirms that IIS can be used.
        /// </summary>
        public SettingsForm()
        {
            this.InitializeComponent();
            this._ComboBoxCertificates.Items.Add(Resources.NotSelected);
            this._ReloadFormState(false, false);
            // Sets the upper bound to 65535, the largest TCP port number; the designer also sets a
            // minimum of 1.
            this._PortNumericUpDown.Maximum = new decimal(0xFFFF);
        }

        /// <summary>
        /// Хелпер для показа сообщений
        /// </summary>
        private AdditionalInformationControlHelper AdditionalInformationHelper
        {
            get
            {
                // Created on first use and bound to the Parent the form has at that moment. The
                // same instance is reused afterwards.
                if (_AdditionalInformationHelper == null)
                {
                    _AdditionalInformationHelper = new AdditionalInformationControlHelper(this.Parent);

                    FontApplier.ApplyFont(_AdditionalInformationHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Warning));
                    FontApplier.ApplyFont(_AdditionalInformationHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Warning));
                }

                return _AdditionalInformationHelper;
            }
        }

        protected override void ActivateRoutine()
        {
            // When validation fails, the page stays disabled with its settings hidden, no
            // interface holder is created and base.ActivateRoutine is not called.
            if (!ExternalModuleWebXspFormValidator.Validate(this, ObjectHolder.Session))
            {
                _ReloadFormState(false, false);
                return;
            }

            base.ActivateRoutine();

            // Each call creates a new holder; Shutdown disposes it.
            this._WebSiteManagement = new InterfaceHolder<IWebSiteManagement>("WebXsp", typeof(IWebSiteManagement).FullName);

            this._WebSiteManagement.Session = this.ObjectHolder.Session;


            //проверка IIS (если не установлен, то return)
            if (!this._ReloadIISConfiguration())
            {
                // Returning here leaves the button and text-box handlers unsubscribed, so the page
                // only shows the message set by _ReloadIISConfiguration.
                return;
            }

            try
            {
                // Server state is read before the configuration, so the buttons reflect it even
                // when custom bindings hide the settings groups.
                this._ReloadIISServerState();

                // Network interfaces and certificates are loaded only when the binding can be
                // edited here. With custom bindings, _ReloadConfiguration has already hidden the
                // settings and shown its message.
                if (_ReloadConfiguration())
                {
                    this._ReloadNetworkInterfaces();
                    this._ReloadCertificates();
                }

                // The CA file path group is shown only when an external module named "Digital
                // signature" exists and reports Started. A NotFound from the lookup is treated the
                // same as the module being absent.
                this._IITSettingsGroupBox.Visible = false;
                ExternalModuleInformation certificateEnginePluginInformation = null;
                try
                {
                    certificateEnginePluginInformation = this.ObjectHolder.Session.ExternalModuleManager.GetExternalModuleByName("Digital signature");
                }
                catch (NotFound)
                {
                }
                if (certificateEnginePluginInformation != null)
                {
                    if (certificateEnginePluginInformation.Status == ExternalModuleInformation.StatusEnum.Started)
                    {
                        this._IITSettingsGroupBox.Visible = true;
                        IObjectPropertyHolder opvUrlCAsJson = this.ObjectHolder[Attributes.URLCACertificates_p7b.Tag];
                        if (opvUrlCAsJson.Exists)
                        {
                            // The text box and the remembered initial value are set together, so
                            // later TextChanged events report the old and new value to the base
                            // class.
                            this._CACertFilePathTextBox.Text = this._URLCACertificates_p7bInitialValue = opvUrlCAsJson.StringValue;
                        }

                        IObjectPropertyHolder opvURIDnCAsJson = this.ObjectHolder[Attributes.URLCAs_json.Tag];
                        if (opvURIDnCAsJson.Exists)
                        {
                            this._CAsJSONFilePathTextBox.Text = this._URLCAs_jsonInitialValue = opvURIDnCAsJson.StringValue;
                        }
                    }
                }

                // Handlers are attached last so the text assignments above do not raise change
                // notifications to the base class.
                this._AdviceEvents();
            }
            catch (UnauthorizedAccessException)
            {
                this._ReloadFormState(Resources.NotEnoughAccessRightsIIS, false, false);
            }
        }

        /// <summary>
        /// Hides the personal design mode action after base activation, each time the form is
        /// activated.
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            this._HideButton();
        }


        /// <summary>
        /// Скрывает кнопку вкл./откл. режим разработчика
        /// </summary>
        private void _HideButton()
        {
            // A null container control is skipped, but a control of another type makes the cast
            // throw.
            InplaceFormCollectionContainerControl inplaceFormCollectionContainerControl = (InplaceFormCollectionContainerControl)this.InplaceFormCollectionContainer.Control;
            if (inplaceFormCollectionContainerControl != null)
            {
                IAction action = inplaceFormCollectionContainerControl.ActionManager.FindAction(StandardActionNames.ActionPersonalDesignMode);

                if (action != null)
                {
                    action.Visible = false;
                }
            }
        }

        /// <summary>
        /// Завливает список всех сетевых интерфесов
        /// </summary>
        private void _ReloadNetworkInterfaces()
        {
            // Index 0 always holds the "all unassigned" entry, which _IPAddress maps back to an
            // empty address.
            this._NetworkInterfaceComboBox.Items.Clear();
            this._NetworkInterfaceComboBox.Items.Add(Resources.AllUnassigned);

            foreach (string networkInterface in this.ObjectHolder.Session.Session.RemotingManager.NetworkInterfaces)
            {
                this._NetworkInterfaceComboBox.Items.Add(networkInterface);
            }
        }

        /// <summary>
        /// Перезагрузить состявние сервера 
        /// </summary>
        private void _ReloadIISServerState()
        {
            // Assigning through the property redraws the start, stop and restart buttons together
            // with the status picture and label.
            this.IISServerState = this._WebSiteManagement.Interface.ServerState;
        }

        /// <summary>
        /// Returns true only when both the IIS check and the .NET Framework check pass; then the
        /// message area is hidden and the settings are shown. Otherwise management is disabled, the
        /// settings are hidden and the matching message is shown. IIS is tested first, so a machine
        /// lacking both shows only the IIS message.
        /// </summary>
        private bool _ReloadIISConfiguration()
        {
            string errorMessage = string.Empty;
            bool enableManaement = true;
            if (!this._WebSiteManagement.Interface.IsIisInstalled)
            {
                errorMessage = Resources.IISNotExist;
                enableManaement = false;
            }
            else if (!this._WebSiteManagement.Interface.IsDotnetFrameworkInstalled)
            {
                errorMessage = Resources.DotNet462NotExit;
                enableManaement = false;
            }

            this._ReloadFormState(errorMessage, enableManaement, enableManaement);
            return enableManaement;
        }

        /// <summary>
        /// An empty or whitespace message hides the information area instead of showing it.
        /// </summary>
        private void _ReloadFormState(string errorMessage, bool enableManaement, bool showSettings)
        {
            this._ReloadFormState(enableManaement, showSettings);

            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                this.AdditionalInformationHelper.Show(errorMessage, enableManaement ? AdditionalInformationImageType.Warning : AdditionalInformationImageType.Warning);
            }
            else
            {
                this.AdditionalInformationHelper.Hide();
            }
        }

        /// <summary>
        /// Enables the start/stop group and shows or hides the port, HTTPS and URL groups. It
        /// leaves the CA file path group as it is.
        /// </summary>
        private void _ReloadFormState(bool enableManaement, bool showSettings)
        {
            _ManagementGroupBox.Enabled = enableManaement;
            _WebServerSettingsGroupBox.Visible = showSettings;
            _HTTPSSettingsGroupBox.Visible = showSettings;
            _UseHTTPSCheckBox.Visible = showSettings;
            _InformationGroupBox.Visible = showSettings;
        }

        /// <summary>
        /// Rebuilds the list from the server: the placeholder first, then each certificate. If
        /// enumeration fails, an error is shown, the entries added before the failure remain and
        /// the selection is still refreshed.
        /// </summary>
        private void _ReloadCertificates()
        {
            this._CertificatesByHash.Clear();
            this._ComboBoxCertificates.Items.Clear();
            this._ComboBoxCertificates.Items.Add(Resources.NotSelected);
            try
            {
                foreach (SSLCertificateInfo sslCertificateInfo in this._WebSiteManagement.Interface.SSlCertificates)
                {
                    this._ComboBoxCertificates.Items.Add(sslCertificateInfo);
                    if (sslCertificateInfo.CertificateHash != null)
                    {
                        this._CertificatesByHash[sslCertificateInfo.CertificateHash] = sslCertificateInfo;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, this.Text);
            }

            this._RefreshSelecetdSSLCertificate();

        }

        /// <summary>
        /// Selects the certificate whose hash matches the server configuration. It falls back to
        /// the placeholder at index 0 when there is no configuration, no hash or no matching entry.
        /// </summary>
        private void _RefreshSelecetdSSLCertificate()
        {
            SSLCertificateInfo сurrentSert;

            if (_IISConfiguration != null && _IISConfiguration.CertificateHash != null
                && this._CertificatesByHash.TryGetValue(_IISConfiguration.CertificateHash, out сurrentSert))
            {
                this._ComboBoxCertificates.SelectedItem = сurrentSert;
            }
            else
                this._ComboBoxCertificates.SelectedIndex = 0;
        }

        /// <summary>
        /// Reading this property refreshes _IISConfiguration from the server, and
        /// _ReloadConfiguration relies on that to get the current binding. More than one binding
        /// counts as custom; zero or one binding can be edited here. Before activation it returns
        /// false and leaves _IISConfiguration untouched.
        /// </summary>
        private bool IsIISCustomSettings
        {
            get
            {
                if (this._WebSiteManagement == null)
                {
                    return false;
                }
                _IISConfiguration = this._WebSiteManagement.Interface.ServerConfiguration;
                return _IISConfiguration.Bindings != null && _IISConfiguration.Bindings.Length > 1;
            }
        }

        /// <summary>
        /// Returns true when the form may edit the binding. _ExtendIISConfiguration is set first
        /// because _WebSiteSettingsChanged reads it inside _UpdateApplyButton. With custom
        /// bindings, the message is shown, the settings groups are hidden, management stays enabled
        /// and editing is turned off.
        /// </summary>
        private bool _ReloadConfiguration()
        {
            this._ExtendIISConfiguration = true;

            if (this.IsIISCustomSettings)
            {
                this._ReloadFormState(Resources.IISCustomSettings, true, false);
                this._ExtendIISConfiguration = false;
                return _ExtendIISConfiguration;
            }

            this._UpdateConfigurationValues();
            this._UpdateApplyButton();

            return _ExtendIISConfiguration;
        }

        private void _UpdateConfigurationValues()
        {
            // Re-enters itself on the UI thread when it is called from another thread, because it
            // writes to controls.
            if (InvokeRequired)
            {
                SynchronizeInvoker.Invoke(this, () =>
                {
                    _UpdateConfigurationValues();
                });
                return;
            }


            // NumericUpDown throws when Value is set outside its 1..65535 range. Setting it also
            // raises ValueChanged, which re-evaluates the Apply button.
            this._PortNumericUpDown.Value = _IISConfiguration.Port;

            this._UseHTTPSCheckBox.Checked = _IISConfiguration.UseHTTPS;

            this._NetworkInterfaceComboBox.Text = string.IsNullOrWhiteSpace(_IISConfiguration.IPAddress) || _IISConfiguration.IPAddress == "0.0.0.0" ? Resources.AllUnassigned : _IISConfiguration.IPAddress;

            this._UpdateButtonCertificateInfo();

            this._RefreshSelecetdSSLCertificate();

            this._UpdateHTTPSSettingsGroupBoxState();

            // The URL is built from the server configuration, not from unsaved edits in the
            // controls.
            this._UpdateWebSiteUrl();
        }


        #region IIS
        /// <summary>
        /// Called only after a successful activation and undone by _UnadviceEvents in Shutdown. The
        /// handlers wired in InitializeComponent stay attached for the form's lifetime.
        /// </summary>
        private void _AdviceEvents()
        {
            this._StartButton.Click += _StartButton_Click;
            this._StopButton.Click += _StopButton_Click;
            this._ApplyButton.Click += _ApplayButton_Click;
            this._CopyUrlButton.Click += _CopyUrlButton_Click;
            this._CACertFilePathTextBox.TextChanged += _CACertFilePathTextBox_TextChanged;
            this._CAsJSONFilePathTextBox.TextChanged += _CAsJSONFilePathTextBox_TextChanged;
        }

        /// <summary>
        /// An empty or whitespace path deletes the stored property instead of saving an empty
        /// value. Otherwise the change is reported against the value loaded at activation or at the
        /// last save.
        /// </summary>
        private void _CAsJSONFilePathTextBox_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this._CAsJSONFilePathTextBox.Text))
            {
                base.ProcessValueDeleted(Attributes.URLCAs_json.Tag);
            }
            else
            {
                base.ProcessValueChanged(Attributes.URLCAs_json.Tag, this._URLCAs_jsonInitialValue, this._CAsJSONFilePathTextBox.Text);
            }
        }

        private void _CACertFilePathTextBox_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(this._CACertFilePathTextBox.Text))
            {
                base.ProcessValueDeleted(Attributes.URLCACertificates_p7b.Tag);
            }
            else
            {
                base.ProcessValueChanged(Attributes.URLCACertificates_p7b.Tag, this._URLCACertificates_p7bInitialValue, this._CACertFilePathTextBox.Text);
            }
        }

        /// <summary>
        /// After a save, the current texts become the baseline for later change reports from the
        /// two path boxes.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            this._URLCAs_jsonInitialValue = this._CAsJSONFilePathTextBox.Text;
            this._URLCACertificates_p7bInitialValue = this._CACertFilePathTextBox.Text;
        }

        private void _UnadviceEvents()
        {
            this._StartButton.Click -= _StartButton_Click;
            this._StopButton.Click -= _StopButton_Click;
            this._ApplyButton.Click -= _ApplayButton_Click;
            this._CopyUrlButton.Click -= _CopyUrlButton_Click;
            this._CACertFilePathTextBox.TextChanged -= _CACertFilePathTextBox_TextChanged;
            this._CAsJSONFilePathTextBox.TextChanged -= _CAsJSONFilePathTextBox_TextChanged;
        }


        private void _CopyUrlButton_Click(object sender, EventArgs e)
        {
            this._CopyUrlToClipboard();
        }

        /// <summary>
        /// An empty URL leaves the clipboard untouched, and any clipboard exception is ignored.
        /// </summary>
        private void _CopyUrlToClipboard()
        {
            try
            {
                string url = this._WebSiteUrlTextBox.Text;
                if (string.IsNullOrWhiteSpace(url))
                {
                    return;
                }

                Clipboard.Clear();
                Clipboard.SetText(url);
            }
            catch
            {
            }

        }

        private void _ApplayButton_Click(object sender, EventArgs e)
        {
            // When the server is running, Apply stops and restarts it around the binding change.
            // Otherwise default(ServerOperation) carries no flags, so only the binding is changed.
            this._ApplySettings(IISServerState == IISServerState.Started ? ServerOperation.Stop | ServerOperation.Start : default(ServerOperation));
        }

        protected override string DisplayName
        {
            get
            {
                // Uses the edited object's display name when an object is attached; otherwise it
                // uses the base name.
                if (this.ObjectHolder != null)
                {
                    return this.ObjectHolder.DisplayName;
                }
                return base.DisplayName;
            }
        }

        /// <summary>
        /// The checks run in order, and the first failure returns false: blank port text, then a
        /// port already in use (checked only when the port differs from the server's), then HTTPS
        /// without a certificate. Blank text is refilled with the current Value so the box is not
        /// left empty. Reading this property can show message boxes.
        /// </summary>
        public bool ValidateInput
        {
            get
            {
                bool exists = false;

                if (string.IsNullOrEmpty(this._PortNumericUpDown.Text))
                {
                    this._PortNumericUpDown.Text = this._PortNumericUpDown.Value.ToString();
                    return false;
                }

                if (this._PortIsChanged)
                {

                    // Value stays within 1..65535, so the conversion cannot overflow.
                    Int32 port = Convert.ToInt32(this._PortNumericUpDown.Value);

                    try
                    {
                        // The server decides whether the port is free. An exception is shown and
                        // treated as invalid input.
                        exists = !this._WebSiteManagement.Interface.CanUsePort(port);
                    }
                    catch (Exception ex)
                    {
                        ExceptionForm.ShowException(ex, this.Text);
                        return false;
                    }


                    if (exists)
                    {
                        MessageBox.Show(string.Format(Resources.PortAlreadyUse, port), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                // The placeholder entry is not an SSLCertificateInfo, so selecting it yields an
                // empty hash and fails this check.
                if (this._UseHTTPSCheckBox.Checked && (string.IsNullOrEmpty(this._CertificateHash)))
                {
                    MessageBox.Show(Resources.CertificateNotPresent, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Builds a new binding from the current control values each time it is read.
        /// </summary>
        private BindInfo CurrentBindInfo
        {
            get
            {
                return new BindInfo
                {
                    Port = Convert.ToInt32(this._PortNumericUpDown.Value),
                    UseHTTPS = this._UseHTTPSCheckBox.Checked,
                    IPAdress = this._IPAddress,
                    CertificateHash = this._CertificateHash
                };
            }
        }

        /// <summary>
        /// Maps the "all unassigned" entry to an empty string. Any other text, including an address
        /// typed by hand, is returned as typed.
        /// </summary>
        private string _IPAddress
        {
            get
            {
                if (this._NetworkInterfaceComboBox.Text != Resources.AllUnassigned)
                {
                    return this._NetworkInterfaceComboBox.Text;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Empty when the placeholder is selected; null when the selected certificate carries no
        /// hash.
        /// </summary>
        private string _CertificateHash
        {
            get
            {
                SSLCertificateInfo sslCertificateInfo = this._ComboBoxCertificates.SelectedItem as SSLCertificateInfo;

                if (sslCertificateInfo != null)
                {
                    return sslCertificateInfo.CertificateHash;
                }


                return string.Empty;
            }
        }

        /// <summary>
        /// Validation and binding capture run on the UI thread before the progress form starts. The
        /// delegate then stops, rebinds and starts in that order. Example: the server is Started,
        /// the port is changed from 80 to 8080 and Apply is pressed, giving Stop, ChangeBinding
        /// with port 8080, a configuration reload, then Start.
        /// </summary>
        private void _ApplySettings(ServerOperation serverOperation)
        {
            // Does nothing before an activation has created the management interface.
            if (this._WebSiteManagement == null)
            {
                return;
            }

            BindInfo bind = null;

            // Start, Stop and Restart also push pending binding edits when there are any. With no
            // edits, bind stays null and only the server operation runs.
            if (this._ExtendIISConfiguration && this._WebSiteSettingsChanged)
            {
                if (!this.ValidateInput)
                {
                    return;
                }

                // Captured here on the UI thread, so the delegate below does not read controls.
                bind = CurrentBindInfo;
            }

            ProgressExecutor progressExecutor = new ProgressExecutor();
            progressExecutor.Text = this.Text;
            progressExecutor.ProgressString = string.Format(Resources.WebServerInformation, Resources.ApplySettings);
            FontApplier.ApplyFont(progressExecutor.ProgressForm.Form);
            progressExecutor.ExecuteWithProgressForm(
                this,
                delegate ()
                {
                    try
                    {
                        if (serverOperation.HasFlag(ServerOperation.Stop))
                        {
                            // Shows Stopping only if the form does not already consider the server
                            // stopped or stopping. Stop is called in either case.
                            if ((IISServerState == IISServerState.Stopped || IISServerState == IISServerState.Stopping) == false)
                            {
                                IISServerState = IISServerState.Stopping;
                            }

                            this._WebSiteManagement.Interface.Stop();
                            IISServerState = IISServerState.Stopped;
                        }

                        if (bind != null)
                        {
                            this._WebSiteManagement.Interface.ChangeBinding(new BindInfo[] { bind });
                            // The reload writes to controls, so it is marshalled to the UI thread.
                            // It also refreshes _IISConfiguration, the URL and the Apply button
                            // after the new binding.
                            SynchronizeInvoker.Invoke(this, () =>
                            {
                                this._ReloadConfiguration();
                            });
                        }

                        if (serverOperation.HasFlag(ServerOperation.Start))
                        {

                            IISServerState = IISServerState.Starting;
                            this._WebSiteManagement.Interface.Start();
                            // The final state is read back from the server instead of being
                            // assumed to be Started.
                            this._ReloadIISServerState();
                        }
                    }
                    catch (Exception ex)
                    {
                        // After any failure the error is shown and the displayed state is set to
                        // Stopped without querying the server.
                        ExceptionForm.ShowException(ex, this.Text);
                        IISServerState = IISServerState.Stopped;
                    }
                });
        }


        /// <summary>
        /// Завливает данные из файла
        /// </summary>
        /// <param name="filePath">полный путь к файлу</param>
        private byte[] _LoadCertificate(string filePath)
        {
            // Returns null for a null or empty path. Otherwise it reads the whole file, and any
            // I/O exception propagates to the caller.
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            return File.ReadAllBytes(filePath);
        }

        private void _StartButton_Click(object sender, EventArgs e)
        {
            this._ApplySettings(ServerOperation.Start);
        }


        /// <summary>
        /// Нажатие кнопки остановить веб сервер
        /// </summary>
        private void _StopButton_Click(object sender, EventArgs e)
        {
            this._ApplySettings(ServerOperation.Stop);
        }

        /// <summary>
        /// Нажатие кнопки перезагрузить веб сервер
        /// </summary>
        private void _RestartButton_Click(object sender, EventArgs e)
        {
            this._ApplySettings(ServerOperation.Restart);
        }

        /// <summary>
        /// Состояние сервера
        /// </summary>
        private IISServerState IISServerState
        {
            get { return this._IISServerState; }
            // Each assignment, including those from the progress delegate, redraws the management
            // controls. The updater marshals to the UI thread.
            set
            {
                this._IISServerState = value;
                this._UpdateSiteManagementState();
            }
        }

        /// <summary>
        /// Обновить кнопку "Информация о сертификаке.."
        /// </summary>
        private void _UpdateButtonCertificateInfo()
        {
            if (InvokeRequired)
            {
                SynchronizeInvoker.Invoke(this, () =>
                {
                    _UpdateButtonCertificateInfo();
                });
                return;
            }

            // Index 0 is the placeholder, so the info button is enabled for any real certificate.
            this._ButtonCertificateInfo.Enabled = this._ComboBoxCertificates.SelectedIndex != 0;
        }

        /// <summary>
        /// Обновить состояние сайта
        /// </summary>
        private void _UpdateSiteManagementState()
        {
            if (InvokeRequired)
            {
                SynchronizeInvoker.Invoke(this, () =>
                {
                    _UpdateSiteManagementState();
                });
                return;
            }

            // Starting and Stopping disable all three buttons so no second operation can start
            // until the state settles. A value not listed here leaves the controls unchanged.
            switch (this._IISServerState)
            {
                case IISServerState.Started:
                    this._StartButton.Enabled = false;
                    this._StopButton.Enabled = true;
                    this._RestartButton.Enabled = true;
                    this._ServerStatePictureBox.Image = Resources.WEbServiceStared;
                    this._ServerStateLabel.Text = Resources.Started;
                    break;
                case IISServerState.Stopped:
                    this._StartButton.Enabled = true;
                    this._StopButton.Enabled = false;
                    this._RestartButton.Enabled = false;
                    this._ServerStatePictureBox.Image = Resources.WEbServiceStoped;
                    this._ServerStateLabel.Text = Resources.Stopped;
                    break;
                case IISServerState.Starting:
                case IISServerState.Stopping:
                    this._StartButton.Enabled = false;
                    this._StopButton.Enabled = false;
                    this._RestartButton.Enabled = false;
                    this._ServerStatePictureBox.Image = Resources.WEbServiceRuning;
                    this._ServerStateLabel.Text = this._IISServerState == IISServerState.Starting ? Resources.Starting : Resources.Stopping;
                    break;
            }
        }


        /// <summary>
        /// Обновляет ссылку на сайт
        /// </summary>
        private void _UpdateWebSiteUrl()
        {
            if (InvokeRequired)
            {
                SynchronizeInvoker.Invoke(this, () =>
                {
                    _UpdateWebSiteUrl();
                });
                return;
            }

            this._WebSiteUrlTextBox.Text = _GetWebSiteUrl();
        }

        /// <summary>
        /// Возвращает ссылку на сайт
        /// </summary>
        private string _GetWebSiteUrl()
        {
            try
            {
                if (_IISConfiguration.UseHTTPS)
                {
                    if (_IISConfiguration.Port == 443)
                    {
                        return string.Format("https://{0}", _IISConfiguration.HostName);
                    }

                    return string.Format("https://{0}:{1}", _IISConfiguration.HostName, _IISConfiguration.Port);
                }


                if (_IISConfiguration.Port == 80)
                {
                    return string.Format("http://{0}", _IISConfiguration.HostName);
                }

                return string.Format("http://{0}:{1}", _IISConfiguration.HostName, _IISConfiguration.Port);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, this.Text);
            }

            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Unhooks the handlers, hides the message area and disposes the interface holder. Reading
        /// AdditionalInformationHelper here creates the helper if it was never used.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();

            this._UnadviceEvents();

            this.AdditionalInformationHelper.Hide();

            Disposable.TryDisposeAndClear(ref this._WebSiteManagement);
        }

        public bool _WebSiteSettingsChanged
        {
            get
            {
                // Short-circuits on _ExtendIISConfiguration, so before a configuration is loaded,
                // or with custom bindings, the comparisons that read _IISConfiguration are not
                // evaluated and nothing counts as changed.
                return _ExtendIISConfiguration && (_PortIsChanged || _IsSSLSettingsChanged || _IsIpAddressChanged);
            }
        }

        private void _PortNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            this._UpdateApplyButton();
        }

        private void _UseHTTPSCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this._UpdateHTTPSSettingsGroupBoxState();
            this._UpdateApplyButton();
        }

        /// <summary>
        /// Обновляет состояние группбокса "HTTPS Сертификат"
        /// </summary>
        private void _UpdateHTTPSSettingsGroupBoxState()
        {
            // When HTTPS is off, the certificate group is disabled rather than hidden, so the
            // chosen certificate stays selected.
            this._HTTPSSettingsGroupBox.Enabled = this._UseHTTPSCheckBox.Checked;
            this._HTTPSSettingsPictureBox.Image = this._UseHTTPSCheckBox.Checked ? Resources.WebSiteHttps : Resources.WebSiteHttpsOff;
        }

        /// <summary>
        /// Обновить состояние кнопки "Применить"
        /// </summary>
        private void _UpdateApplyButton()
        {
            if (InvokeRequired)
            {
                SynchronizeInvoker.Invoke(this, () =>
                {
                    _UpdateApplyButton();
                });
                return;
            }

            // Apply is enabled only while some setting differs from the loaded configuration.
            this._ApplyButton.Enabled = this._WebSiteSettingsChanged;
            this._UpdateButtonCertificateInfo();
        }

        /// <summary>
        /// Изменены ли настройки SSL
        /// </summary>
        private bool _IsSSLSettingsChanged
        {
            get
            {
                // Counts as changed if HTTPS was toggled, or if HTTPS stays on and the selected
                // hash differs. Switching certificates while HTTPS is off does not count.
                return _IISConfiguration.UseHTTPS != this._UseHTTPSCheckBox.Checked
                    || (this._UseHTTPSCheckBox.Checked && _IISConfiguration.CertificateHash != this._CertificateHash);
            }
        }

        /// <summary>
        /// Изменен ли IP адрес
        /// </summary>
        private bool _IsIpAddressChanged
        {
            get
            {
                return ((_IISConfiguration.IPAddress != _IPAddress)) && (_IISConfiguration.IPAddress != "0.0.0.0" || !string.IsNullOrWhiteSpace(_IPAddress));
            }
        }

        /// <summary>
        /// Изменен ли порт
        /// </summary>
        private bool _PortIsChanged
        {
            get
            {
                // Compares with the spinner's committed Value, not its text, so digits still being
                // typed are not seen until the control commits them.
                return _IISConfiguration.Port != Convert.ToInt32(this._PortNumericUpDown.Value);
            }
        }


        private void _UploadCetificateButton_Click(object sender, EventArgs e)
        {
            this._UploadCertificateDialog();
        }

        /// <summary>
        /// Отображает диалог добавления/изменения сертификата
        /// </summary>
        private bool _UploadCertificateDialog()
        {
            using (UpdateCertificateForm updateCertificateForm = new UpdateCertificateForm())
            {
                if (updateCertificateForm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                this._UploadCertificate(updateCertificateForm.FilePath, updateCertificateForm.Password);

                return true;
            }
        }


        /// <summary>
        /// Загружает сертификат на сервер
        /// </summary>
        private void _UploadCertificate(string filePath, string password)
        {

            // A missing or empty path is rejected before anything is read.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                MessageBox.Show(Resources.CertificateNotFound, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The file is parsed locally with the password first, so a bad file or wrong password
            // is rejected before the server is contacted.
            if (_GetCertificate(_LoadCertificate(filePath), password) == null)
            {
                MessageBox.Show(Resources.CertificateLoadError, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // The password is encrypted with the RSA key the uploader supplies as XML, using
                // PKCS#1 v1.5 padding because fOAEP is false. It is sent together with the raw
                // file bytes, and an empty password is sent as null. The file is read again here,
                // so the bytes sent are those on disk at upload time.
                using (RSACryptoServiceProvider rsa = (RSACryptoServiceProvider)RSACryptoServiceProvider.Create(this._WebSiteManagement.Interface.CertificateUploader.ScramblingAlgorithmName))
                {
                    rsa.FromXmlString(this._WebSiteManagement.Interface.CertificateUploader.ScramblingKeyXmlString);
                    var cert = _LoadCertificate(filePath);
                    var pass = string.IsNullOrEmpty(password) ? null : rsa.Encrypt(Encoding.UTF8.GetBytes(password), false);

                    this._WebSiteManagement.Interface.CertificateUploader.UploadCertificate(cert, pass);
                }

                // On success the list is rebuilt so the new certificate appears. The selection
                // returns to the one in the server configuration.
                this._ReloadCertificates();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, this.Text);
            }
        }

        private X509Certificate2 _GetCertificate(byte[] rawcert, string password)
        {
            X509Certificate2Collection storecer = new X509Certificate2Collection();

            try
            {
                // Any import failure, including a null byte array or a wrong password, is
                // swallowed and reported as a null result. For a file holding several
                // certificates, the first entry in the collection is returned.
                storecer.Import(rawcert, password, X509KeyStorageFlags.DefaultKeySet);
            }
            catch { }

            if (storecer.Count > 0)
            {
                return storecer[0];
            }
            return null;
        }

        private void _ShowCertificateInfo()
        {
            // Does nothing when the placeholder is selected or no X509Certificate2 is attached.
            // Otherwise the dialog is shown with this control's window handle as its owner.
            SSLCertificateInfo sslCertificateInfo = this._ComboBoxCertificates.SelectedItem as SSLCertificateInfo;
            if (sslCertificateInfo == null)
            {
                return;
            }
            X509Certificate2 pubkey = sslCertificateInfo.X509Certificate2;

            if (pubkey == null)
            {
                return;
            }
            X509Certificate2UI.DisplayCertificate(pubkey, this.Handle);
        }

        private void _ComboBoxCertificates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both calls update the info button. _UpdateApplyButton then re-evaluates whether the
            // certificate choice counts as an edit.
            this._UpdateButtonCertificateInfo();
            this._UpdateApplyButton();
        }

        /// <summary>
        /// Информация о сертификате
        /// </summary>
        private void _ButtonCertificateInfo_Click(object sender, EventArgs e)
        {
            this._ShowCertificateInfo();
        }

        /// <summary>
        /// Изменился комбобокс "Сетевой интерфейс"
        /// </summary>
        private void _NetworkInterfaceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this._UpdateApplyButton();
        }

        private void _NetworkInterfaceComboBox_TextUpdate(object sender, EventArgs e)
        {
            // TextUpdate covers an address typed by hand, which raises no SelectedIndexChanged.
            this._UpdateApplyButton();
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

        }

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, before the base control is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: builds the management, web server, HTTPS, information and CA path
        /// groups, loads texts and positions from the form's resources, and wires the restart,
        /// port, HTTPS, network interface and certificate handlers, which stay attached for the
        /// form's lifetime.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this._ManagementGroupBox = new GroupBox();
            this._RestartButton = new Button();
            this._StopButton = new Button();
            this._StartButton = new Button();
            this._ServerStateLabel = new Label();
            this._ServerStatePictureBox = new PictureBox();
            this._WebSiteUrlTextBox = new TextBox();
            this._WebSiteUrlLabel = new Label();
            this._ApplyButton = new Button();
            this._PortNumericUpDown = new NumericUpDown();
            this._PortLabel = new Label();
            this._WebServerSettingsGroupBox = new GroupBox();
            this._NetworkInterfaceComboBox = new ComboBox();
            this._IPAddressLabel = new Label();
            this._ServerSettingsPictureBox = new PictureBox();
            this._UseHTTPSCheckBox = new CheckBox();
            this._HTTPSSettingsGroupBox = new GroupBox();
            this._ButtonCertificateInfo = new Button();
            this._LabelCetificate = new Label();
            this._ComboBoxCertificates = new ComboBox();
            this._HTTPSSettingsPictureBox = new PictureBox();
            this._UploadCetificateButton = new Button();
            this._InformationGroupBox = new GroupBox();
            this._InformationPictureBox = new PictureBox();
            this._CopyUrlButton = new Button();
            this._ToolTip = new ToolTip(this.components);
            this._IITSettingsGroupBox = new GroupBox();
            this._CAsJSONFilePathTextBox = new TextBox();
            this._CAsJSONFilePathLabel = new Label();
            this._CACertFilePathTextBox = new TextBox();
            this._CACertFilePathLabel = new Label();
            this._LinksFilesLabel = new Label();
            this.pictureBox1 = new PictureBox();
            this._ManagementGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ServerStatePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._PortNumericUpDown)).BeginInit();
            this._WebServerSettingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ServerSettingsPictureBox)).BeginInit();
            this._HTTPSSettingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._HTTPSSettingsPictureBox)).BeginInit();
            this._InformationGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._InformationPictureBox)).BeginInit();
            this._IITSettingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _ManagementGroupBox
            // 
            resources.ApplyResources(this._ManagementGroupBox, "_ManagementGroupBox");
            this._ManagementGroupBox.Controls.Add(this._RestartButton);
            this._ManagementGroupBox.Controls.Add(this._StopButton);
            this._ManagementGroupBox.Controls.Add(this._StartButton);
            this._ManagementGroupBox.Controls.Add(this._ServerStateLabel);
            this._ManagementGroupBox.Controls.Add(this._ServerStatePictureBox);
            this._ManagementGroupBox.Name = "_ManagementGroupBox";
            this._ManagementGroupBox.TabStop = false;
            this._ToolTip.SetToolTip(this._ManagementGroupBox, resources.GetString("_ManagementGroupBox.ToolTip"));
            // 
            // _RestartButton
            // 
            resources.ApplyResources(this._RestartButton, "_RestartButton");
            this._RestartButton.Name = "_RestartButton";
            this._ToolTip.SetToolTip(this._RestartButton, resources.GetString("_RestartButton.ToolTip"));
            this._RestartButton.UseVisualStyleBackColor = true;
            this._RestartButton.Click += _RestartButton_Click;
            // 
            // _StopButton
            // 
            resources.ApplyResources(this._StopButton, "_StopButton");
            this._StopButton.Name = "_StopButton";
            this._ToolTip.SetToolTip(this._StopButton, resources.GetString("_StopButton.ToolTip"));
            this._StopButton.UseVisualStyleBackColor = true;
            // 
            // _StartButton
            // 
            resources.ApplyResources(this._StartButton, "_StartButton");
            this._StartButton.Name = "_StartButton";
            this._ToolTip.SetToolTip(this._StartButton, resources.GetString("_StartButton.ToolTip"));
            this._StartButton.UseVisualStyleBackColor = true;
            // 
            // _ServerStateLabel
            // 
            resources.ApplyResources(this._ServerStateLabel, "_ServerStateLabel");
            this._ServerStateLabel.Name = "_ServerStateLabel";
            this._ToolTip.SetToolTip(this._ServerStateLabel, resources.GetString("_ServerStateLabel.ToolTip"));
            // 
            // _ServerStatePictureBox
            // 
            resources.ApplyResources(this._ServerStatePictureBox, "_ServerStatePictureBox");
            this._ServerStatePictureBox.Image = Properties.Resources.WEbServiceStoped;
            this._ServerStatePictureBox.Name = "_ServerStatePictureBox";
            this._ServerStatePictureBox.TabStop = false;
            this._ToolTip.SetToolTip(this._ServerStatePictureBox, resources.GetString("_ServerStatePictureBox.ToolTip"));
            // 
            // _WebSiteUrlTextBox
            // 
            resources.ApplyResources(this._WebSiteUrlTextBox, "_WebSiteUrlTextBox");
            this._WebSiteUrlTextBox.Name = "_WebSiteUrlTextBox";
            this._WebSiteUrlTextBox.ReadOnly = true;
            this._ToolTip.SetToolTip(this._WebSiteUrlTextBox, resources.GetString("_WebSiteUrlTextBox.ToolTip"));
            // 
            // _WebSiteUrlLabel
            // 
            resources.ApplyResources(this._WebSiteUrlLabel, "_WebSiteUrlLabel");
            this._WebSiteUrlLabel.Name = "_WebSiteUrlLabel";
            this._ToolTip.SetToolTip(this._WebSiteUrlLabel, resources.GetString("_WebSiteUrlLabel.ToolTip"));
            // 
            // _ApplyButton
            // 
            resources.ApplyResources(this._ApplyButton, "_ApplyButton");
            this._ApplyButton.Name = "_ApplyButton";
            this._ToolTip.SetToolTip(this._ApplyButton, resources.GetString("_ApplyButton.ToolTip"));
            this._ApplyButton.UseVisualStyleBackColor = true;
            // 
            // _PortNumericUpDown
            // 
            resources.ApplyResources(this._PortNumericUpDown, "_PortNumericUpDown");
            this._PortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this._PortNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._PortNumericUpDown.Name = "_PortNumericUpDown";
            this._ToolTip.SetToolTip(this._PortNumericUpDown, resources.GetString("_PortNumericUpDown.ToolTip"));
            this._PortNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._PortNumericUpDown.ValueChanged += _PortNumericUpDown_ValueChanged;
            // 
            // _PortLabel
            // 
            resources.ApplyResources(this._PortLabel, "_PortLabel");
            this._PortLabel.Name = "_PortLabel";
            this._ToolTip.SetToolTip(this._PortLabel, resources.GetString("_PortLabel.ToolTip"));
            // 
            // _WebServerSettingsGroupBox
            // 
            resources.ApplyResources(this._WebServerSettingsGroupBox, "_WebServerSettingsGroupBox");
            this._WebServerSettingsGroupBox.Controls.Add(this._NetworkInterfaceComboBox);
            this._WebServerSettingsGroupBox.Controls.Add(this._IPAddressLabel);
            this._WebServerSettingsGroupBox.Controls.Add(this._ServerSettingsPictureBox);
            this._WebServerSettingsGroupBox.Controls.Add(this._PortNumericUpDown);
            this._WebServerSettingsGroupBox.Controls.Add(this._PortLabel);
            this._WebServerSettingsGroupBox.Controls.Add(this._ApplyButton);
            this._WebServerSettingsGroupBox.Name = "_WebServerSettingsGroupBox";
            this._WebServerSettingsGroupBox.TabStop = false;
            this._ToolTip.SetToolTip(this._WebServerSettingsGroupBox, resources.GetString("_WebServerSettingsGroupBox.ToolTip"));
            // 
            // _NetworkInterfaceComboBox
            // 
            resources.ApplyResources(this._NetworkInterfaceComboBox, "_NetworkInterfaceComboBox");
            this._NetworkInterfaceComboBox.FormattingEnabled = true;
            this._NetworkInterfaceComboBox.Name = "_NetworkInterfaceComboBox";
            this._ToolTip.SetToolTip(this._NetworkInterfaceComboBox, resources.GetString("_NetworkInterfaceComboBox.ToolTip"));
            this._NetworkInterfaceComboBox.SelectedIndexChanged += _NetworkInterfaceComboBox_SelectedIndexChanged;
            this._NetworkInterfaceComboBox.TextUpdate += _NetworkInterfaceComboBox_TextUpdate;
            // 
            // _IPAddressLabel
            // 
            resources.ApplyResources(this._IPAddressLabel, "_IPAddressLabel");
            this._IPAddressLabel.Name = "_IPAddressLabel";
            this._ToolTip.SetToolTip(this._IPAddressLabel, resources.GetString("_IPAddressLabel.ToolTip"));
            // 
            // _ServerSettingsPictureBox
            // 
            resources.ApplyResources(this._ServerSettingsPictureBox, "_ServerSettingsPictureBox");
            this._ServerSettingsPictureBox.Image = Properties.Resources.earth_network;
            this._ServerSettingsPictureBox.Name = "_ServerSettingsPictureBox";
            this._ServerSettingsPictureBox.TabStop = false;
            this._ToolTip.SetToolTip(this._ServerSettingsPictureBox, resources.GetString("_ServerSettingsPictureBox.ToolTip"));
            // 
            // _UseHTTPSCheckBox
            // 
            resources.ApplyResources(this._UseHTTPSCheckBox, "_UseHTTPSCheckBox");
            this._UseHTTPSCheckBox.Name = "_UseHTTPSCheckBox";
            this._ToolTip.SetToolTip(this._UseHTTPSCheckBox, resources.GetString("_UseHTTPSCheckBox.ToolTip"));
            this._UseHTTPSCheckBox.UseVisualStyleBackColor = true;
            this._UseHTTPSCheckBox.CheckedChanged += _UseHTTPSCheckBox_CheckedChanged;
            // 
            // _HTTPSSettingsGroupBox
            // 
            resources.ApplyResources(this._HTTPSSettingsGroupBox, "_HTTPSSettingsGroupBox");
            this._HTTPSSettingsGroupBox.Controls.Add(this._ButtonCertificateInfo);
            this._HTTPSSettingsGroupBox.Controls.Add(this._LabelCetificate);
            this._HTTPSSettingsGroupBox.Controls.Add(this._ComboBoxCertificates);
            this._HTTPSSettingsGroupBox.Controls.Add(this._HTTPSSettingsPictureBox);
            this._HTTPSSettingsGroupBox.Controls.Add(this._UploadCetificateButton);
            this._HTTPSSettingsGroupBox.Name = "_HTTPSSettingsGroupBox";
            this._HTTPSSettingsGroupBox.TabStop = false;
            this._ToolTip.SetToolTip(this._HTTPSSettingsGroupBox, resources.GetString("_HTTPSSettingsGroupBox.ToolTip"));
            // 
            // _ButtonCertificateInfo
            // 
            resources.ApplyResources(this._ButtonCertificateInfo, "_ButtonCertificateInfo");
            this._ButtonCertificateInfo.Image = Properties.Resources.certificate2_16;
            this._ButtonCertificateInfo.Name = "_ButtonCertificateInfo";
            this._ToolTip.SetToolTip(this._ButtonCertificateInfo, resources.GetString("_ButtonCertificateInfo.ToolTip"));
            this._ButtonCertificateInfo.UseVisualStyleBackColor = true;
            this._ButtonCertificateInfo.Click += _ButtonCertificateInfo_Click;
            // 
            // _LabelCetificate
            // 
            resources.ApplyResources(this._LabelCetificate, "_LabelCetificate");
            this._LabelCetificate.Name = "_LabelCetificate";
            this._ToolTip.SetToolTip(this._LabelCetificate, resources.GetString("_LabelCetificate.ToolTip"));
            // 
            // _ComboBoxCertificates
            // 
            resources.ApplyResources(this._ComboBoxCertificates, "_ComboBoxCertificates");
            this._ComboBoxCertificates.DropDownStyle = ComboBoxStyle.DropDownList;
            this._ComboBoxCertificates.FormattingEnabled = true;
            this._ComboBoxCertificates.Name = "_ComboBoxCertificates";
            this._ToolTip.SetToolTip(this._ComboBoxCertificates, resources.GetString("_ComboBoxCertificates.ToolTip"));
            this._ComboBoxCertificates.SelectedIndexChanged += _ComboBoxCertificates_SelectedIndexChanged;
            // 
            // _HTTPSSettingsPictureBox
            // 
            resources.ApplyResources(this._HTTPSSettingsPictureBox, "_HTTPSSettingsPictureBox");
            this._HTTPSSettingsPictureBox.Name = "_HTTPSSettingsPictureBox";
            this._HTTPSSettingsPictureBox.TabStop = false;
            this._ToolTip.SetToolTip(this._HTTPSSettingsPictureBox, resources.GetString("_HTTPSSettingsPictureBox.ToolTip"));
            // 
            // _UploadCetificateButton
            // 
            resources.ApplyResources(this._UploadCetificateButton, "_UploadCetificateButton");
            this._UploadCetificateButton.Image = Properties.Resources.add_16;
            this._UploadCetificateButton.Name = "_UploadCetificateButton";
            this._ToolTip.SetToolTip(this._UploadCetificateButton, resources.GetString("_UploadCetificateButton.ToolTip"));
            this._UploadCetificateButton.UseVisualStyleBackColor = true;
            this._UploadCetificateButton.Click += _UploadCetificateButton_Click;
            // 
            // _InformationGroupBox
            // 
            resources.ApplyResources(this._InformationGroupBox, "_InformationGroupBox");
            this._InformationGroupBox.Controls.Add(this._InformationPictureBox);
            this._InformationGroupBox.Controls.Add(this._CopyUrlButton);
            this._InformationGroupBox.Controls.Add(this._WebSiteUrlTextBox);
            this._InformationGroupBox.Controls.Add(this._WebSiteUrlLabel);
            this._InformationGroupBox.Name = "_InformationGroupBox";
            this._InformationGroupBox.TabStop = false;
            this._ToolTip.SetToolTip(this._InformationGroupBox, resources.GetString("_InformationGroupBox.ToolTip"));
            // 
            // _InformationPictureBox
            // 
            resources.ApplyResources(this._InformationPictureBox, "_InformationPictureBox");
            this._InformationPictureBox.Image = Properties.Resources.about;
            this._InformationPictureBox.Name = "_InformationPictureBox";
            this._InformationPictureBox.TabStop = false;
            this._ToolTip.SetToolTip(this._InformationPictureBox, resources.GetString("_InformationPictureBox.ToolTip"));
            // 
            // _CopyUrlButton
            // 
            resources.ApplyResources(this._CopyUrlButton, "_CopyUrlButton");
            this._CopyUrlButton.Image = Properties.Resources.copy_16;
            this._CopyUrlButton.Name = "_CopyUrlButton";
            this._ToolTip.SetToolTip(this._CopyUrlButton, resources.GetString("_CopyUrlButton.ToolTip"));
            this._CopyUrlButton.UseVisualStyleBackColor = true;
            // 
            // _IITSettingsGroupBox
            // 
            resources.ApplyResources(this._IITSettingsGroupBox, "_IITSettingsGroupBox");
            this._IITSettingsGroupBox.Controls.Add(this._CAsJSONFilePathTextBox);
            this._IITSettingsGroupBox.Controls.Add(this._CAsJSONFilePathLabel);
            this._IITSettingsGroupBox.Controls.Add(this._CACertFilePathTextBox);
            this._IITSettingsGroupBox.Controls.Add(this._CACertFilePathLabel);
            this._IITSettingsGroupBox.Controls.Add(this._LinksFilesLabel);
            this._IITSettingsGroupBox.Controls.Add(this.pictureBox1);
            this._IITSettingsGroupBox.Name = "_IITSettingsGroupBox";
            this._IITSettingsGroupBox.TabStop = false;
            this._ToolTip.SetToolTip(this._IITSettingsGroupBox, resources.GetString("_IITSettingsGroupBox.ToolTip"));
            // 
            // _CAsJSONFilePathTextBox
            // 
            resources.ApplyResources(this._CAsJSONFilePathTextBox, "_CAsJSONFilePathTextBox");
            this._CAsJSONFilePathTextBox.Name = "_CAsJSONFilePathTextBox";
            this._ToolTip.SetToolTip(this._CAsJSONFilePathTextBox, resources.GetString("_CAsJSONFilePathTextBox.ToolTip"));
            // 
            // _CAsJSONFilePathLabel
            // 
            resources.ApplyResources(this._CAsJSONFilePathLabel, "_CAsJSONFilePathLabel");
            this._CAsJSONFilePathLabel.Name = "_CAsJSONFilePathLabel";
            this._ToolTip.SetToolTip(this._CAsJSONFilePathLabel, resources.GetString("_CAsJSONFilePathLabel.ToolTip"));
            // 
            // _CACertFilePathTextBox
            // 
            resources.ApplyResources(this._CACertFilePathTextBox, "_CACertFilePathTextBox");
            this._CACertFilePathTextBox.Name = "_CACertFilePathTextBox";
            this._ToolTip.SetToolTip(this._CACertFilePathTextBox, resources.GetString("_CACertFilePathTextBox.ToolTip"));
            // 
            // _CACertFilePathLabel
            // 
            resources.ApplyResources(this._CACertFilePathLabel, "_CACertFilePathLabel");
            this._CACertFilePathLabel.Name = "_CACertFilePathLabel";
            this._ToolTip.SetToolTip(this._CACertFilePathLabel, resources.GetString("_CACertFilePathLabel.ToolTip"));
            // 
            // _LinksFilesLabel
            // 
            resources.ApplyResources(this._LinksFilesLabel, "_LinksFilesLabel");
            this._LinksFilesLabel.Name = "_LinksFilesLabel";
            this._ToolTip.SetToolTip(this._LinksFilesLabel, resources.GetString("_LinksFilesLabel.ToolTip"));
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this._ToolTip.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            // 
            // SettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._IITSettingsGroupBox);
            this.Controls.Add(this._InformationGroupBox);
            this.Controls.Add(this._WebServerSettingsGroupBox);
            this.Controls.Add(this._ManagementGroupBox);
            this.Controls.Add(this._UseHTTPSCheckBox);
            this.Controls.Add(this._HTTPSSettingsGroupBox);
            this.Name = "SettingsForm";
            this._ToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this._ManagementGroupBox.ResumeLayout(false);
            this._ManagementGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ServerStatePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._PortNumericUpDown)).EndInit();
            this._WebServerSettingsGroupBox.ResumeLayout(false);
            this._WebServerSettingsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ServerSettingsPictureBox)).EndInit();
            this._HTTPSSettingsGroupBox.ResumeLayout(false);
            this._HTTPSSettingsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._HTTPSSettingsPictureBox)).EndInit();
            this._InformationGroupBox.ResumeLayout(false);
            this._InformationGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._InformationPictureBox)).EndInit();
            this._IITSettingsGroupBox.ResumeLayout(false);
            this._IITSettingsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Owns components such as the tooltip, so Dispose releases them.
        /// </summary>
        private IContainer components;
        private GroupBox _ManagementGroupBox;
        private Button _CopyUrlButton;
        private TextBox _WebSiteUrlTextBox;
        private Label _WebSiteUrlLabel;
        private Button _ApplyButton;
        private NumericUpDown _PortNumericUpDown;
        private Label _PortLabel;
        private Button _StopButton;
        private Button _StartButton;
        private Label _ServerStateLabel;
        private PictureBox _ServerStatePictureBox;
        private GroupBox _WebServerSettingsGroupBox;
        private PictureBox _ServerSettingsPictureBox;
        private GroupBox _InformationGroupBox;
        private PictureBox _InformationPictureBox;
        private Button _RestartButton;
        private ToolTip _ToolTip;
        private CheckBox _UseHTTPSCheckBox;
        private GroupBox _HTTPSSettingsGroupBox;
        private Button _UploadCetificateButton;
        private PictureBox _HTTPSSettingsPictureBox;
        /// <summary>
        /// Index 0 always holds the "not selected" placeholder string; the other items are
        /// SSLCertificateInfo entries.
        /// </summary>
        private ComboBox _ComboBoxCertificates;
        private Button _ButtonCertificateInfo;
        private Label _LabelCetificate;
        /// <summary>
        /// Editable combo box: index 0 is "all unassigned", the remaining items come from
        /// RemotingManager.NetworkInterfaces, and free text is allowed.
        /// </summary>
        private ComboBox _NetworkInterfaceComboBox;
        private Label _IPAddressLabel;
        /// <summary>
        /// Holds the two CA file path boxes; it is shown only while the "Digital signature" module
        /// is Started.
        /// </summary>
        private GroupBox _IITSettingsGroupBox;
        private TextBox _CAsJSONFilePathTextBox;
        private Label _CAsJSONFilePathLabel;
        private TextBox _CACertFilePathTextBox;
        private Label _CACertFilePathLabel;
        private Label _LinksFilesLabel;
        private PictureBox pictureBox1;
    }
}
