/*
 * Shows one checkbox for a boolean property of the routes root object and writes it back when it
 * changes. ActivateRoutine reads the property through the session, keeps it as a baseline and
 * checks the box to match. Only then does it subscribe to the box, so each toggle after loading
 * asks the host form to re-check dirtiness. Dirty and SaveRoutine both compare the box against the
 * baseline, and SaveCompleted moves the baseline to the box, so the host should call SaveCompleted
 * after a successful SaveRoutine. Shutdown removes the one handler that ActivateRoutine added.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows.Forms;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

    internal class GroupRoutsRestrictionsControl : UserControl, IRouteManagementSettingsControl
    {
        /// <summary>
        /// Value last loaded or saved; Dirty and SaveRoutine compare the checkbox against it.
        /// </summary>
        private bool _EnabledRestrictionsRoute;

        /// <summary>
        /// Set in ActivateRoutine, so SaveRoutine and the help link need ActivateRoutine to have
        /// run first.
        /// </summary>
        private IJalmeZoSession _Session;

        private IContainer components;
        private GroupBox _GroupBoxPersonalRoutsPolicy;
        private PictureBox _PictureBoxWorkflowNotifs;
        private LinkLabel _LinkLabelEnablePersonalRoutsPolicy;
        private Label _LabelPersonalRoutsPolicy;
        private CheckBox _EnabledPersonalRoutesPoliceCheckBox;

        public GroupRoutsRestrictionsControl()
        {
            InitializeComponent();
        }

        public IRouteManagementHostForm HostForm { get; set; }

        public void ActivateRoutine(IObjectHolder objectHolder)
        {
            // Reset first, so a missing property loads as unchecked rather than keeping an earlier
            // value.
            _EnabledRestrictionsRoute = false;

            _Session = ((ISessionHolder)objectHolder).Session;

            // Only one tag is requested, so index 0 is the result for that tag.
            var prop = _Session.GetObjectProperties(RoutesRoot.OID, new[] { RoutesRoot.Attributes.PersonalWorkflowsOperators.Tag });

            if (prop[0].Exists)
            {
                _EnabledRestrictionsRoute = prop[0].Property.GetbVal();
            }

            // The box is set before the handler is attached, so loading it does not report a dirty
            // change.
            _EnabledPersonalRoutesPoliceCheckBox.Checked = _EnabledRestrictionsRoute;
            _EnabledPersonalRoutesPoliceCheckBox.CheckedChanged += _EnabledPersonalRoutesPoliceCheckBox_CheckedChanged;
        }

        void _EnabledPersonalRoutesPoliceCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            HostForm.RaiseDirtyChanged();
        }

        public bool Dirty
        {
            get
            {
                // For example, loaded true and box now unchecked gives result false, so Dirty is
                // true.
                bool result = (_EnabledPersonalRoutesPoliceCheckBox.Checked == _EnabledRestrictionsRoute);

                return !result;
            }
        }

        public void SaveCompleted()
        {
            // Without this, Dirty would stay true after saving and the next SaveRoutine would
            // write the same value again.
            _EnabledRestrictionsRoute = _EnabledPersonalRoutesPoliceCheckBox.Checked;
        }

        public void SaveRoutine()
        {
            // When the box still matches the baseline, nothing is sent to the server.
            if (_EnabledPersonalRoutesPoliceCheckBox.Checked != _EnabledRestrictionsRoute)
            {
                var prop = ObjectPropertyBuilder.Create(_EnabledPersonalRoutesPoliceCheckBox.Checked, RoutesRoot.Attributes.PersonalWorkflowsOperators.Tag);

                _Session.ObjectDataManager.SetProperties(RoutesRoot.OID, new[] { prop });
            }
        }

        public void Shutdown()
        {
            _EnabledPersonalRoutesPoliceCheckBox.CheckedChanged -= _EnabledPersonalRoutesPoliceCheckBox_CheckedChanged;
        }

        private void _LinkLabelEnableRemoveRoutesPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Looks up a help topic URL by its identifier; an empty URL opens nothing, and any
                // exception from the lookup or from starting the process is ignored.
                string url = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser.HelpManager.GetHelpUrl("000000006AB07DD2C79F44F99A9F9E26FC5007EB", this._Session);
                if (!String.IsNullOrEmpty(url))
                {
                    Process.Start(url);
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the checkbox, picture, link label and label sit in one group box, with
        /// texts and positions taken from resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GroupRoutsRestrictionsControl));
            this._GroupBoxPersonalRoutsPolicy = new GroupBox();
            this._EnabledPersonalRoutesPoliceCheckBox = new CheckBox();
            this._PictureBoxWorkflowNotifs = new PictureBox();
            this._LinkLabelEnablePersonalRoutsPolicy = new LinkLabel();
            this._LabelPersonalRoutsPolicy = new Label();
            this._GroupBoxPersonalRoutsPolicy.SuspendLayout();
            ((ISupportInitialize)(this._PictureBoxWorkflowNotifs)).BeginInit();
            this.SuspendLayout();
            //
            // _GroupBoxPersonalRoutsPolicy
            //
            resources.ApplyResources(this._GroupBoxPersonalRoutsPolicy, "_GroupBoxPersonalRoutsPolicy");
            this._GroupBoxPersonalRoutsPolicy.Controls.Add(this._EnabledPersonalRoutesPoliceCheckBox);
            this._GroupBoxPersonalRoutsPolicy.Controls.Add(this._PictureBoxWorkflowNotifs);
            this._GroupBoxPersonalRoutsPolicy.Controls.Add(this._LinkLabelEnablePersonalRoutsPolicy);
            this._GroupBoxPersonalRoutsPolicy.Controls.Add(this._LabelPersonalRoutsPolicy);
            this._GroupBoxPersonalRoutsPolicy.Name = "_GroupBoxPersonalRoutsPolicy";
            this._GroupBoxPersonalRoutsPolicy.TabStop = false;
            //
            // _EnabledPersonalRoutesPoliceCheckBox
            //
            resources.ApplyResources(this._EnabledPersonalRoutesPoliceCheckBox, "_EnabledPersonalRoutesPoliceCheckBox");
            this._EnabledPersonalRoutesPoliceCheckBox.Name = "_EnabledPersonalRoutesPoliceCheckBox";
            this._EnabledPersonalRoutesPoliceCheckBox.UseVisualStyleBackColor = true;
            //
            // _PictureBoxWorkflowNotifs
            //
            resources.ApplyResources(this._PictureBoxWorkflowNotifs, "_PictureBoxWorkflowNotifs");
            this._PictureBoxWorkflowNotifs.Image = Dravodor.JalmeZo.EDMS.Plugins.Properties.Resources.id_card_information;
            this._PictureBoxWorkflowNotifs.Name = "_PictureBoxWorkflowNotifs";
            this._PictureBoxWorkflowNotifs.TabStop = false;
            //
            // _LinkLabelEnablePersonalRoutsPolicy
            //
            resources.ApplyResources(this._LinkLabelEnablePersonalRoutsPolicy, "_LinkLabelEnablePersonalRoutsPolicy");
            this._LinkLabelEnablePersonalRoutsPolicy.Name = "_LinkLabelEnablePersonalRoutsPolicy";
            this._LinkLabelEnablePersonalRoutsPolicy.TabStop = true;
            this._LinkLabelEnablePersonalRoutsPolicy.LinkClicked += new LinkLabelLinkClickedEventHandler(this._LinkLabelEnableRemoveRoutesPolicy_LinkClicked);
            //
            // _LabelPersonalRoutsPolicy
            //
            resources.ApplyResources(this._LabelPersonalRoutsPolicy, "_LabelPersonalRoutsPolicy");
            this._LabelPersonalRoutsPolicy.Name = "_LabelPersonalRoutsPolicy";
            //
            // GroupRoutsRestrictionsControl
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxPersonalRoutsPolicy);
            this.Name = "GroupRoutsRestrictionsControl";
            this._GroupBoxPersonalRoutsPolicy.ResumeLayout(false);
            this._GroupBoxPersonalRoutsPolicy.PerformLayout();
            ((ISupportInitialize)(this._PictureBoxWorkflowNotifs)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
