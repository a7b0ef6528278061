/*
 * Settings page that edits two properties of the held object: whether zip archives are checked,
 * and a maximum size shown as a number plus a unit of KB, MB or GB. ActivateRoutine loads both
 * values, splits the stored size into number and unit, and only then subscribes the change
 * handlers. Each handler compares the current input with the loaded baseline and asks the host
 * form to re-read Dirty. SaveRoutine writes both properties back in one call, SaveCompleted makes
 * the current input the new baseline, and Shutdown removes the handlers that ActivateRoutine
 * added.
 */
using System;
using System.Windows.Forms;

using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ObjectModel.Data;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ManagementSettings;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ServerLibraries.Attributes;
using Dravodor.JalmeZo.ServerManagement.Plugin;

namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    /// <summary>
    /// Hosted control for settings
    /// Check Zip Files
    /// </summary>
    internal partial class SettingCheckZipFiles: UserControl, IManagementSettingsControl
    {
        #region Variables

        /// <summary>
        /// True while the checkbox differs from _InitialValue; on its own this makes Dirty true.
        /// </summary>
        private bool _DirtyEnabled;
        /// <summary>
        /// True while the size, converted back to bytes, differs from _InitialMaxValue; Dirty
        /// counts it only while checking is enabled.
        /// </summary>
        private bool _Dirty;

        /// <summary>
        /// Checkbox baseline, set in ActivateRoutine and moved forward by SaveCompleted.
        /// </summary>
        private bool _InitialValue;
        /// <summary>
        /// Size baseline in bytes, the same unit the property is read and written in.
        /// </summary>
        private long _InitialMaxValue;

        /// <summary>
        /// Set in ActivateRoutine; SaveRoutine dereferences it, so activation must come before any
        /// save.
        /// </summary>
        private IObjectHolder _ObjectHolder;

        #endregion

        #region SettingnCheckZipFiles

        /// <summary>
        /// SettingnCheckZipFiles - Constructor
        /// </summary>
        public SettingCheckZipFiles() :
            base()
        {
            InitializeComponent();
        }

        #endregion

        #region _InitializeSizeComboBox

        /// <summary>
        /// _InitializeSizeComboBox
        /// </summary>
        private void _InitializeSizeComboBox()
        {
            // The item order must match the unit exponent: index 0, 1 and 2 stand for 1024^1,
            // 1024^2 and 1024^3 in _SetDirty, SaveRoutine and SaveCompleted.
            _SizeComboBox.Items.Add(Resources.KbText);
            _SizeComboBox.Items.Add(Resources.MbText);
            _SizeComboBox.Items.Add(Resources.GbText);
            _SizeComboBox.SelectedIndex = 0;
        }

        #endregion

        #region ISettingsControl Members

        /// <summary>
        /// HostForm
        /// </summary>
        public IManagementHostForm HostForm
        {
            get;
            set;
        }

        /// <summary>
        /// Dirty
        /// </summary>
        public bool Dirty
        {
            get
            {
                if (_DirtyEnabled)
                    return true;

                // A size change alone is ignored while checking is switched off.
                if (_EnableCheckingCheckBox.Checked)
                {
                    if (_Dirty)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// ActivateRoutine
        /// </summary>
        public void ActivateRoutine(IObjectHolder objectHolder)
        {
            _InitializeSizeComboBox();

            _ObjectHolder = objectHolder;

            _Dirty = false;

            IObjectPropertyHolder cprop = objectHolder[CheckZipArchive.Tag];
            if (cprop != null && cprop.Exists)
            {
                // The checkbox is set before the handlers are subscribed, so loading does not
                // count as a change.
                _InitialValue = _EnableCheckingCheckBox.Checked = cprop.BoolValue;
            }

            IObjectPropertyHolder sprop = objectHolder[MaximumSizeZipArchiveChecked.Tag];
            if (sprop != null && sprop.Exists)
            {
                _InitialMaxValue = sprop.LongValue;
                // The stored value is in bytes; integer division truncates, so 1500 bytes becomes
                // 1 KB.
                long sizeInKilobytes = _InitialMaxValue / 1024;

                // Picks the smallest unit that brings the number below 1024. For example,
                // 5,242,880 bytes is 5120 KB, which is not below 1024, so it becomes 5 MB with
                // index 1.
                if (sizeInKilobytes < 1024)
                {
                    _ValueNumericUpDown.Value = sizeInKilobytes;
                    _SizeComboBox.SelectedIndex = 0;
                }
                else
                {
                    long sizeInMegabytes = sizeInKilobytes / 1024;

                    if (sizeInMegabytes < 1024)
                    {
                        _ValueNumericUpDown.Value = sizeInMegabytes;
                        _SizeComboBox.SelectedIndex = 1;
                    }
                    else
                    {
                        long sizeInGygabytes = sizeInMegabytes / 1024;

                        // Sizes of 1024 GB or more match no branch, which leaves the number and
                        // unit as the control already shows them.
                        if (sizeInGygabytes < 1024)
                        {
                            _ValueNumericUpDown.Value = sizeInGygabytes;
                            _SizeComboBox.SelectedIndex = 2;
                        }
                    }
                }
            }

            // Subscribed only after the loaded values are in place, so filling the controls does
            // not mark the page dirty.
            _EnableCheckingCheckBox.CheckedChanged += _EnableCheckingCheckBox_CheckedChanged;
            _ValueNumericUpDown.ValueChanged += _ValueNumericUpDown_ValueChanged;
            _SizeComboBox.SelectedValueChanged += _SizeComboBox_SelectedValueChanged;

            // Brings the enabled state of the size inputs into line with the loaded checkbox.
            _SetControlState();
        }

        /// <summary>
        /// SizeComboBox_SelectedValueChanged
        /// </summary>
        private void _SizeComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            _SetDirty();
        }

        /// <summary>
        /// ValueNumericUpDown_ValueChanged
        /// </summary>
        private void _ValueNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            _SetDirty();
        }

        /// <summary>
        /// _SetDirty
        /// </summary>
        private void _SetDirty()
        {
            _Dirty = false;

            // Converts back to bytes as number × 1024^(index+1). For example, 5 with index 1 gives
            // 5 × 1,048,576 = 5,242,880. The decimal cast truncates, and Math.Pow is exact for
            // these powers.
            long value = (long)(_ValueNumericUpDown.Value) * (long)Math.Pow(1024, _SizeComboBox.SelectedIndex + 1);

            if (_InitialMaxValue != value)
            {
                _Dirty = true;
            }

            // Raised after every edit, even if the flag did not change, so the host always
            // re-reads Dirty.
            this.HostForm.RaiseDirtyChanged();
        }

        /// <summary>
        /// EnableCheckingCheckBox_CheckedChanged
        /// </summary>
        private void _EnableCheckingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _DirtyEnabled = false;

            // Comparing with the baseline means that switching the box back clears the flag.
            if (!_InitialValue.Equals(_EnableCheckingCheckBox.Checked))
            {
                _DirtyEnabled = true;
            }

            this.HostForm.RaiseDirtyChanged();

            // Disables the size inputs whenever checking is switched off.
            _SetControlState();
        }

        /// <summary>
        /// _SetControlState
        /// </summary>
        private void _SetControlState()
        {
            _SizeComboBox.Enabled = _ValueNumericUpDown.Enabled = _EnableCheckingCheckBox.Checked;
        }

        /// <summary>
        /// SaveCompleted
        /// </summary>
        public void SaveCompleted()
        {
            _Dirty = false;
            _DirtyEnabled = false;
            _InitialValue = _EnableCheckingCheckBox.Checked;
            // Uses the same byte conversion as _SetDirty, so the next comparison starts from what
            // was just saved.
            _InitialMaxValue = (long)(_ValueNumericUpDown.Value) * (long)Math.Pow(1024, _SizeComboBox.SelectedIndex + 1);
        }

        /// <summary>
        /// SaveRoutine
        /// </summary>
        public void SaveRoutine()
        {
            if (!_Dirty && !_DirtyEnabled)
                return;

            long maxValue = (long)(_ValueNumericUpDown.Value) * (long)Math.Pow(1024, _SizeComboBox.SelectedIndex + 1);

            // Both properties are written together, even when only one of them changed.
            _ObjectHolder.Session.ObjectDataManager.SetProperties(
                _ObjectHolder.Id,
                new DS.ObjectProperty[] 
                {
                    ObjectPropertyBuilder.Create(_EnableCheckingCheckBox.Checked, CheckZipArchive.Tag),
                    ObjectPropertyBuilder.Create(maxValue, MaximumSizeZipArchiveChecked.Tag)
                }
            );
        }

        /// <summary>
        /// Shutdown
        /// </summary>
        public void Shutdown()
        {
            // Detaches exactly the three handlers attached in ActivateRoutine.
            _EnableCheckingCheckBox.CheckedChanged -= _EnableCheckingCheckBox_CheckedChanged;
            _ValueNumericUpDown.ValueChanged -= _ValueNumericUpDown_ValueChanged;
            _SizeComboBox.SelectedValueChanged -= _SizeComboBox_SelectedValueChanged;
        }

        #endregion
    }
}
