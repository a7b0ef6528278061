/*
 * A dialog for choosing between signing with one key, which the provider reads into the EUSignCP
 * engine, and signing with a list of signers. Each signer is a SignerInfo holding a user, a
 * private key file path and a password, and it is kept in a grid row's Tag. Callers set
 * SignerInfos and OverlaySigningWithMultipleKeys before the form is shown. The Load handler turns
 * those values into grid rows and picks the mode, and afterwards the getters read the grid and the
 * radio button back. Add, Open and Delete edit rows through ChooseUserAndPrivateKeyForm, switching
 * mode discards the engine's key, and the settings link pushes changed store, TSP, OCSP and CMP
 * parameters into the engine.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.DataStructures;
using DS = Dravodor.JalmeZo.ApplicationServer.DataStructures;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Interfaces;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.Helpers;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
    public partial class ConfigurationUIForm : Form
    {
        /// <summary>
        /// Used only when the single-key link is clicked with no key loaded, to read one into the
        /// engine.
        /// </summary>
        private Provider _Provider;
        /// <summary>
        /// Supplies display names for signer OIDs, the current user's OID and the object queries
        /// that build the list of users who can be added.
        /// </summary>
        private ISession _Session;
        /// <summary>
        /// Signers handed in through the SignerInfos setter; the Load handler copies them into grid
        /// rows, and from then on the rows, not this array, hold the current list.
        /// </summary>
        private SignerInfo[] _SignerInfo;
        /// <summary>
        /// Requested mode stored by the OverlaySigningWithMultipleKeys setter; it takes effect only
        /// in the Load handler, and only when there are signers to load.
        /// </summary>
        private bool _OverlaySigningWithMultipleKeys;
        /// <summary>
        /// True while the Load handler fills the grid, so the CheckedChanged events raised by
        /// checking the multiple-keys button return early instead of resetting the engine's key and
        /// recomputing the controls partway through loading.
        /// </summary>
        private bool _InitializeGrid;

        /// <summary>
        /// Signers and mode are not constructor arguments; they come later through the properties
        /// and must be set before the form loads.
        /// </summary>
        public ConfigurationUIForm(Provider provider, ISession session)
            : base()
        {
            this.InitializeComponent();
            this._Provider = provider;
            this._Session = session;            
        }

        /// <summary>
        /// Starts with the list controls disabled and enables the grid and Add only when signers
        /// were supplied and multiple-key mode was requested; Delete and Open wait for a selection.
        /// Rows are filled whenever signers exist, even in single-key mode, where the grid stays
        /// disabled.
        /// </summary>
        private void ConfigurationUIForm_Load(object sender, EventArgs e)
        {
            this._AddButton.Enabled = false;
            this._DeleteButton.Enabled = false;
            this._OpenButton.Enabled = false;
            this._KeysDataGridView.Enabled = false;

            if (this._SignerInfo != null && this._SignerInfo.Length > 0)
            {
                this._InitializeGrid = true;
                
                if (this._OverlaySigningWithMultipleKeys)
                {
                    this._ProviderInitializationLinkLabel.Enabled = false;

                    this._AddButton.Enabled = true;
                    this._MultipleKeysRadioButton.Checked = true;
                    this._KeysDataGridView.Enabled = true;

                    // Opening in multiple-key mode discards any key the engine holds, the same
                    // step _SetControlsState takes on a mode switch.
                    EUSignCP.IEUSignCP.ResetPrivateKey();
                }

                for (int i = 0; i < this._SignerInfo.Length; i++)
                {
                    List<object> items = new List<object>();

                    items.Add(this._Session.ObjectDataManager.GetObjectDisplayName(this._SignerInfo[i].UserOID));
                    items.Add(this._SignerInfo[i].PrivateKeyFilePath);

                    DataGridViewCellStyle style = null;

                    // The cell shows only whether a password is present: green entered text for a
                    // non-empty password, red not-entered text for a null or empty one.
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

                    // SignerInfos rebuilds the list from these Tags, so every row must carry its
                    // SignerInfo.
                    this._KeysDataGridView.Rows[index].Tag = this._SignerInfo[i];
                    this._KeysDataGridView.Rows[index].Cells["PrivateKeyPasswordColumn"].Style = style;
                }                
                
                // Removes any selection made while rows were added, so no row starts selected and
                // the SelectionChanged handler leaves Delete and Open disabled.
                this._KeysDataGridView.ClearSelection();

                this._InitializeGrid = false;
            }

            this._SetTextAndStateLinkLabels();            
        }

        /// <summary>
        /// Sets the not-read text with Erase disabled, then switches both only if the engine
        /// reports a key as read, so the labels follow the engine's state.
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
        /// With a key already read, the link shows its certificate; otherwise the provider reads
        /// one and the labels change only if the engine then reports a key. Any exception appears
        /// in an error form titled with the link's current text.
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
        /// Offers the current user plus the Employee value of each EmployeeSigner record found
        /// below, minus users already in the grid. On OK from the chooser, a new row is appended
        /// and OK is enabled.
        /// </summary>
        private void _AddButton_Click(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            {                
                // Restricts on the EmployeeSigner property using the current user's OID.
                PropertyRestrictionHelper employeeRestrictionHelper
                    = new PropertyRestrictionHelper(EmployeeSigner.Attributes.EmployeeSigner.Tag,
                        this._Session.AccessControlManager.CurrentUserOID, (uint)DS.ReservedPropertyRestrictions.OID);

                TableRestrictionHelper tableRestrictionHelper
                    = new TableRestrictionHelper((uint)TableRestrictionFlags.FL_TABLE_LOWEST_LEVEL
                                                                        | (uint)TableRestrictionFlags.FL_TABLE_AND, employeeRestrictionHelper);

                // Children of the EmployeeSigner dictionary's Records property, filtered by the
                // table restriction above.
                DS.OID[] employeesSigners = this._Session.ObjectDataManager.GetChildren(new DS.OID[] { EmployeeSignerDictionary.ObjectID }, 
                                                                                    new DS.TPropertyTag[] { EmployeeSignerDictionary.Attributes.Records.Tag }, 
                                                                                    tableRestrictionHelper);

                List<DS.OID> availableUsers = new List<DS.OID>();

                availableUsers.Add(this._Session.AccessControlManager.CurrentUserOID);

                if (employeesSigners != null && employeesSigners.Length > 0)
                {
                    DS.ObjectProperty[][] employeesSignersProperties
                        = this._Session.ObjectDataManager.GetProperties(employeesSigners, new DS.TPropertyTag[] { EmployeeSigner.Attributes.Employee.Tag });

                    // Properties are matched to signer OIDs by position, so they are used only
                    // when both arrays have the same length; otherwise only the current user is
                    // offered.
                    if (employeesSignersProperties != null && employeesSignersProperties.Length == employeesSigners.Length)
                    {
                        for (int i = 0; i < employeesSigners.Length; i++)
                        {
                            // Only the first property of each record is read, and only if its tag
                            // is the Employee tag; other records add no user.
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

                // Read from the grid rather than _SignerInfo, so rows added or deleted since
                // loading are taken into account.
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
                    // Compared with the OID equality comparer. For example, available users A, B
                    // and C with B already in the grid leave A and C for the chooser.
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
                    // A new row is shown as having an entered password without checking the
                    // password the chooser returned.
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
        /// Removes the first selected row. OK is disabled once the grid is empty, the same rule
        /// _SetControlsState applies in multiple-key mode.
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
        /// The getter returns the Tags in row order and an empty array for an empty grid. The
        /// setter only stores the value for the Load handler, so a value set after loading never
        /// reaches the grid.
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
        /// The getter reports the radio button's live state, while the setter only stores the
        /// requested mode for the Load handler.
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
        /// Both radio handlers go to _SetControlsState, which decides the mode from the one-key
        /// button alone.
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
        /// Skipped while the grid is being loaded. Otherwise every switch discards the engine's key
        /// and enables OK; in multiple-key mode OK is disabled again when the grid is empty.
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

            // Chained assignment: all four controls become enabled exactly when multiple-key mode
            // is selected, and the key link stays usable only in single-key mode.
            this._KeysDataGridView.Enabled = this._AddButton.Enabled = this._DeleteButton.Enabled = this._OpenButton.Enabled = !isOneKey;
            this._SetTextAndStateLinkLabels();
        }

        /// <summary>
        /// Discards the engine's key and sets the labels straight to the not-read state, without
        /// asking the engine.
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
            // A negative row index comes from the header row, which has no signer.
            if (e.RowIndex < 0) return;

            this._ShowSelectedKeyInfo(e.RowIndex);
        }

        private void _OpenButton_Click(object sender, EventArgs e)
        {
            if (this._KeysDataGridView.SelectedRows == null || this._KeysDataGridView.SelectedRows.Count == 0) return;

            this._ShowSelectedKeyInfo(this._KeysDataGridView.SelectedRows[0].Index);
        }

        /// <summary>
        /// Reopens the chooser prefilled with the row's user, key path and password. Cancel leaves
        /// the row as it was, while OK replaces its Tag with a new SignerInfo.
        /// </summary>
        private void _ShowSelectedKeyInfo(int index)
        {
            SignerInfo signer = (SignerInfo)this._KeysDataGridView.Rows[index].Tag;

            using (ChooseUserAndPrivateKeyForm form = new ChooseUserAndPrivateKeyForm(this._Session, signer.UserOID, signer.PrivateKeyFilePath, signer.PrivateKeyPassword))
            {
                if (form.ShowDialog() != DialogResult.OK) return;

                SignerInfo signerInfo = new SignerInfo(form.SelectedUser, form.PrivateKeyFilePath, form.PrivateKeyPassword);

                // The name and key path cells are refreshed so they match the new Tag.
                this._KeysDataGridView.Rows[index].Tag = signerInfo;
                // Cells 0 and 1 are addressed by position, so the user and key path columns must
                // stay first and second.
                this._KeysDataGridView.Rows[index].Cells[0].Value = this._Session.ObjectDataManager.GetObjectDisplayName(signerInfo.UserOID);
                this._KeysDataGridView.Rows[index].Cells[1].Value = signerInfo.PrivateKeyFilePath;
                // As when adding, an edited row is marked as having an entered password.
                this._KeysDataGridView.Rows[index].Cells["PrivateKeyPasswordColumn"].Value = Resources.EnteredPwdText;
                this._KeysDataGridView.Rows[index].Cells["PrivateKeyPasswordColumn"].Style = new DataGridViewCellStyle() { ForeColor = System.Drawing.Color.Green };

                this._KeysDataGridView.ClearSelection();
            }
        }

        /// <summary>
        /// On OK, only the groups the dialog flags as changed are applied, in this order: file
        /// store, TSP, OCSP with its access-point mode, then CMP. A non-zero return code becomes a
        /// JalmeZoException carrying the engine's description, which stops the remaining groups;
        /// groups already applied stay applied.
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
                    // Kept so it is shown only after the using block has disposed the parameters
                    // form.
                    exception = ex;
                }
                
            }

            if (exception != null)
            {
                ExceptionForm.ShowException(exception, this._SettingsParametersLinkLabel.Text);
            }
        }
    }
}
