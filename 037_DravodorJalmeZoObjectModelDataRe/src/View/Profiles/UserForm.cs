/*
 * A property page for one user object that shows and edits that user's default profile through a
 * drop-down list. Activation loads only the current default, asking the session's profiles manager
 * for the defaults of a one-element Id array. Opening the list fetches the profiles available to
 * that user and reselects the default by Id. A NotSupportedException from the manager disables the
 * page and is remembered in a flag. The page also stays disabled while the object is new, until
 * SaveCompleted re-enables it. The delete-object standard action is hidden on this page.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Profiles {

    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    class UserForm : BasePropertiesControl
    {
        public const string UniqueName = "{06DE6E39-1342-4adc-B3B2-E91E10B1C340}";

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _ComboBox;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Set by ActivateRoutine when the profiles manager throws NotSupportedException;
        /// SaveCompleted reads it to decide whether to re-enable the page.
        /// </summary>
        private bool _profilesNotSupported;

        public UserForm()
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserForm));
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
            // UserForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBox1);
            this.Name = "UserForm";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
  

        protected override string FormUniqueName {
            get { return UserForm.UniqueName; }
        }

        protected override string FormText {
            get { return View.Profiles.Resources.UserFormName; }
        }

        protected override void ActivateRoutine() {
            base.ActivateRoutine();
            this._profilesNotSupported = false;
            try {
                // The manager takes an array of user Ids and answers per Id; index 0 is the answer
                // for this single user.
                ProfileInfo defaultProfile = this.ObjectHolder.Session.ProfilesManager.GetDefaultUserProfile(new DS.OID[] { this.ObjectHolder.Id })[0];
                if(defaultProfile != null) {
                    this._ComboBox.Items.Add(defaultProfile);
                    this._ComboBox.SelectedIndex = 0;
                }
                this.Enabled = true;
            } catch(NotSupportedException) {
                this._profilesNotSupported = true;
                this.Enabled = false;
            } finally {
                // Runs on both paths, so a new, unsaved object keeps the page disabled. For
                // example, with profiles supported and IsNew true this gives true & false, and
                // Enabled stays false until SaveCompleted.
                this.Enabled &= !IsNew;
            }
        }

        private void _ComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            ProfileInfo pi = (ProfileInfo) this._ComboBox.SelectedItem;
            this._ComboBox.Tag = pi.Id;
            this.ProcessOIDValueChanged(this._ComboBox, "Default profile");
        }        

        private void _ComboBox_DropDown(object sender, EventArgs e) {
            ProfileInfo[] profiles = null;
            profiles = this.ObjectHolder.Session.ProfilesManager.GetAvailableUserProfiles(this.ObjectHolder.Id);
            ProfileInfo defaultProfile = this.ObjectHolder.Session.ProfilesManager.GetDefaultUserProfile(new DS.OID[] { this.ObjectHolder.Id })[0];
            this._ComboBox.Items.Clear();
            for(int i = 0; i < profiles.Length; i++) {
                this._ComboBox.Items.Add(profiles[i]);
                if(defaultProfile != null && OID.Equals(defaultProfile.Id, profiles[i].Id)) {
                    this._ComboBox.SelectedItem = profiles[i];
                    this._ComboBox.Tag = profiles[i].Id;
                }
            }
        }

        /// <summary>
        /// After a save the page is re-enabled when profiles are supported, which lifts the IsNew restriction set in
        /// ActivateRoutine.
        /// </summary>
        public override void SaveCompleted() {
            base.SaveCompleted();
            this.Enabled = !this._profilesNotSupported;
        }

        protected override string[] StandardActionNamesToHide {
            get {
                return new string[] { Plugins.StandardActionNames.ActionDeleteObject };
            }
        }
    }
}
