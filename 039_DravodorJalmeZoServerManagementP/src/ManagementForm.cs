/*
 * Hosts eight settings controls stacked in a table and acts as their shared properties form. On
 * activation it collects them into one array in table row order, gives each a reference back to
 * this form and activates it with the form's object holder. Dirty, SaveRoutine, SaveCompleted and
 * Shutdown run the base behaviour and then go on to every control in that array. The controls
 * report changes back through the IManagementHostForm members, each of which forwards to the base
 * class.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ManagementSettings;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    [Browsable(false)]
    [ToolboxItem(false)]
    internal partial class ManagementForm : BasePropertiesControl, IManagementHostForm
    {
        public static readonly string UniqueName = typeof(ManagementForm).FullName;

        public ManagementForm()
        {
            this.InitializeComponent();

            FontApplier.ApplyFont(this);

            _OriginalTableLayoutHeight = _TableLayoutPanel.Height;
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // The array is built here, not in the constructor, so it stays null until activation;
            // the Activated checks in the members below depend on that.
            _Controls = new IManagementSettingsControl[] { _SettingViewCardControl, 
                _SettingScanAndRecogControl,
                _HumanResourcesACLControl,
                _SettingCheckZipFiles,
                _FoldersManagementControl,
                _SettingQRCodes,
                _SettingGroupedViews,
                _SettingsForConvertingToPdfInWebClient
            };
            foreach (IManagementSettingsControl control in _Controls)
            {
                // HostForm is assigned before each control is activated, because controls such as
                // the privacy check box call back into it from their change handlers.
                control.HostForm = this;
                control.ActivateRoutine(base.ObjectHolder);
            }
        }

        /// <summary>
        /// Массив элементов управления настроек, реализующих IManagementSettingsControl
        /// </summary>
        private IManagementSettingsControl[] _Controls;

        public override bool Dirty
        {
            get {
                // The form is dirty when any child control is dirty and otherwise falls back to
                // the base state; before activation only the base state counts, because the array
                // does not exist yet.
                if (base.Activated)
                {
                    foreach (IManagementSettingsControl control in _Controls)
                    {
                        if (control.Dirty)
                            return true;
                    }
                }
                return base.Dirty; 
            }
        }

        public override void SaveCompleted()
        {
            base.SaveCompleted();
            // Before activation the array is null and the child controls have nothing to complete.
            if (!base.Activated)
                return;
            foreach (IManagementSettingsControl control in _Controls)
            {
                control.SaveCompleted();
            }
        }

        protected override void SaveRoutine()
        {
            base.SaveRoutine();
            // The base save runs first, and the children then save in array order once the form
            // has been activated.
            if (!base.Activated)
                return;
            foreach (IManagementSettingsControl control in _Controls)
            {
                control.SaveRoutine();
            }
        }

        public override void Shutdown()
        {
            base.Shutdown();
            // Without activation the array is null and the children were never activated, so there
            // is nothing to shut down.
            if (!base.Activated)
                return;
            foreach (IManagementSettingsControl control in _Controls)
            {
                control.Shutdown();
            }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

        #region IManagementHostForm Members
        /// <summary>
        /// The typed overloads let child controls report bool, int, string and string array
        /// changes; each one forwards to the generic base method for its value type.
        /// </summary>
        void IManagementHostForm.ProcessValueChanged(DS.TPropertyTag tag, bool oldValue, bool newValue)
        {
            base.ProcessValueChanged<bool>(tag, oldValue, newValue);
        }

        void IManagementHostForm.ProcessValueChanged(DS.TPropertyTag tag, int oldValue, int newValue)
        {
            base.ProcessValueChanged<int>(tag, oldValue, newValue);
        }

        void IManagementHostForm.ProcessValueChanged(DS.TPropertyTag tag, string[] oldValue, string[] newValue)
        {
            base.ProcessValueChanged<string>(tag, oldValue, newValue);
        }

        void IManagementHostForm.ProcessValueChanged(TPropertyTag tag, string oldValue, string newValue)
        {
            base.ProcessValueChanged<string>(tag, oldValue, newValue);
        }

        void IManagementHostForm.ProcessValueDeleted(TPropertyTag tag)
        {
            base.ProcessValueDeleted(tag);
        }

        /// <summary>
        /// Children call this from their change handlers; it raises the base dirty-changed event
        /// with empty arguments.
        /// </summary>
        public void RaiseDirtyChanged()
        {
            base.RaiseDirtyChanged(EventArgs.Empty);
        }

        #endregion
    }
}
