/*
 * Shows one check box that stands for privacy protection of personal data and maps it to access
 * control entries on the server. ActivateRoutine reads the current state through the session's
 * access control manager into both the box and a baseline value, then attaches the change handler.
 * Each toggle compares the box with that baseline, sets the dirty flag and notifies the host form.
 * SaveRoutine writes the box back through PrivacyProtectionEnabled only when dirty, and
 * SaveCompleted makes the saved value the new baseline. HostForm must be set before the first
 * toggle, since the handler calls it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ManagementSettings;

namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    internal partial class HumanResourcesACLControl : UserControl, IManagementSettingsControl
    {
        public HumanResourcesACLControl()
        {
            this.InitializeComponent();
        }

        # region IPropertiesControl Implementation

        private bool _Dirty;
        private IManager _Acc;
        private bool _InitialValue;

        public bool Dirty
        {
            get { return _Dirty; }
        }

        public void ActivateRoutine(IObjectHolder objectHolder)
        {
            _Acc = objectHolder.Session.ObjectDataManager.AccessControlManager;

            // The box and the baseline are set before the handler is attached, so loading the
            // stored state neither marks the control dirty nor calls the host form.
            _AllowReadCheckBox.Checked =
                _InitialValue =
                PrivacyProtectionEnabled;
            _AllowReadCheckBox.CheckedChanged += new EventHandler(_AllowReadCheckBox_CheckedChanged);
        }

        private void _AllowReadCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Dirty is worked out again on each change: checking and then unchecking the box
            // brings it back to false, because the value again equals the baseline.
            _Dirty = false;
            if (!_InitialValue.Equals(_AllowReadCheckBox.Checked))
            {
                _Dirty = true;
            }
            this.HostForm.RaiseDirtyChanged();
        }

        /// <summary>
        /// Protection counts as enabled only when no protected category grants Read to the actors
        /// dictionary object; with four categories and one of them allowing Read, the getter
        /// returns false and the box starts unchecked.
        /// </summary>
        private bool PrivacyProtectionEnabled
        {
            get
            {
                for (int index = 0; index < PROTECTED_CATEGORIES.Length; index++)
                {
                    if (_Acc.GetACL(PROTECTED_CATEGORIES[index], ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID).Read == PermissionState.Allowed)
                    {
                        return false;
                    }
                }
                return true;
            }
            set
            {
                // Enabling removes the actors dictionary entry from every category; disabling
                // grants Read only where it is not already allowed, so categories that already
                // allow it are not written again.
                if (value)
                {
                    for (int index = 0; index < PROTECTED_CATEGORIES.Length; index++)
                    {
                        _Acc.RemoveActor(PROTECTED_CATEGORIES[index], ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID);
                    }
                }
                else
                {
                    for (int index = 0; index < PROTECTED_CATEGORIES.Length; index++)
                    {
                        if (_Acc.GetACL(PROTECTED_CATEGORIES[index], ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID).Read != PermissionState.Allowed)
                        {
                            ACL acl = new ACL();
                            acl.Read = PermissionState.Allowed;
                            // The field mask limits the write to the Read permission, so the other
                            // permissions on the entry are not set by this call.
                            ACL.Fields fields = ACL.Fields.Read;
                            _Acc.SetACL(PROTECTED_CATEGORIES[index], ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, acl, fields);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Список категорий, попадающих под защиту личных данных
        /// </summary>
        private static OID[] PROTECTED_CATEGORIES = new OID[] {
            ExternalModules.BusinessLogic.Schema.Human.Category.OID,
            ExternalModules.BusinessLogic.Schema.Contacts.Category.OID,
            ApplicationServer.Messaging.Schema.UserAddress.Category.OID,
            ApplicationServer.AccessControl.Schema.UserWithActingActors.Category.ID
        };

        public void SaveCompleted()
        {
            _Dirty = false;
            _InitialValue = _AllowReadCheckBox.Checked;
        }

        public void SaveRoutine()
        {
            if (!_Dirty)
                return;
            PrivacyProtectionEnabled = _AllowReadCheckBox.Checked;
        }

        public void Shutdown()
        {
            _AllowReadCheckBox.CheckedChanged -= new EventHandler(_AllowReadCheckBox_CheckedChanged);
        }

        # endregion

        public IManagementHostForm HostForm { get; set; }
    }
}
