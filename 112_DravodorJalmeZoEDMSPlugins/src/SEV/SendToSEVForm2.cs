/*
 * Runs a dialog for choosing the correspondents and digital signatures a document is sent to SEV
 * with. The caller sets Session, DigitalSignatures and ShowCorrespondentsSelection before showing
 * it. Load either sets up the correspondent picker or disables it, then lists every signature,
 * sorted by author and pre-checked. When the form closes with OK, the correspondents and checked
 * signatures are validated and the close is cancelled if either check fails. Otherwise
 * SelectedDigitalSignatures and SendWithQueue are published for the caller to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using JalmeZoSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
    public partial class SendToSEVForm2 : Form
    {
        public SendToSEVForm2()
        {
            InitializeComponent();
        }

        public IJalmeZoSession Session { get; set; }
        public FileSignature[] DigitalSignatures { get; set; }

        public DS.OID[] SelectedDigitalSignatures { get; private set; }

        public bool ShowCorrespondentsSelection { get; set; }
        /// <summary>
        /// Returns null when the picker holds no value, otherwise casts its value to an OID array,
        /// so the control must store that type.
        /// </summary>
        public DS.OID[] SelectedCorrespondents
        {
            get
            {
                if (_CorrespondentsControl.Value == null)
                {
                    return null; // nothing selected at all
                }
                return (DS.OID[])_CorrespondentsControl.Value;
            }
        }

        public bool ShowDigitalSignatureUserSelection { get; set; }

        /// <summary>
        /// Установлен ли флаг переадресации отправленного документа через очередь
        /// </summary>
        public bool SendWithQueue { get; private set; }

        /// <summary>
        /// Always passes when the picker is hidden. Otherwise it fails on no value, unresolved
        /// names, an empty array, or any correspondent without an OrganizationId value. The first
        /// such correspondent's display name goes into the message and the scan stops.
        /// </summary>
        private bool _ValidateCorrespondents()
        {
            bool retval = true;
            if (!ShowCorrespondentsSelection)
            {
                return retval;
            }
            string msg = Resource.SelectCorrespondents;
            // Clears the previous error so a now-valid picker loses its icon.
            _ErrorProvider.SetError(_CorrespondentsControl, null);

            if (_CorrespondentsControl.Value == null || !_CorrespondentsControl.ResolveNames())
            {
                retval = false;
            }
            else
            {
                DS.OID[] ids = SelectedCorrespondents;
                if (ids.Length == 0)
                {
                    retval = false;
                }
                else
                {
                    // check whether they have SEV code defined
                    IPropertyValueHolder[][] props = Session.GetObjectsProperties(ids, new DS.TPropertyTag[] { Correspondent.OrganizationId.Tag });
                    for (int i = 0; i < ids.Length; i++)
                    {
                        // Rows of props line up with ids, and p[0] is the single requested tag.
                        IPropertyValueHolder[] p = props[i];
                        if (p == null || !p[0].Exists)
                        {
                            string name = Session.GetObjectDisplayName(ids[i]);
                            retval = false;
                            msg = string.Format(Resource.CorrespondentWithoutSEVCode, name);
                            break;
                        }
                    }
                }
            }

            if (!retval)
            {
                _ErrorProvider.SetError(_CorrespondentsControl, msg);
                // A negative padding pulls the error icon 65 pixels back over the control instead
                // of placing it to the right.
                _ErrorProvider.SetIconPadding(_CorrespondentsControl, -65);
            }

            return retval;
        }

        /// <summary>
        /// Handles a missing Session by closing at once. A missing correspondents dictionary or an
        /// empty signature list throws instead.
        /// </summary>
        private void SendToSEVForm_Load(object sender, EventArgs e)
        {
            if (Session == null)
            {
                MessageBox.Show(this, "Session == null", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

            // Queue forwarding is on by default each time the form loads.
            _CheckBoxSendWithQueue.Checked = true;
            if (ShowCorrespondentsSelection)
            {
                ICategoryDescriptionHolder dictionary = Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Korrespondent dictionary" })[0];
                if (dictionary == null)
                {
                    throw new ApplicationException("Correspondents dictionary not exists");
                }
                IAttributeDescriptionHolder attr = dictionary[JalmeZoSchema.Folder.Attributes.Documents.Tag];

                // The picker is bound to the correspondents dictionary, listing its documents and
                // browsing its folder hierarchy.
                _CorrespondentsControl.DictionaryOID = Dictionaries.KorrespondentsDictionary;
                _CorrespondentsControl.Attribute = attr;
                _CorrespondentsControl.DictionaryContainerContents = JalmeZoSchema.Folder.Attributes.Documents.Tag;
                _CorrespondentsControl.DictionaryContainerHierarchy = JalmeZoSchema.Folder.Attributes.Folders.Tag;
                _CorrespondentsControl.UseObjectModelForm = true;
            }
            else
            {
                _GroupBoxSelectCorrespondents.Enabled = false;
                _LabelAboutNoCorresps.Text = Resource.SEVKorrespondentsWillBeUsedAsSpecifiedInCard;
            }

            _ListViewSignatures.Items.Clear();
            if (DigitalSignatures == null || DigitalSignatures.Length == 0)
            {
                throw new ArgumentException("DigitalSignatures", "DigitalSignatures");
            }
            // Each item keeps its FileSignature in Tag so the closing handler can read the checked
            // ones back.
            foreach (var ds in DigitalSignatures.OrderBy(ds => ds.AuthorName))
            {
                ListViewItem lvi = new ListViewItem(ds.ToString());
                lvi.Tag = ds;
                lvi.Checked = true;
                _ListViewSignatures.Items.Add(lvi);
            }
        }

        private void SendToSEVForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK result is validated, so Cancel or the close box always closes without
            // checks.
            if (this.DialogResult == DialogResult.OK)
            {
				// A failed correspondent check keeps the form open, and the signature check below
				// can only add a cancel, never clear one.
				e.Cancel = !_ValidateCorrespondents();
                // Recorded before the checks, so it is updated even when the close is cancelled.
                SendWithQueue = _CheckBoxSendWithQueue.Checked;

				var selected = new List<FileSignature>();
				foreach (ListViewItem lvi in _ListViewSignatures.CheckedItems)
				{
					var ds = (FileSignature)lvi.Tag;
					selected.Add(ds);
				}
				// At least one signature must stay checked, otherwise a warning is shown and the
				// form stays open.
				if (selected.Count == 0)
				{
					e.Cancel = true;
					MessageBox.Show(this, Resource.SEVSelectDigitalSignAuthors, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// Only signature IDs are exported, and the property stays unset unless an OK close
				// gets this far.
				this.SelectedDigitalSignatures = selected.Select(ds => ds.SignatureID).ToArray();
            }
        }
    }
}
