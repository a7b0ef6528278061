/*
 * A dialog for choosing between signing with one key, which the provider reads into the EUSignCP
 * engine, and signing with a list of signers. Each signer is a SignerInfo holding a user, a
 * private key file path and a password, stored in a grid row's Tag. The caller sets SignerInfos
 * and OverlaySigningWithMultipleKeys before showing the form. The Load handler builds rows and
 * selects the mode from them, and the getters later read the grid and radio button back. Add, Open
 * and Delete edit rows through ChooseUserAndPrivateKeyForm, a mode switch discards the engine's
 * key, and the settings link pushes changed store, TSP, OCSP and CMP parameters into the engine.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
    /// <summary>
    /// Holds both the key-selection logic and its layout; every control field below is created in
    /// InitializeComponent.
    /// </summary>
    public class NewConfigurationUIForm : Form
    {
        /// <summary>
        /// Used only to read a key into the engine from the single-key link while none is loaded.
        /// </summary>
        private Provider _Provider;
        private ISession _Session;
        /// <summary>
        /// Signers from the SignerInfos setter, read once by the Load handler; after that the grid
        /// rows hold the live list.
        /// </summary>
        private SignerInfo[] _SignerInfo;
        /// <summary>
        /// Requested mode from the OverlaySigningWithMultipleKeys setter, honoured in the Load
        /// handler only when there are signers to load.
        /// </summary>
        private bool _OverlaySigningWithMultipleKeys;
        /// <summary>
        /// Guards _SetControlsState while Load fills the grid, so checking the multiple-keys button
        /// there does not reset the key or recompute the controls.
        /// </summary>
        private bool _InitializeGrid;

        /// <summary>
        /// Designer container released by Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private RadioButton _OneKeyRadioButton;
        private LinkLabel _ProviderInitializationLinkLabel;
        private RadioButton _MultipleKeysRadioButton;
        /// <summary>
        /// Each row's Tag holds its SignerInfo, and the visible cells only mirror it.
        /// </summary>
        private DataGridView _KeysDataGridView;
        private Button _AddButton;
        private Button _DeleteButton;
        private Button _OKButton;
        private Button _CancelButton;
        private LinkLabel _EraseKeyLinkLabel;
        private DataGridViewTextBoxColumn UserColumn;
        private DataGridViewTextBoxColumn PrivateKeyPathColumn;
        /// <summary>
        /// Found by name when the password cell's text and colour are set, so its Name must stay
        /// PrivateKeyPasswordColumn.
        /// </summary>
        private DataGridViewTextBoxColumn PrivateKeyPasswordColumn;
        private Button _OpenButton;
        private LinkLabel _SettingsParametersLinkLabel;

        /// <summary>
        /// InitializeComponent runs first, so every control exists before the Load handler or
        /// either property's getter reads it.
        /// </summary>
        public NewConfigurationUIForm(Provider provider, ISession session)
            : base()
        {
            this.InitializeComponent();
            this._Provider = provider;
            this._Session = session;            
        }

        /// <summary>
        /// Starts with the list controls disabled and enables the grid and Add only for supplied
        /// signers in requested multiple-key mode; Delete and Open wait for a selection. Rows are
        /// added whenever signers exist, even in single-key mode, where the grid stays disabled.
        /// </summary>
        private void NewConfigurationUIForm_Load(object sender, EventArgs e)
        {
            this._AddButton.Enabled = false;
            this._DeleteButton.Enabled = false;
            this._OpenButton.Enabled = false;
            this._KeysDataGridView.Enabled = false;

            // With no signers, the requested multiple-key mode is ignored and the form stays in
            // the single-key mode set by the designer.
            if (this._SignerInfo != null && this._SignerInfo.Length > 0)
            {
                this._InitializeGrid = true;
                
                if (this._OverlaySigningWithMultipleKeys)
                {
                    this._ProviderInitializationLinkLabel.Enabled = false;

                    this._AddButton.Enabled = true;
                    this._MultipleKeysRadioButton.Checked = true;
                    this._KeysDataGridView.Enabled = true;

                    // Any key the engine holds is discarded when the form opens in multiple-key
                    // mode.
                    EUSignCP.IEUSignCP.ResetPrivateKey();
                }

                for (int i = 0; i < this._SignerInfo.Length; i++)
                {
                    List<object> items = new List<object>();

                    items.Add(this._Session.ObjectDataManager.GetObjectDisplayName(this._SignerInfo[i].UserOID));
                    items.Add(this._SignerInfo[i].PrivateKeyFilePath);

                    DataGridViewCellStyle style = null;

                    // The cell reports only the presence of a password: green entered text when it
                    // is non-empty, red not-entered text when it is null or empty.
                    if (!string.IsNullOrEmpty(this._SignerInfo[i].PrivateKeyPassword))
                    {
                        style = new DataGridViewCellStyle() { ForeColor = System.Drawing.Color.Green };

                        items.Add(Resources.EnteredPwdText);
                    }
                    else 
                    { 
                        style = new DataGridViewCellStyle() { ForeColor = System.Drawing.Color.Red };

                        items.Add(Resources.NotEnteredPwdText); 
                    }
                    
                    int index = this._KeysDataGridView.Rows.Add(items.ToArray());

                    // SignerInfos reads the list back from these Tags.
                    this._KeysDataGridView.Rows[index].Tag = this._SignerInfo[i];
                    this._KeysDataGridView.Rows[index].Cells["PrivateKeyPasswordColumn"].Style = style;
                }                
                
                // No row starts selected, so the SelectionChanged handler keeps Delete and Open
                // disabled.
                this._KeysDataGridView.ClearSelection();

                this._InitializeGrid = false;
            }

            this._SetTextAndStateLinkLabels();            
        }

        /// <summary>
        /// Resets both labels to the not-read state, then flips them only if the engine reports a
        /// key, so they match the engine after any reset.
        /// </summary>
        private void _SetTextAndStateLinkLabels()
        {            
            this._ProviderInitializationLinkLabel.Text = Resources.PrivateKeyNotReadText;
            this._EraseKeyLinkLabel.Enabled = false;

            if (EUSignCP.IEUSignCP.IsPrivateKeyReaded())
            {
                this._ProviderInitializationLinkLabel.Text = Resources.PrivateKeyHasReadText;
                this._EraseKeyLinkLabel.Enabled = true;
            }
        }

        /// <summary>
        /// Shows the certificate if a key is loaded, otherwise reads one. Any exception is shown
        /// to the user, and a failed read leaves the label unchanged.
        /// </summary>
        private void _ProviderInitializationLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (EUSignCP.IEUSignCP.IsPrivateKeyReaded())
                {
                    EUSignCP.IEUSignCP.ShowOwnCertificate();
                }
                else
                {
                    this._Provider.InitializeAndReadKey();
                    
                    if (EUSignCP.IEUSignCP.IsPrivateKeyReaded())
                    {
                        this._ProviderInitializationLinkLabel.Text = Resources.PrivateKeyHasReadText;
                        this._EraseKeyLinkLabel.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, this._ProviderInitializationLinkLabel.Text);
            }
        }

        /// <summary>
        /// Candidates are the current user plus the Employee value of each EmployeeSigner record
        /// found, minus users already in the grid. OK from the chooser appends a row and enables
        /// OK.
        /// </summary>
        private void _AddButton_Click(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            {                
                PropertyRestrictionHelper employeeRestrictionHelper
                    = new PropertyRestrictionHelper(EmployeeSigner.Attributes.EmployeeSigner.Tag,
                        this._Session.AccessControlManager.CurrentUserOID, 4);

                // Wraps the property restriction above into the table restriction passed to
                // GetChildren.
                TableRestrictionHelper tableRestrictionHelper
                    = new TableRestrictionHelper(4, new IRestrictionHelper[] { employeeRestrictionHelper });

                DS.OID[] employeesSigners = this._Session.ObjectDataManager.GetChildren(new DS.OID[] { EmployeeSignerDictionary.ObjectID }, 
                                                                                    new DS.TPropertyTag[] { EmployeeSignerDictionary.Attributes.Records.Tag }, 
                                                                                    (DS.TableRestriction)tableRestrictionHelper);

                List<DS.OID> availableUsers = new List<DS.OID>();

                availableUsers.Add(this._Session.AccessControlManager.CurrentUserOID);

                if (employeesSigners != null && employeesSigners.Length > 0)
                {
                    DS.ObjectProperty[][] employeesSignersProperties
                        = this._Session.ObjectDataManager.GetProperties(employeesSigners, new DS.TPropertyTag[] { EmployeeSigner.Attributes.Employee.Tag });

                    // Properties are paired with signer OIDs by index, so they are used only when
                    // the two arrays have equal length; otherwise only the current user is
                    // offered.
                    if (employeesSignersProperties != null && employeesSignersProperties.Length == employeesSigners.Length)
                    {
                        for (int i = 0; i < employeesSigners.Length; i++)
                        {
                            // Only the first property of a record is checked, and it adds a user
                            // only when its tag is the Employee tag.
                            if (employeesSignersProperties[i] != null 
                                && employeesSignersProperties[i].Length > 0 
                                && employeesSignersProperties[i][0].PropertyTag.IsEquals(EmployeeSigner.Attributes.Employee.Tag))
                            {
                                availableUsers.Add(employeesSignersProperties[i][0].Value.GetoidVal());
                            }
                        }
                    }
                }

                List<DS.OID> signersOIDList = new List<DS.OID>();

                // Taken from the grid, so rows added or deleted since loading are reflected.
                SignerInfo[] signerInfos = this.SignerInfos;

                if (signerInfos != null && signerInfos.Length > 0)
                {
                    for (int i = 0; i < signerInfos.Length; i++)
                    {
                        signersOIDList.Add(signerInfos[i].UserOID);
                    }
                }

                DS.OID[] users = null;                

                if (signersOIDList.Count > 0)
                {
                    // For example, available users A, B and C with A already listed leave B and C
                    // for the chooser; with an empty grid the full list is passed.
                    users = Sets.Subtract<DS.OID>(availableUsers, signersOIDList, Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                }
                else
                {
                    users = availableUsers.ToArray();
                }

                using (ChooseUserAndPrivateKeyForm form = new ChooseUserAndPrivateKeyForm(this._Session, users))
                {
                    if (form.ShowDialog() != DialogResult.OK) return;

                    SignerInfo signerInfo = new SignerInfo(form.SelectedUser, form.PrivateKeyFilePath, form.PrivateKeyPassword);

                    DataGridViewCellStyle style = null;

                    List<object> items = new List<object>();

                    items.Add(this._Session.ObjectDataManager.GetObjectDisplayName(signerInfo.UserOID));
                    items.Add(signerInfo.PrivateKeyFilePath);
                    // The new row is marked as having an entered password whatever the chooser
                    // returned.
                    style = new DataGridViewCellStyle() { ForeColor = System.Drawing.Color.Green };
                    items.Add(Resources.EnteredPwdText);

                    int index = this._KeysDataGridView.Rows.Add(items.ToArray());

                    this._KeysDataGridView.Rows[index].Tag = signerInfo;
                    this._KeysDataGridView.Rows[index].Cells["PrivateKeyPasswordColumn"].Style = style;

                    this._OKButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Only the first selected row is removed, and with MultiSelect off there is at most one.
        /// OK is disabled once the grid is empty.
        /// </summary>
        private void _DeleteButton_Click(object sender, EventArgs e)
        {
           if (this._KeysDataGridView.SelectedRows == null || this._KeysDataGridView.SelectedRows.Count == 0) return;

            this._KeysDataGridView.Rows.Remove(this._KeysDataGridView.SelectedRows[0]);
            this._KeysDataGridView.ClearSelection();

            this._OKButton.Enabled = true;

            if (this._KeysDataGridView.Rows == null || this._KeysDataGridView.Rows.Count == 0) {
                this._OKButton.Enabled = false;
            }
        }

        /// <summary>
        /// The getter returns the Tags in row order, or an empty array for an empty grid. The
        /// setter only feeds the Load handler, so setting it after loading has no visible effect.
        /// </summary>
        public SignerInfo[] SignerInfos
        {
            get
            {
                List<SignerInfo> signerInfos = new List<SignerInfo>();

                if (this._KeysDataGridView.Rows != null && this._KeysDataGridView.Rows.Count > 0)
                {
                    for (int i = 0; i < this._KeysDataGridView.Rows.Count; i++)
                    {
                        signerInfos.Add((SignerInfo)this._KeysDataGridView.Rows[i].Tag);
                    }
                }

                return signerInfos.ToArray();
            }
            set
            {
                this._SignerInfo = value;
            }
        }

        /// <summary>
        /// The getter reports the radio button's current state, while the setter only stores the
        /// mode requested for loading.
        /// </summary>
        public bool OverlaySigningWithMultipleKeys
        {
            get
            {
                return this._MultipleKeysRadioButton.Checked;
            }
            set
            {
                this._OverlaySigningWithMultipleKeys = value;
            }
        }

        /// <summary>
        /// Both radio buttons sit directly on the form and so form one group; a mode switch raises
        /// CheckedChanged on both, running _SetControlsState twice.
        /// </summary>
        private void _OneKeyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this._SetControlsState();
        }

        private void _MultipleKeysRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            this._SetControlsState();
        }

        /// <summary>
        /// Skipped during loading. Otherwise every switch discards the engine's key and enables OK;
        /// in multiple-key mode OK is disabled again while the grid is empty.
        /// </summary>
        private void _SetControlsState()
        {
            if (this._InitializeGrid) return;

            EUSignCP.IEUSignCP.ResetPrivateKey();
            this._ProviderInitializationLinkLabel.Enabled = false;

            this._OKButton.Enabled = true;

            bool isOneKey = this._OneKeyRadioButton.Checked;

            if (isOneKey)
            {
                this._ProviderInitializationLinkLabel.Enabled = true;

                this._OKButton.Enabled = true;
            }
            else
            {
                if (this._KeysDataGridView.Rows == null || this._KeysDataGridView.Rows.Count == 0) 
                {
                    this._OKButton.Enabled = false;
                }
            }

            // All four list controls are enabled exactly when the one-key button is unchecked.
            this._KeysDataGridView.Enabled = this._AddButton.Enabled = this._DeleteButton.Enabled = this._OpenButton.Enabled = !isOneKey;
            this._SetTextAndStateLinkLabels();
        }

        /// <summary>
        /// Resets the engine's key and sets the labels directly to the not-read state.
        /// </summary>
        private void _EraseKeyLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EUSignCP.IEUSignCP.ResetPrivateKey();
            _ProviderInitializationLinkLabel.Text = Resources.PrivateKeyNotReadText;
            _EraseKeyLinkLabel.Enabled = false;
        }

        /// <summary>
        /// Delete and Open are enabled only while a row is selected.
        /// </summary>
        private void _KeysDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            this._DeleteButton.Enabled = true;
            this._OpenButton.Enabled = true;

            if (this._KeysDataGridView.SelectedRows == null || this._KeysDataGridView.SelectedRows.Count == 0)
            {
                this._DeleteButton.Enabled = this._OpenButton.Enabled = false;
            }
        }

        private void _KeysDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A header double-click gives a negative row index, which has no signer row.
            if (e.RowIndex < 0) return;

            this._ShowSelectedKeyInfo(e.RowIndex);
        }

        /// <summary>
        /// With MultiSelect off, SelectedRows[0] is the only selected row.
        /// </summary>
        private void _OpenButton_Click(object sender, EventArgs e)
        {
            if (this._KeysDataGridView.SelectedRows == null || this._KeysDataGridView.SelectedRows.Count == 0) return;

            this._ShowSelectedKeyInfo(this._KeysDataGridView.SelectedRows[0].Index);
        }

        /// <summary>
        /// Updates the row only on OK; the name and key path cells are refreshed to match the
        /// new signer.
        /// </summary>
        private void _ShowSelectedKeyInfo(int index)
        {
            // The chooser is prefilled from this row's current SignerInfo.
            SignerInfo signer = (SignerInfo)this._KeysDataGridView.Rows[index].Tag;

            using (ChooseUserAndPrivateKeyForm form = new ChooseUserAndPrivateKeyForm(this._Session, signer.UserOID, signer.PrivateKeyFilePath, signer.PrivateKeyPassword))
            {
                if (form.ShowDialog() != DialogResult.OK) return;

                SignerInfo signerInfo = new SignerInfo(form.SelectedUser, form.PrivateKeyFilePath, form.PrivateKeyPassword);

                this._KeysDataGridView.Rows[index].Tag = signerInfo;
                // Cells 0 and 1 are positional, matching the user and key path columns that
                // InitializeComponent adds first and second.
                this._KeysDataGridView.Rows[index].Cells[0].Value = this._Session.ObjectDataManager.GetObjectDisplayName(signerInfo.UserOID);
                this._KeysDataGridView.Rows[index].Cells[1].Value = signerInfo.PrivateKeyFilePath;
                // An edited row is marked as having an entered password, as a new row is.
                this._KeysDataGridView.Rows[index].Cells["PrivateKeyPasswordColumn"].Value = Resources.EnteredPwdText;
                this._KeysDataGridView.Rows[index].Cells["PrivateKeyPasswordColumn"].Style = new DataGridViewCellStyle() { ForeColor = System.Drawing.Color.Green };

                this._KeysDataGridView.ClearSelection();
            }
        }

        /// <summary>
        /// On OK, only the groups the dialog marks as changed are applied: file store, TSP, OCSP
        /// with its access-point mode, then CMP. A non-zero code becomes a JalmeZoException
        /// carrying the engine's description, which stops the remaining groups while earlier ones
        /// stay applied.
        /// </summary>
        private void _SettingsParametersLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Exception exception = null;

            using (AccreditedKeyCertificationCenterParametersForm form = new AccreditedKeyCertificationCenterParametersForm())
            {
                if (form.ShowDialog() != DialogResult.OK) return;

                try
                {
                    int res = 0;

                    if (form.FileStorageParametersDirty)
                    {
                        res = EUSignCP.IEUSignCP.SetFileStoreSettings(form.PathCAs, form.CheckCRLs, form.AutomaticallyReread, false, false, false, form.SaveCertificates, form.ValidatedCertificateTime);

                        if (res != 0) throw new JalmeZoException(EUSignCP.IEUSignCP.GetErrorDesc(res));
                    }

                    if (form.TSPDirty)
                    {
                        res = EUSignCP.IEUSignCP.SetTSPSettings(form.GetTimestamp, form.TSPServer, form.TSPPort.ToString());

                        if (res != 0) throw new JalmeZoException(EUSignCP.IEUSignCP.GetErrorDesc(res));
                    }

                    if (form.OCSPDirty)
                    {
                        res = EUSignCP.IEUSignCP.SetOCSPSettings(form.OCSPUse, form.CheckBeforeCheckingInStorage, form.OCSPServer, form.OCSPPort.ToString());

                        if (res != 0) throw new JalmeZoException(EUSignCP.IEUSignCP.GetErrorDesc(res));

                        res = EUSignCP.IEUSignCP.SetOCSPAccessInfoModeSettings(form.UseAccessPointsOCSPServers);

                        if (res != 0) throw new JalmeZoException(EUSignCP.IEUSignCP.GetErrorDesc(res));
                    }

                    if (form.CMPDirty)
                    {
                        res = EUSignCP.IEUSignCP.SetCMPSettings(form.CMPUse, form.CMPServer, form.CMPPort.ToString(), "");

                        if (res != 0) throw new JalmeZoException(EUSignCP.IEUSignCP.GetErrorDesc(res));
                    }
                }
                catch (Exception ex)
                {
                    // Kept and shown once the using block has disposed the parameters form.
                    exception = ex;
                }
                
            }

            if (exception != null)
            {
                ExceptionForm.ShowException(exception, this._SettingsParametersLinkLabel.Text);
            }
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies localized text and layout from the form's resources, and
        /// wires each handler. The one-key button starts checked, so the form opens in single-key
        /// mode unless Load switches it. The grid allows a single full-row selection and no
        /// user-added rows. Columns are added as user, key path, password, and OK and Cancel carry
        /// dialog results as the accept and cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewConfigurationUIForm));
            this._OneKeyRadioButton = new RadioButton();
            this._ProviderInitializationLinkLabel = new LinkLabel();
            this._MultipleKeysRadioButton = new RadioButton();
            this._KeysDataGridView = new DataGridView();
            this.UserColumn = new DataGridViewTextBoxColumn();
            this.PrivateKeyPathColumn = new DataGridViewTextBoxColumn();
            this.PrivateKeyPasswordColumn = new DataGridViewTextBoxColumn();
            this._AddButton = new Button();
            this._DeleteButton = new Button();
            this._OKButton = new Button();
            this._CancelButton = new Button();
            this._EraseKeyLinkLabel = new LinkLabel();
            this._OpenButton = new Button();
            this._SettingsParametersLinkLabel = new LinkLabel();
            ((System.ComponentModel.ISupportInitialize)this._KeysDataGridView).BeginInit();
            this.SuspendLayout();
            // 
            // _OneKeyRadioButton
            // 
            resources.ApplyResources(this._OneKeyRadioButton, "_OneKeyRadioButton");
            this._OneKeyRadioButton.Checked = true;
            this._OneKeyRadioButton.Name = "_OneKeyRadioButton";
            this._OneKeyRadioButton.TabStop = true;
            this._OneKeyRadioButton.UseVisualStyleBackColor = true;
            this._OneKeyRadioButton.CheckedChanged += new EventHandler(this._OneKeyRadioButton_CheckedChanged);
            // 
            // _ProviderInitializationLinkLabel
            // 
            resources.ApplyResources(this._ProviderInitializationLinkLabel, "_ProviderInitializationLinkLabel");
            this._ProviderInitializationLinkLabel.Name = "_ProviderInitializationLinkLabel";
            this._ProviderInitializationLinkLabel.TabStop = true;
            this._ProviderInitializationLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this._ProviderInitializationLinkLabel_LinkClicked);
            // 
            // _MultipleKeysRadioButton
            // 
            resources.ApplyResources(this._MultipleKeysRadioButton, "_MultipleKeysRadioButton");
            this._MultipleKeysRadioButton.Name = "_MultipleKeysRadioButton";
            this._MultipleKeysRadioButton.UseVisualStyleBackColor = true;
            this._MultipleKeysRadioButton.CheckedChanged += new EventHandler(this._MultipleKeysRadioButton_CheckedChanged);
            // 
            // _KeysDataGridView
            // 
            this._KeysDataGridView.AllowUserToAddRows = false;
            this._KeysDataGridView.AllowUserToDeleteRows = false;
            this._KeysDataGridView.AllowUserToResizeColumns = false;
            this._KeysDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this._KeysDataGridView, "_KeysDataGridView");
            this._KeysDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._KeysDataGridView.Columns.AddRange(new DataGridViewColumn[] { this.UserColumn, this.PrivateKeyPathColumn, this.PrivateKeyPasswordColumn });
            this._KeysDataGridView.MultiSelect = false;
            this._KeysDataGridView.Name = "_KeysDataGridView";
            this._KeysDataGridView.RowHeadersVisible = false;
            this._KeysDataGridView.RowTemplate.Height = 24;
            this._KeysDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this._KeysDataGridView.CellDoubleClick += new DataGridViewCellEventHandler(this._KeysDataGridView_CellDoubleClick);
            this._KeysDataGridView.SelectionChanged += new EventHandler(this._KeysDataGridView_SelectionChanged);
            // 
            // UserColumn
            // 
            resources.ApplyResources(this.UserColumn, "UserColumn");
            this.UserColumn.Name = "UserColumn";
            this.UserColumn.ReadOnly = true;
            this.UserColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // PrivateKeyPathColumn
            // 
            this.PrivateKeyPathColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.PrivateKeyPathColumn, "PrivateKeyPathColumn");
            this.PrivateKeyPathColumn.Name = "PrivateKeyPathColumn";
            this.PrivateKeyPathColumn.ReadOnly = true;
            this.PrivateKeyPathColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // PrivateKeyPasswordColumn
            // 
            resources.ApplyResources(this.PrivateKeyPasswordColumn, "PrivateKeyPasswordColumn");
            this.PrivateKeyPasswordColumn.Name = "PrivateKeyPasswordColumn";
            this.PrivateKeyPasswordColumn.ReadOnly = true;
            this.PrivateKeyPasswordColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // _AddButton
            // 
            resources.ApplyResources(this._AddButton, "_AddButton");
            this._AddButton.Name = "_AddButton";
            this._AddButton.UseVisualStyleBackColor = true;
            this._AddButton.Click += new EventHandler(this._AddButton_Click);
            // 
            // _DeleteButton
            // 
            resources.ApplyResources(this._DeleteButton, "_DeleteButton");
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.UseVisualStyleBackColor = true;
            this._DeleteButton.Click += new EventHandler(this._DeleteButton_Click);
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _EraseKeyLinkLabel
            // 
            resources.ApplyResources(this._EraseKeyLinkLabel, "_EraseKeyLinkLabel");
            this._EraseKeyLinkLabel.Name = "_EraseKeyLinkLabel";
            this._EraseKeyLinkLabel.TabStop = true;
            this._EraseKeyLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this._EraseKeyLinkLabel_LinkClicked);
            // 
            // _OpenButton
            // 
            resources.ApplyResources(this._OpenButton, "_OpenButton");
            this._OpenButton.Name = "_OpenButton";
            this._OpenButton.UseVisualStyleBackColor = true;
            this._OpenButton.Click += new EventHandler(this._OpenButton_Click);
            // 
            // _SettingsParametersLinkLabel
            // 
            resources.ApplyResources(this._SettingsParametersLinkLabel, "_SettingsParametersLinkLabel");
            this._SettingsParametersLinkLabel.Name = "_SettingsParametersLinkLabel";
            this._SettingsParametersLinkLabel.TabStop = true;
            this._SettingsParametersLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this._SettingsParametersLinkLabel_LinkClicked);
            // 
            // NewConfigurationUIForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._SettingsParametersLinkLabel);
            this.Controls.Add(this._OpenButton);
            this.Controls.Add(this._EraseKeyLinkLabel);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._DeleteButton);
            this.Controls.Add(this._AddButton);
            this.Controls.Add(this._KeysDataGridView);
            this.Controls.Add(this._MultipleKeysRadioButton);
            this.Controls.Add(this._ProviderInitializationLinkLabel);
            this.Controls.Add(this._OneKeyRadioButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewConfigurationUIForm";
            this.Load += new EventHandler(this.NewConfigurationUIForm_Load);
            ((System.ComponentModel.ISupportInitialize)this._KeysDataGridView).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
