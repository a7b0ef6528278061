/*
 * Lets the user pick one attachment, a Vchasno category, and pairs of signature and stamp
 * signatures taken from that attachment; the caller reads the choices through the public
 * properties after the dialog closes. The constructor fills the file and category combo boxes with
 * display names. Choosing a file either builds one grid row automatically from the current user's
 * signature and a stamp signature chosen by department settings, or, when _FirstCheckBox is
 * checked, leaves the grid empty and disabled. Add and double-click open
 * ChooseDigitalSignaturesForm on the file's signatures that other rows do not already use. Each
 * grid row keeps its OIDs in a SignTag stored in the row's Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using DS;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces;
using Dravodor.TemplateLibrary;
using Dravodor.FUIS;
using ObjectWithDigitalSignatures = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures;
using Department = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Dictionaries = Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Dictionaries;

namespace Dravodor.JalmeZo.Vchasno.Plugin
{
    public partial class SelectSendedParametersForm : Form
    {
        /// <summary>
        /// Item type shared by both combo boxes: pairs an OID with display text. The ComboBox shows
        /// ToString(), so an item with null or empty Text is shown by its OID's string
        /// representation.
        /// </summary>
        private class FileComboBoxItem
        {
            public string Text { get; set; }
            public OID FileOID { get; set; }

            public override string ToString()
            {
                if (!string.IsNullOrEmpty(Text))
                    return Text;
                return FileOID.ToStringRepresentation();
            }
        }

        /// <summary>
        /// Stored in each grid row's Tag and cast back by SelectedSigns, _AddButton_Click and
        /// _SignsGridView_CellDoubleClick. StampOID may be Unspecified when the row has no stamp.
        /// </summary>
        private class SignTag
        {
            public SignTag(OID signOID, OID stampOID)
            {
                this.SignOID = signOID;
                this.StampOID = stampOID;
            }
            public OID SignOID { get; private set; }
            public OID StampOID { get; private set; }
        }

        /// <summary>
        /// Every server query in this form goes through this session, and ActAsUserOID identifies
        /// whose signature counts as the user's own.
        /// </summary>
        private IJalmeZoSession _Session;
        private OID[] _AttachmentOIDs;

        /// <summary>
        /// catOID preselects a category when it is one of the dictionary's children; an empty or
        /// unspecified catOID, or one not found, leaves the category unselected.
        /// </summary>
        public SelectSendedParametersForm(IJalmeZoSession session, OID[] attachmentOIDs, OID catOID)
        {
            InitializeComponent();
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this); 

            _Session = session;
            _AttachmentOIDs = attachmentOIDs;

            // One inner array per attachment, parallel to attachmentOIDs; the code below expects
            // the short file name at index 0 and the long one at index 1.
            DS.ObjectProperty[][] folderTreeColumnValues = _Session.ObjectDataManager.GetProperties(attachmentOIDs
                , new DS.TPropertyTag[] 
                { 
                    Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_FILENAME,
                    Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME
                });

            for (int i = 0; i < attachmentOIDs.Length; i++)
            {
                // The OID string is the fallback name when the row is null or neither tag matches.
                // The short name wins when present at index 0; the long name is used only when
                // index 0 holds some other tag.
                string FileName = attachmentOIDs[i].ToStringRepresentation();
                if (folderTreeColumnValues[i] != null)
                {
                    if (folderTreeColumnValues[i][0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_FILENAME))
                        FileName = folderTreeColumnValues[i][0].Value.GetstrVal();
                    else
                        if (folderTreeColumnValues[i][1].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME))
                        FileName = folderTreeColumnValues[i][1].Value.GetstrVal();
                }
                FileComboBoxItem Item = new FileComboBoxItem();
                Item.FileOID = attachmentOIDs[i];
                Item.Text = FileName;
                _FileComboBox.Items.Add(Item);
            }

            // Categories are the documents of the Vchasno category dictionary, wrapped in
            // FileComboBoxItem with FileOID holding the category OID; DisplayNames is read in
            // parallel with Categories.
            OID[] Categories = session.ObjectDataManager.GetChildren(Dictionaries.CategoryVchasnoDictionaryOID, Dictionary.Attributes.Documents.Tag);
            if (Categories != null && Categories.Length != 0)
            {
                string[] DisplayNames = _Session.ObjectDataManager.GetObjectDisplayNames(Categories);
                // Remains -1 unless catOID matches a category; if several entries matched, the
                // last one would be selected.
                int IndexForExpand = -1;
                for (int i = 0; i < Categories.Length; i++)
                {
                    if ((!catOID.IsEmptyOrUnspecified()) && catOID.IsEquals(Categories[i]))
                        IndexForExpand = i;

                    FileComboBoxItem Item = new FileComboBoxItem();
                    Item.FileOID = Categories[i];
                    Item.Text = DisplayNames[i];
                    _CategoryComboBox.Items.Add(Item);
                }
                if (IndexForExpand != -1)
                    _CategoryComboBox.SelectedIndex = IndexForExpand;
            }

            // No file is selected yet, so OK and every per-file control start disabled;
            // _FileComboBox_SelectedIndexChanged turns them on.
            _OKButton.Enabled = false;
            _SetControlsStateForFile(false);

        }

        /// <summary>
        /// Sets five controls with one flag; the OK button is handled separately by each caller.
        /// </summary>
        private void _SetControlsStateForFile(bool enabled)
        {
            _FirstCheckBox.Enabled = _SignatureOfOnePartyСheckBox.Enabled = _DeleteButton.Enabled =
                _AddButton.Enabled = _SignsGridView.Enabled = enabled;
        }

        /// <summary>
        /// Rows belong to the previously selected file, so the grid is cleared first. With
        /// _FirstCheckBox checked, OK is enabled at once and the grid stays empty and disabled;
        /// otherwise OK stays off unless _FillDSGridForSelectedFile adds a row.
        /// </summary>
        private void _FileComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _OKButton.Enabled = false;
            _SetControlsStateForFile(true);

            if (_FileComboBox.SelectedIndex == -1)
            {
                _SetControlsStateForFile(false);
                return;
            }
            
            if (_SignsGridView.Rows != null && _SignsGridView.Rows.Count > 0)
            {
                _SignsGridView.ClearSelection();
                _SignsGridView.Rows.Clear();
            }
            _OKButton.Enabled = _FirstCheckBox.Checked;
            if (!_FirstCheckBox.Checked)
                _FillDSGridForSelectedFile();
            else
                _SetControlsStateForFirstCorr(false);
        }

        /// <summary>
        /// Adds at most one row: the acting user's signature on the file, paired with a signature
        /// whose author equals the employee stamp from the settings. It returns without a row,
        /// leaving OK disabled, when the file has no signatures, the author lookup count differs
        /// from the signature count, or the user has not signed.
        /// </summary>
        private void _FillDSGridForSelectedFile()
        {
            using (new SystemWaitCursor())
            {
                FileComboBoxItem FileItem = (FileComboBoxItem)_FileComboBox.SelectedItem;
                OID[] DigitalSignatures = _Session.ObjectDataManager.GetChildren(
                    new OID[] { FileItem.FileOID },
                    new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, new TableRestriction());

                if (DigitalSignatures == null || DigitalSignatures.Length == 0)
                    return;

                // Stays Unspecified unless settings name a stamp author. From the user's
                // department, IntegrationEnabled selects the department's
                // EmployeeStampDigitalSignature; when it is false, UseDepartmentSettings points to
                // another settings object whose stamp is used only if integration is enabled
                // there. Any missing or misplaced property leaves it Unspecified, so no stamp row
                // cell is filled.
                OID StampDigitalSignature = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                IPropertyValueHolder[][] DepartmentProperty = _Session.GetObjectsProperties(
                    new OID[] { _Session.ActAsUserOID },
                    new TPropertyTag[] { Department.Attributes.Department.Tag });
                if (DepartmentProperty != null && DepartmentProperty.Length != 0 && DepartmentProperty[0] != null && DepartmentProperty[0][0].Exists)
                {
                    OID DepartmentOID = DepartmentProperty[0][0].Property.GetoidVal();
                    DS.ObjectProperty[] DepartmentSettingsProperties = _Session.ObjectDataManager.GetProperties(
                        DepartmentOID,
                        new TPropertyTag[] {
                        Settings.Attributes.IntegrationEnabled.Tag,
                        Settings.Attributes.EmployeeStampDigitalSignature.Tag,
                        Settings.Attributes.UseDepartmentSettings.Tag
                    });

                    // The length check guards the positional indexing below; each position's tag
                    // is also checked before its value is read.
                    if (DepartmentSettingsProperties != null && DepartmentSettingsProperties.Length == 3)
                    {
                        bool UsedVchasno = false;
                        if (DepartmentSettingsProperties[0].PropertyTag.IsEquals(Settings.Attributes.IntegrationEnabled.Tag))
                            UsedVchasno = DepartmentSettingsProperties[0].Value.GetbVal();
                        if (UsedVchasno)
                        {
                            if (DepartmentSettingsProperties[1].PropertyTag.IsEquals(Settings.Attributes.EmployeeStampDigitalSignature.Tag))
                                StampDigitalSignature = DepartmentSettingsProperties[1].Value.GetoidVal();
                        }
                        else
                            if (DepartmentSettingsProperties[2].PropertyTag.IsEquals(Settings.Attributes.UseDepartmentSettings.Tag))
                        {
                            OID SettingsOID = DepartmentSettingsProperties[2].Value.GetoidVal();
                            DS.ObjectProperty[] SettingsProperties = _Session.ObjectDataManager.GetProperties(
                                SettingsOID,
                                new TPropertyTag[] { Settings.Attributes.IntegrationEnabled.Tag, Settings.Attributes.EmployeeStampDigitalSignature.Tag });

                            if (SettingsProperties != null && SettingsProperties.Length == 2)
                            {
                                bool UsedVchasno1 = false;
                                if (SettingsProperties[0].PropertyTag.IsEquals(Settings.Attributes.IntegrationEnabled.Tag))
                                    UsedVchasno1 = SettingsProperties[0].Value.GetbVal();
                                if (UsedVchasno1)
                                {
                                    if (SettingsProperties[1].PropertyTag.IsEquals(Settings.Attributes.EmployeeStampDigitalSignature.Tag))
                                        StampDigitalSignature = SettingsProperties[1].Value.GetoidVal();
                                }
                            }

                        }
                    }
                }


                // Reads each signature's author so signatures can be classified as the user's own
                // or as the stamp; the result must be parallel to DigitalSignatures.
                DS.ObjectProperty[][] DigitalSignaturesProperty = _Session.ObjectDataManager.GetProperties(
                    DigitalSignatures,
                    new TPropertyTag[]{
                    PropertyTags.DigitialSignature_ObjectDigitialSignature.SignatureAuthor
                });

                if (DigitalSignaturesProperty == null || DigitalSignaturesProperty.Length != DigitalSignatures.Length)
                    return;

                OID TeacherSign = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                OID StampSign = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

                // An author equal to the acting user is always classified as the user's signature,
                // even if it also equals the stamp author. When several signatures share an
                // author, the last one in the list is kept.
                for (int i = 0; i < DigitalSignatures.Length; i++)
                    if (DigitalSignaturesProperty[i] != null && DigitalSignaturesProperty[i].Length != 0)
                        if (DigitalSignaturesProperty[i][0].PropertyTag.IsEquals(PropertyTags.DigitialSignature_ObjectDigitialSignature.SignatureAuthor))
                        {
                            OID SignatureAuthorOID = DigitalSignaturesProperty[i][0].Value.GetoidVal();
                            if (SignatureAuthorOID.IsEquals(_Session.ActAsUserOID))
                                TeacherSign = DigitalSignatures[i];
                            else
                            {
                                if (!StampDigitalSignature.IsEmptyOrUnspecified() && SignatureAuthorOID.IsEquals(StampDigitalSignature))
                                    StampSign = DigitalSignatures[i];
                            }
                        }

                // A matched stamp alone adds no row; the user's own signature is required.
                if (TeacherSign.IsEmptyOrUnspecified())
                    return;

                List<object> RowData = new List<object>();
                string SignDisplayName = String.Empty;
                string StampDisplayName = String.Empty;

                SignDisplayName = _GetDisplayNameAuthorSignature(TeacherSign);
                // StampSign may still be Unspecified, in which case the helper returns an empty
                // string and the stamp cell is blank.
                StampDisplayName = _GetDisplayNameAuthorSignature(StampSign);

                RowData.Add(SignDisplayName);
                RowData.Add(StampDisplayName);

                SignTag SignTag = new SignTag(TeacherSign, StampSign);

                int NewRowIndex = _SignsGridView.Rows.Add(RowData.ToArray());
                _SignsGridView.Rows[NewRowIndex].Tag = SignTag;

                _SignsGridView.ClearSelection();
                _OKButton.Enabled = true;
            }
        }

        /// <summary>
        /// Resolves a signature object to its signer name: reads the raw signature bytes, opens a
        /// verifier context from the session's signature provider and pulls the name out of the
        /// embedded certificate. Returns an empty string for an empty or unspecified OID, a missing
        /// Signature property, or a context that does not implement ISignerCertificateInfo. The
        /// organization values are read but discarded.
        /// </summary>
        private string _GetDisplayNameAuthorSignature(OID signOID)
        {
            if (!signOID.IsEmptyOrUnspecified()) 
            {
                DS.ObjectProperty[] DigitalSignatureProperty = _Session.ObjectDataManager.GetProperties(
                            signOID,
                            new TPropertyTag[] { DigitalSignature.Attributes.Signature.Tag });

                if (DigitalSignatureProperty != null && DigitalSignatureProperty.Length != 0 &&
                    DigitalSignatureProperty[0].PropertyTag.IsEquals(DigitalSignature.Attributes.Signature.Tag))
                {
                    byte[] Sign = DigitalSignatureProperty[0].Value.GetbinVal();

                    // The verifier context is disposed by the using block once the name has been
                    // extracted.
                    using (IDigitalSignatureVerifierContext DSVCtx = new DigitalSignatureContext(_Session.Session).Provider.CreateProviderContext().CreateDigitalSignatureVerifierContext(null))
                    {
                        Dravodor.JalmeZo.Cryptography.ISignerCertificateInfo SCI = DSVCtx as Dravodor.JalmeZo.Cryptography.ISignerCertificateInfo;
                        if (SCI != null)
                        {
                            string name, organization, organizationUnit;
                            SCI.GetSignerCertificateInfoFromSignature(Sign, out name, out organization, out organizationUnit);

                            return name;
                        }
                    }
                } 
            }

            return String.Empty;
        }

        /// <summary>
        /// Checking the box clears the grid and enables OK; unchecking re-enables grid editing but
        /// does not refill the grid, so OK stays disabled until a row is added.
        /// </summary>
        private void _FirstCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _SetControlsStateForFirstCorr(!_FirstCheckBox.Checked);
        }

        /// <summary>
        /// With enabled false, rows are removed and OK is enabled; with enabled true, OK is
        /// disabled. _SignatureOfOnePartyСheckBox is not affected either way.
        /// </summary>
        private void _SetControlsStateForFirstCorr(bool enabled)
        {
            _OKButton.Enabled = false;
            if (!enabled)
            {
                _OKButton.Enabled = true;
                _SignsGridView.Rows.Clear();
            }
            _AddButton.Enabled = _DeleteButton.Enabled = _SignsGridView.Enabled = enabled;
        }

        /// <summary>
        /// Re-reads the file's signatures and removes every signature and stamp already used by a
        /// row before opening the chooser, so one signature cannot appear twice. Example: the file
        /// has A, B and C, and one row holds A with stamp B; the chooser is offered only C.
        /// Cancelling leaves the grid unchanged.
        /// </summary>
        private void _AddButton_Click(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            {
                FileComboBoxItem FileItem = (FileComboBoxItem)_FileComboBox.SelectedItem;
                OID[] DigitalSignatures = _Session.ObjectDataManager.GetChildren(
                    new OID[] { FileItem.FileOID },
                    new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, new TableRestriction());

                if (DigitalSignatures == null || DigitalSignatures.Length == 0)
                {
                    // The information box is shown only when the file itself has no signatures; a
                    // file whose signatures are all used still opens the chooser.
                    MessageBox.Show(Resource.NoDigitalSignatureOnFileText, Resource.DigitalSignatureSelectionCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                OID AuthorSignOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                OID AuthorStampOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

                string AuthorSignDisplayName = string.Empty;
                string AuthorStampDisplayName = string.Empty;

                List<OID> Subtr = new List<OID>();
                if (_SignsGridView.Rows != null && _SignsGridView.Rows.Count > 0)
                {
                    for (int i = 0; i < _SignsGridView.Rows.Count; i++)
                    {
                        SignTag Tag = (SignTag)_SignsGridView.Rows[i].Tag;
                        Subtr.Add(Tag.SignOID);
                        if (!Tag.StampOID.IsEmptyOrUnspecified())
                            Subtr.Add(Tag.StampOID);
                    }
                }
                if (Subtr.Count > 0)
                {
                    DigitalSignatures = Sets.Subtract<OID>(DigitalSignatures, Subtr.ToArray(), Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance); // разница
                }
                // Both preselection arguments are Unspecified here, while
                // _SignsGridView_CellDoubleClick passes the edited row's current OIDs.
                using (ChooseDigitalSignaturesForm DSForm = new ChooseDigitalSignaturesForm(_Session.Session, DigitalSignatures, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified))
                {
                    if (DSForm.ShowDialog() != DialogResult.OK)
                        return;

                    AuthorSignOID = DSForm.SelectedSignatureOID;
                    AuthorSignDisplayName = DSForm.SelectedSignatureSignerName;
                    AuthorStampOID = DSForm.SelectedStampOID;
                    AuthorStampDisplayName = DSForm.SelectedStampSignerName;
                }

                List<object> RowData = new List<object>();
                RowData.Add(AuthorSignDisplayName);
                RowData.Add(AuthorStampDisplayName);

                SignTag SignTag = new SignTag(AuthorSignOID, AuthorStampOID);

                int NewRowIndex = _SignsGridView.Rows.Add(RowData.ToArray());
                _SignsGridView.Rows[NewRowIndex].Tag = SignTag;

                _SignsGridView.ClearSelection();
                _OKButton.Enabled = true;
            }
        }

        /// <summary>
        /// MultiSelect is false, so SelectedRows holds at most one row. OK is turned off once the
        /// last row is removed; if nothing is selected, only the Delete button is disabled.
        /// </summary>
        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            if (_SignsGridView.SelectedRows == null || _SignsGridView.SelectedRows.Count == 0)
            {
                _DeleteButton.Enabled = false;
                return;
            }

            _SignsGridView.Rows.Remove(_SignsGridView.SelectedRows[0]);
            _SignsGridView.ClearSelection();
            _OKButton.Enabled = true;
            if (_SignsGridView.Rows == null || _SignsGridView.Rows.Count == 0)
                _OKButton.Enabled = false;
        }

        /// <summary>
        /// Keeps Delete enabled only while a row is selected, so the ClearSelection calls after
        /// adding rows switch it off when a selection was present.
        /// </summary>
        private void _SignsGridView_SelectionChanged(object sender, EventArgs e)
        {
            _DeleteButton.Enabled = true;
            if (_SignsGridView.SelectedRows == null || _SignsGridView.SelectedRows.Count == 0)
                _DeleteButton.Enabled = false;
        }

        /// <summary>
        /// Returns Unspecified when no category is selected.
        /// </summary>
        public OID SelectedCategoryOID 
        {
            get 
            {
                OID CategoryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                if (_CategoryComboBox.SelectedIndex != -1)
                    CategoryOID = ((FileComboBoxItem)_CategoryComboBox.SelectedItem).FileOID;
                return CategoryOID; 
            } 
        }

        /// <summary>
        /// Read only while a file is selected: with no selection SelectedItem is null and the
        /// FileOID access throws. OK stays disabled until a file is chosen.
        /// </summary>
        public OID SelectedFile 
        {
            get { return ((FileComboBoxItem)_FileComboBox.SelectedItem).FileOID; }
        }
        /// <summary>
        /// Null when _FirstCheckBox is checked, which differs from an empty array meaning no rows.
        /// Otherwise holds one SignatureInfo per row in grid order, with StampOID possibly
        /// Unspecified.
        /// </summary>
        public SignatureInfo[] SelectedSigns
        {
            get 
            {
                if (_FirstCheckBox.Checked)
                    return null;
                List<SignatureInfo> Signs = new List<SignatureInfo>();

                if (_SignsGridView.Rows != null && _SignsGridView.Rows.Count > 0)
                {
                    for (int i = 0; i < _SignsGridView.Rows.Count; i++)
                    {
                        SignTag SignTag = (SignTag)_SignsGridView.Rows[i].Tag;

                        SignatureInfo SI = new SignatureInfo(
                            SignTag.SignOID,
                            SignTag.StampOID);

                        Signs.Add(SI);
                    }
                }
                return Signs.ToArray();
            }
        }
        public bool SignatureOfOneParty 
        {
            get { return _SignatureOfOnePartyСheckBox.Checked; }
        }
        /// <summary>
        /// Row index -1 is the header and is ignored. Re-opens the chooser for the clicked row,
        /// excluding OIDs used by every other row but keeping this row's own, and passes its
        /// current pair as the initial choice. Example: rows R0 (A with stamp B) and R1 (C, no
        /// stamp); double-clicking R1 excludes A and B, so C remains selectable. On OK the row's
        /// cells and Tag are replaced in place; cancel leaves the row unchanged.
        /// </summary>
        private void _SignsGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            SignTag Tag = (SignTag)_SignsGridView.Rows[e.RowIndex].Tag;

            FileComboBoxItem FileItem = (FileComboBoxItem)_FileComboBox.SelectedItem;
            OID[] DigitalSignatures = _Session.ObjectDataManager.GetChildren(
                new OID[] { FileItem.FileOID },
                new TPropertyTag[] { ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag }, new TableRestriction());

            if (DigitalSignatures == null || DigitalSignatures.Length == 0)
                return;
            OID AuthorSignOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            OID AuthorStampOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            string AuthorSignDisplayName = string.Empty;
            string AuthorStampDisplayName = string.Empty;

            List<OID> Subtr = new List<OID>();
            if (_SignsGridView.Rows != null && _SignsGridView.Rows.Count > 0)
            {
                for (int i = 0; i < _SignsGridView.Rows.Count; i++)
                {
                    if (i != e.RowIndex)
                    {
                        SignTag tempTag = (SignTag)_SignsGridView.Rows[i].Tag;
                        Subtr.Add(tempTag.SignOID);
                        if (!tempTag.StampOID.IsEmptyOrUnspecified())
                            Subtr.Add(tempTag.StampOID);
                    }
                }
            }
            if (Subtr.Count > 0)
            {
                DigitalSignatures = Sets.Subtract<OID>(DigitalSignatures, Subtr.ToArray(), Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance); // разница
            }
            using (ChooseDigitalSignaturesForm DSForm = new ChooseDigitalSignaturesForm(_Session.Session, DigitalSignatures, Tag.SignOID, Tag.StampOID))
            {
                if (DSForm.ShowDialog() != DialogResult.OK)
                    return;

                AuthorSignOID = DSForm.SelectedSignatureOID;
                AuthorSignDisplayName = DSForm.SelectedSignatureSignerName;
                AuthorStampOID = DSForm.SelectedStampOID;
                AuthorStampDisplayName = DSForm.SelectedStampSignerName;
            }

            // The row index from the event is reused after the modal dialog; the new SignTag
            // replaces the old one so SelectedSigns returns the edited pair.
            DataGridViewRow Row = _SignsGridView.Rows[e.RowIndex];
            Row.Cells[0].Value = AuthorSignDisplayName;
            Row.Cells[1].Value = AuthorStampDisplayName;
            Row.Tag = new SignTag(AuthorSignOID, AuthorStampOID);
        }
    }
}
