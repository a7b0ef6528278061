/*
 * Collects send options in a modal dialog: correspondents picked from the correspondents
 * dictionary, the users whose digital signatures apply, and whether to send with a queue. The
 * caller sets Session, the two Show flags, Users and UserForReadOnly before showing the form, and
 * Load reads them to fill or disable each group box. Closing with OK validates the choices and
 * cancels the close on failure. On success the caller reads SendWithQueue, SelectedUsers and
 * SelectedCorrespondents afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using DS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using System.Linq;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
    public partial class SendToSEVForm : Form
    {
        public SendToSEVForm()
        {
            InitializeComponent();
        }
        public IJalmeZoSession Session
        {
            get;
            set;
        }
        public bool ShowCorrespondentsSelection
        {
            get;
            set;
        }
        /// <summary>
        /// Returns null while the editor holds no value; otherwise the editor value is cast to an
        /// OID array, so the editor must hold OIDs.
        /// </summary>
        public OID[] SelectedCorrespondents
        {
            get
            {
                if (_CorrespondentsControl.Value == null)
                    return null;

                return (OID[])_CorrespondentsControl.Value;
            }
        }
 
        public bool ShowDigitalSignatureUserSelection
        {
            get;
            set;
        }
        public UserHolder[] Users
        {
            get;
            set;
        }
        public UserHolder[] SelectedUsers
        {
            get;
            set;
        }
        public UserHolder UserForReadOnly
        {
            get;
            set;
        }
        public bool SendWithQueue
        {
            get;
            private set;
        }
 
        /// <summary>
        /// Passes at once when correspondent selection is hidden. Otherwise it fails if the editor
        /// is empty, its names don't resolve, or it yields zero OIDs. It also fails on the first
        /// correspondent lacking an organization id. On failure the error icon is shown next to the
        /// editor with the message.
        /// </summary>
        private bool _ValidateCorrespondents()
        {
            bool retVal = true;
            string errStr = Resource.SelectCorrespondents;


            if (!this.ShowCorrespondentsSelection)
            {
                return retVal;
            }

            // Clears the icon left by an earlier failed attempt, so a passing validation leaves no
            // stale error.
            _ErrorProvider.SetError(_CorrespondentsControl, null);
            // resolve correspondents
            if (_CorrespondentsControl.Value == null || !_CorrespondentsControl.ResolveNames())
            {
                retVal = false;
            }
            else
            {
                OID[] selectedCorresps = this.SelectedCorrespondents;
                if (selectedCorresps.Length == 0)
                {
                    retVal = false;
                }
                else
                {
                    // One batch request; rows line up by index with selectedCorresps and hold one
                    // value each for the single requested tag, hence objProps[0].
                    IPropertyValueHolder[][] objsProps =
                        this.Session.GetObjectsProperties(selectedCorresps,
                        new TPropertyTag[] {Correspondent.OrganizationId.Tag}
                        );
                    for (int i = 0; i < selectedCorresps.Length; ++i)
                    {
                        IPropertyValueHolder[] objProps = objsProps[i];
                        if (objProps == null || !objProps[0].Exists)
                        {
                            string objNAme = this.Session.GetObjectDisplayName(selectedCorresps[i]);
                            retVal = false;
                            errStr = string.Format(Resource.CorrespondentWithoutSEVCode, objNAme);
                            // Stops at the first bad entry: if the second of three lacks the code,
                            // only the second is named in the message.
                            break;
                        }
                    }
                }
            }

            if (!retVal)
            {
                _ErrorProvider.SetError(this._CorrespondentsControl, errStr);
                // A negative padding pulls the icon 65 pixels back over the control instead of
                // placing it beside it.
                _ErrorProvider.SetIconPadding(this._CorrespondentsControl, -65);
            }
            return retVal;
        }

        /// <summary>
        /// Without a Session no dictionary or property lookup is possible, so the form reports the
        /// problem and closes itself.
        /// </summary>
        private void SendToSEVForm_Load(object sender, EventArgs e)
        {
            if (Session == null)
            {
                MessageBox.Show(this, "Session == null", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            // The queue option starts checked every time the form loads.
            this._CheckBoxSendWithQueue.Checked = true;

            //_CorrespondentsControl
            if (ShowCorrespondentsSelection)
            {
                // Takes the first match of the category search; its Documents attribute and the
                // Documents and Folders tags tell the editor where dictionary entries and
                // subfolders live.
                ICategoryDescriptionHolder mainCorrespDict =
                    Session.CategoriesManager.FindCategories(new string[] {"JalmeZo.Business logic.Korrespondent dictionary"})[
                        0];
                if (mainCorrespDict == null)
                {
                    throw new ApplicationException("Correspondents dictionary not exists");
                }
                var dictContentsAttribute = mainCorrespDict[Folder.Attributes.Documents.Tag];

                _CorrespondentsControl.DictionaryOID = Dictionaries.KorrespondentsDictionary;
                _CorrespondentsControl.Attribute = dictContentsAttribute;
                _CorrespondentsControl.DictionaryContainerContents = Folder.Attributes.Documents.Tag;
                _CorrespondentsControl.DictionaryContainerHierarchy = Folder.Attributes.Folders.Tag;

                _CorrespondentsControl.UseObjectModelForm = true;
            }
            else
            {
                _GroupBoxSelectCorrespondents.Enabled = false;
                _LabelAboutNoCorresps.Text = Resource.SEVKorrespondentsWillBeUsedAsSpecifiedInCard;

            }

            //_CheckedListBoxUsers
            _CheckedListBoxUsers.Items.Clear();
            // One user is added already checked; several are added unchecked and at least one must
            // be ticked before OK is accepted.
            if (ShowDigitalSignatureUserSelection)
            {
                if (Users != null && Users.Length > 0)
                {
                    if (Users.Length == 1)
                    {
                        var itemIdx = this._CheckedListBoxUsers.Items.Add(Users[0]);
                        this._CheckedListBoxUsers.SetItemChecked(itemIdx, true);
 
                    }
                    else
                    {
                        this._CheckedListBoxUsers.Items.AddRange(Users);
                    }
                }
            }
            else
            {
                // The group is disabled and only shows UserForReadOnly as checked; FormClosing
                // leaves SelectedUsers untouched in this mode.
                this._GroupBoxDigitalSignatureUser.Enabled = false;
                var user = this.UserForReadOnly;
                if (user != null)
                {
                    var itemIdx = this._CheckedListBoxUsers.Items.Add(user);
                    this._CheckedListBoxUsers.SetItemChecked(itemIdx, true);
                }
            }
        }

        /// <summary>
        /// Only an OK close is checked; Cancel closes without validation. Both checks run, so a
        /// correspondent error icon and the missing-signer message can appear together, and either
        /// keeps the form open.
        /// </summary>
        private void SendToSEVForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                bool hasError = !(_ValidateCorrespondents());

                e.Cancel = hasError;

                // Stored on every OK attempt, including ones whose close is then cancelled.
                this.SendWithQueue = this._CheckBoxSendWithQueue.Checked;


                if (ShowDigitalSignatureUserSelection)
                {
                    var selUsersList = new List<UserHolder>();
                    // CheckedItems holds the UserHolder objects added in Load, so the cast always
                    // matches.
                    foreach (UserHolder item in this._CheckedListBoxUsers.CheckedItems)
                    {
                        selUsersList.Add(item);
                    }

                    if (selUsersList.Count == 0)
                    {
                        e.Cancel = true;
                        MessageBox.Show(this, Resource.SEVSelectDigitalSignAuthors,
                            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        this.SelectedUsers = selUsersList.ToArray();
                    }
                }
            }
        }
    }
}
