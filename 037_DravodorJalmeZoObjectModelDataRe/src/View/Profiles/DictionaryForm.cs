/*
 * A property page, hidden from the designer toolbox, that shows and edits the session's globally
 * default profile through a drop-down list. On activation only the current default is put into the
 * list. The full set of profiles is fetched from the session's profiles manager each time the list
 * is opened. Choosing an entry copies its Id into the combo box Tag and reports the change through
 * the base class under a fixed label. A NotSupportedException from the profiles manager disables
 * the whole page.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Profiles {

    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    class DictionaryForm : BasePropertiesControl
    {
        public const string UniqueName = "{18E1A3B6-9EE4-4429-9FFB-24031D0C6625}";

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _ComboBox;
        private System.Windows.Forms.GroupBox groupBox1;

        public DictionaryForm()
        {
            InitializeComponent();
        }

        #region COmponent Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DictionaryForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._ComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._ComboBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _ComboBox
            // 
            resources.ApplyResources(this._ComboBox, "_ComboBox");
            this._ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBox.FormattingEnabled = true;
            this._ComboBox.Name = "_ComboBox";
            this._ComboBox.Sorted = true;
            this._ComboBox.DropDown += new System.EventHandler(this._ComboBox_DropDown);
            this._ComboBox.SelectedIndexChanged += new System.EventHandler(this._ComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = DocumentCard.Resources.A;
            this.label1.Name = "label1";
            // 
            // DictionaryForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBox1);
            this.Name = "DictionaryForm";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
  

        protected override string FormUniqueName {
            get { return DictionaryForm.UniqueName; }
        }

        protected override string FormText {
            get { return View.Profiles.Resources.DictionaryFormName; }
        }

        protected override void ActivateRoutine() {
            base.ActivateRoutine();
            try {
                ProfileInfo defaultProfile = this.ObjectHolder.Session.ProfilesManager.DefaultProfile;
                if(defaultProfile != null) {
                    this._ComboBox.Items.Add(defaultProfile);
                    // Selecting index 0 raises SelectedIndexChanged, so loading the page already
                    // writes the Id into Tag and reports it as a value change.
                    this._ComboBox.SelectedIndex = 0;
                }
                this.Enabled = true;
            } catch(NotSupportedException) {
                this.Enabled = false;
            }
        }

        private void _ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProfileInfo pi = (ProfileInfo)_ComboBox.SelectedItem;
            _ComboBox.Tag = pi.Id;
            this.ProcessOIDValueChanged(_ComboBox, "Globally default profile");
        }

        public override bool DeleteAllowed {
            get {
                return false;
            }
        }

        private void _ComboBox_DropDown(object sender, EventArgs e) {
            ProfileInfo[] profiles = null;
            profiles = this.ObjectHolder.Session.ProfilesManager.Profiles;
            ProfileInfo defaultProfile = this.ObjectHolder.Session.ProfilesManager.DefaultProfile;
            // The list is cleared and refilled on every open, so it follows the profiles manager's
            // current list. The entry whose Id matches the default is reselected, comparing by Id
            // rather than by object identity.
            this._ComboBox.Items.Clear();
            for(int i = 0; i < profiles.Length; i++) {
                this._ComboBox.Items.Add(profiles[i]);
                if(defaultProfile != null && OID.Equals(defaultProfile.Id, profiles[i].Id)) {
                    this._ComboBox.SelectedItem = profiles[i];
                    this._ComboBox.Tag = profiles[i].Id;
                }
            }
        }
    }
}
