/*
 * A settings page for two route counts kept in the session's user settings. Initialize loads both
 * values and only then attaches the ValueChanged handlers, so loading does not mark the page
 * dirty. Later edits set Dirty and raise the change notice. SaveChanges writes the values back as
 * integers and saves. RoutesControlInfo registers the page with the global settings host.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.Routes
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class RoutesControl : BaseGlobalSettingsControl
    {
        public RoutesControl()
        {
            InitializeComponent();
        }

        #region Base members

        public override void Initialize(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession jalmeZoSession)
        {
            // The session is kept for SaveChanges, which cannot run before this.
            _JalmeZoSession = jalmeZoSession;

            base.Initialize(jalmeZoSession);

            // A stored value below the designer minimum of 5, or above the maximum, makes
            // NumericUpDown throw ArgumentOutOfRangeException.
            _NumberOfRoutesNumeric.Value = _JalmeZoSession.UserSettingsManager.Settings.NumberOfRoutes;
            _NumberOfHiddenRoutesNumeric.Value = _JalmeZoSession.UserSettingsManager.Settings.NumberOfHiddenRoutes;
            // The handlers are attached after the values are loaded; calling Initialize again
            // would attach them a second time.
            _NumberOfHiddenRoutesNumeric.ValueChanged += new EventHandler(_NumberOfHiddenRoutesNumeric_ValueChanged);
            _NumberOfRoutesNumeric.ValueChanged += new EventHandler(_NumberOfRoutesNumeric_ValueChanged);
        }

        void _NumberOfHiddenRoutesNumeric_ValueChanged(object sender, EventArgs e)
        {
            Dirty = true;
            _FireDirtyChanged();
        }
        void _NumberOfRoutesNumeric_ValueChanged(object sender, EventArgs e)
        {
            Dirty = true;
            _FireDirtyChanged();
        }

        /// <summary>
        /// Both counts go back to 5, the minimum. After Initialize, this raises ValueChanged and
        /// marks the page dirty if a value differed.
        /// </summary>
        public override void ResetToDefault()
        {
            base.ResetToDefault();
            _NumberOfRoutesNumeric.Value = (decimal)5;
            _NumberOfHiddenRoutesNumeric.Value = (decimal)5;
        }

        public override void SaveChanges()
        {
            // The cast to int drops any fractional part of the decimal value.
            _JalmeZoSession.UserSettingsManager.Settings.NumberOfRoutes = (int)_NumberOfRoutesNumeric.Value;
            _JalmeZoSession.UserSettingsManager.Settings.NumberOfHiddenRoutes = (int)_NumberOfHiddenRoutesNumeric.Value;
            _JalmeZoSession.UserSettingsManager.SaveSettings();
            base.SaveChanges();
        }

        public override System.Windows.Forms.Control SettingsControl
        {
            get 
            {
                return this;
            }
        }

        #endregion
    }

    /// <summary>
    /// Registers RoutesControl under its type's full name; the description repeats the display
    /// name.
    /// </summary>
    class RoutesControlInfo : IGlobalSettingsInfo
    {
        #region IGlobalSettingsInfo Members

        public string UniqueName
        {
            get
            {
                return typeof(RoutesControl).FullName;
            }
        }

        public string DisplayName
        {
            get
            {
                return Resources.DisplayName;
            }
        }

        public string Description
        {
            get
            {
                return Resources.DisplayName;
            }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get
            {
                return ((Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority) 2000);
            }
        }

        public System.Drawing.Image Image
        {
            get
            {
                return global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.image_Routes;
            }
        }

        public IGlobalSettingsControl CreateInstance()
        {
            return new RoutesControl();
        }

		#endregion
	}
}
