/*
 * Shows two checkboxes for route-point notification settings: one enables notifications and one
 * disables the feature for all. ActivateRoutine reads both values from the object holder, keeps
 * them as baselines, sets the boxes and then attaches handlers. Each toggle sends the host the
 * attribute tag, the baseline and the current value through ProcessValueChanged. SaveRoutine
 * writes nothing and Dirty is always false, so saving these values rests with the host's handling
 * of those notices. SaveCompleted moves the baselines to the current box states, and Shutdown
 * detaches the handlers and resets the baselines to false.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Management.RoutingManagement
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Notifications;
    using Dravodor.JalmeZo.ObjectModel.Data;

    internal class PointNotificationControl : UserControl, IRouteManagementSettingsControl
    {
        /// <summary>
        /// Baselines as last loaded or saved, passed to the host as the old value on each toggle.
        /// </summary>
        bool _EnableNotifications;
        bool _DisableNotificationsFeatureForAll;

        private IContainer components;
        private GroupBox _GroupBoxPointNotifications;
        private PictureBox _PictureBoxWorkflowNotifs;
        private LinkLabel _LinkLabelEnableNotifications;
        private CheckBox _EnableNotificationsСheckBox;
        private CheckBox _DisableNotificationsForAllCheckBox;

        public PointNotificationControl()
        {
            this.InitializeComponent();

            // The link label is hidden once the designer has created it.
            this._LinkLabelEnableNotifications.Visible = false;
        }

        public IRouteManagementHostForm HostForm { get; set; }

        public void ActivateRoutine(IObjectHolder objectHolder)
        {
            // Reset first, so a null or missing attribute loads as unchecked.
            this._EnableNotifications = false;
            this._DisableNotificationsFeatureForAll = false;

            var prop = objectHolder[RoutePointNotificationSettings.Attributes.EnableNotificationsByRoutePoints.Tag];
            if (prop != null && prop.Exists)
            {
                this._EnableNotifications = prop.BoolValue;
            }

            var prop1 = objectHolder[RoutePointNotificationSettings.Attributes.DisableNotificationsByRoutePointsFeature.Tag];
            if (prop1 != null && prop1.Exists)
            {
                this._DisableNotificationsFeatureForAll = prop1.BoolValue;
            }

            // The boxes are set before the handlers are attached, so loading sends no change
            // notices.
            this._EnableNotificationsСheckBox.Checked = this._EnableNotifications;
            this._DisableNotificationsForAllCheckBox.Checked = this._DisableNotificationsFeatureForAll;

            this._EnableNotificationsСheckBox.CheckedChanged += _EnableNotificationsСheckBox_CheckedChanged;
            this._DisableNotificationsForAllCheckBox.CheckedChanged += _DisableNotificationsForAllCheckBox_CheckedChanged;
        }

        public bool Dirty
        {
            get
            {
                // Changes reach the host through ProcessValueChanged rather than through this
                // flag.
                return false;
            }
        }

        void _EnableNotificationsСheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // For example, baseline true and box now unchecked sends the tag with true and false.
            HostForm.ProcessValueChanged(RoutePointNotificationSettings.Attributes.EnableNotificationsByRoutePoints.Tag, _EnableNotifications, _EnableNotificationsСheckBox.Checked);
        }

        void _DisableNotificationsForAllCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            HostForm.ProcessValueChanged(RoutePointNotificationSettings.Attributes.DisableNotificationsByRoutePointsFeature.Tag, _DisableNotificationsFeatureForAll, _DisableNotificationsForAllCheckBox.Checked);
        }

        public void SaveCompleted()
        {
            // Later toggles are compared against the values just saved.
            this._EnableNotifications = _EnableNotificationsСheckBox.Checked;
            this._DisableNotificationsFeatureForAll = _DisableNotificationsForAllCheckBox.Checked;
        }

        public void SaveRoutine()
        {
        }

        /// <summary>
        /// Besides detaching handlers, the baselines are reset; the next ActivateRoutine reloads
        /// them anyway.
        /// </summary>
        public void Shutdown()
        {
            this._EnableNotificationsСheckBox.CheckedChanged -= _EnableNotificationsСheckBox_CheckedChanged;
            this._DisableNotificationsForAllCheckBox.CheckedChanged -= _DisableNotificationsForAllCheckBox_CheckedChanged;

            this._EnableNotifications = false;
            this._DisableNotificationsFeatureForAll = false;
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
        /// Designer layout: both checkboxes, the picture and the link label sit in one group box,
        /// with texts and positions taken from resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PointNotificationControl));
            this._GroupBoxPointNotifications = new GroupBox();
            this._DisableNotificationsForAllCheckBox = new CheckBox();
            this._PictureBoxWorkflowNotifs = new PictureBox();
            this._LinkLabelEnableNotifications = new LinkLabel();
            this._EnableNotificationsСheckBox = new CheckBox();
            this._GroupBoxPointNotifications.SuspendLayout();
            ((ISupportInitialize)(this._PictureBoxWorkflowNotifs)).BeginInit();
            this.SuspendLayout();
            //
            // _GroupBoxPointNotifications
            //
            resources.ApplyResources(this._GroupBoxPointNotifications, "_GroupBoxPointNotifications");
            this._GroupBoxPointNotifications.Controls.Add(this._DisableNotificationsForAllCheckBox);
            this._GroupBoxPointNotifications.Controls.Add(this._PictureBoxWorkflowNotifs);
            this._GroupBoxPointNotifications.Controls.Add(this._LinkLabelEnableNotifications);
            this._GroupBoxPointNotifications.Controls.Add(this._EnableNotificationsСheckBox);
            this._GroupBoxPointNotifications.Name = "_GroupBoxPointNotifications";
            this._GroupBoxPointNotifications.TabStop = false;
            //
            // _DisableNotificationsForAllCheckBox
            //
            resources.ApplyResources(this._DisableNotificationsForAllCheckBox, "_DisableNotificationsForAllCheckBox");
            this._DisableNotificationsForAllCheckBox.Name = "_DisableNotificationsForAllCheckBox";
            this._DisableNotificationsForAllCheckBox.UseVisualStyleBackColor = true;
            //
            // _PictureBoxWorkflowNotifs
            //
            resources.ApplyResources(this._PictureBoxWorkflowNotifs, "_PictureBoxWorkflowNotifs");
            this._PictureBoxWorkflowNotifs.Image = Dravodor.JalmeZo.EDMS.Plugins.Properties.Resources.alarmclock;
            this._PictureBoxWorkflowNotifs.Name = "_PictureBoxWorkflowNotifs";
            this._PictureBoxWorkflowNotifs.TabStop = false;
            //
            // _LinkLabelEnableNotifications
            //
            resources.ApplyResources(this._LinkLabelEnableNotifications, "_LinkLabelEnableNotifications");
            this._LinkLabelEnableNotifications.Name = "_LinkLabelEnableNotifications";
            this._LinkLabelEnableNotifications.TabStop = true;
            //
            // _EnableNotificationsСheckBox
            //
            resources.ApplyResources(this._EnableNotificationsСheckBox, "_EnableNotificationsСheckBox");
            this._EnableNotificationsСheckBox.Name = "_EnableNotificationsСheckBox";
            this._EnableNotificationsСheckBox.UseVisualStyleBackColor = true;
            //
            // PointNotificationControl
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._GroupBoxPointNotifications);
            this.Name = "PointNotificationControl";
            this._GroupBoxPointNotifications.ResumeLayout(false);
            this._GroupBoxPointNotifications.PerformLayout();
            ((ISupportInitialize)(this._PictureBoxWorkflowNotifs)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
