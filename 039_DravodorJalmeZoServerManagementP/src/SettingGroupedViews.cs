/*
 * Settings page with one checkbox showing whether the home folder category is, or inherits from,
 * the grouped view container category. ActivateRoutine reads that relation from the session's
 * categories manager, sets the checkbox and its baseline, and then subscribes the handler. The
 * handler marks the page dirty when the checkbox differs from the baseline. SaveRoutine adds or
 * removes the container as a parent category of the home folder, and SaveCompleted makes the
 * checkbox state the new baseline.
 */
using System;
using System.Windows.Forms;

using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Schema;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ManagementSettings;

using Dravodor.JalmeZo.ServerManagement.Plugin;

namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
    /// <summary>
    /// Hosted control for settings
    /// Grouped Views
    /// </summary>
    public partial class SettingGroupedViews: UserControl, IManagementSettingsControl
    {
        #region Variables

        /// <summary>
        /// True while the checkbox differs from _InitialValue; it is the only source of Dirty.
        /// </summary>
        private bool _DirtyEnabled;

        /// <summary>
        /// Replaced in ActivateRoutine by the category relation read from the session.
        /// </summary>
        private bool _InitialValue = true;

        /// <summary>
        /// Set in ActivateRoutine; SaveRoutine reaches the categories manager through it.
        /// </summary>
        private IObjectHolder _ObjectHolder;

        #endregion

        #region SettingGroupedViews

        /// <summary>
        /// SettingGroupedViews - Constructor
        /// </summary>
        public SettingGroupedViews() :
            base()
        {
            InitializeComponent();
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

                return false;
            }
        }

        /// <summary>
        /// ActivateRoutine
        /// </summary>
        public void ActivateRoutine(IObjectHolder objectHolder)
        {
            _ObjectHolder = objectHolder;
            bool contain = _ObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(
                HomeFolder.Category.ID, 
                GrouppedViewContainer.Category.OID
                );

            _InitialValue = _ContainTabGroupingcheckBox.Checked = contain;
            // Subscribed after the checkbox is set, so loading does not raise a change.
            _ContainTabGroupingcheckBox.CheckedChanged += _ContainTabGroupingcheckBox_CheckedChanged; 
        }

        /// <summary>
        /// ContainTabGroupingcheckBox_CheckedChanged
        /// </summary>
        private void _ContainTabGroupingcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            _DirtyEnabled = false;

            // Switching back to the baseline clears the flag.
            if (!_InitialValue.Equals(_ContainTabGroupingcheckBox.Checked))
            {
                _DirtyEnabled = true;
            }

            // Lets the host re-read Dirty after every toggle.
            this.HostForm.RaiseDirtyChanged();
        }

        /// <summary>
        /// SaveCompleted
        /// </summary>
        public void SaveCompleted()
        {
            _DirtyEnabled = false;
            _InitialValue = _ContainTabGroupingcheckBox.Checked;
        }

        /// <summary>
        /// SaveRoutine
        /// </summary>
        public void SaveRoutine()
        {
            if (!_DirtyEnabled)
                return;

            // A checked box appends the container as a parent category of the home folder, and an
            // unchecked box removes it; either call runs only when the box differs from the
            // baseline.
            if (_ContainTabGroupingcheckBox.Checked)
            {
                _ObjectHolder.Session.ObjectDataManager.CategoriesManager.AppendParentCategories(
                    HomeFolder.Category.ID,
                    new DS.OID[]  { GrouppedViewContainer.Category.OID }   
                );
            }
            else
            {
                _ObjectHolder.Session.ObjectDataManager.CategoriesManager.RemoveParentCategories(
                    HomeFolder.Category.ID,
                    new DS.OID[] { GrouppedViewContainer.Category.OID }
                );
            }
        }

        /// <summary>
        /// Shutdown
        /// </summary>
        public void Shutdown()
        {
            // Detaches the handler attached in ActivateRoutine.
            _ContainTabGroupingcheckBox.CheckedChanged -= _ContainTabGroupingcheckBox_CheckedChanged;
        }

        #endregion
    }
}
