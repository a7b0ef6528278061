/*
 * Provides the shared behaviour of global settings pages: keeping the session, tracking unsaved
 * changes and optionally disabling the page when there is no session. Subclasses override
 * SettingsControl and extend Initialize, ResetToDefault and SaveChanges. The Dirty setter raises
 * DirtyChanged so a host can react, and the base SaveChanges clears the flag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.Controls.AdditionalInformation;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings
{
    [ToolboxItem(false), Browsable(false)]
    public partial class BaseGlobalSettingsControl : UserControl, IGlobalSettingsControl
    {
        protected IJalmeZoSession _JalmeZoSession;

        private AdditionalInformationControlHelper _WarningControlHelper;

        public BaseGlobalSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A subclass returns true here to have Activate disable the page and show a warning when
        /// no session was supplied.
        /// </summary>
        protected virtual bool NeedValidateConnectionToServer
        {
            get
            {
                return false;
            }
        }

        public virtual void Initialize(IJalmeZoSession jalmeZoSession)
        {
            _JalmeZoSession = jalmeZoSession;
        }

        public virtual void Activate()
        {
            _ValidateConnectionToServer();
        }

        private void _ValidateConnectionToServer()
        {
            // The warning helper is created once, on first activation, on the parent of
            // SettingsControl. The base SettingsControl throws NotSupportedException, so a
            // subclass must override it before Activate runs.
            if (_WarningControlHelper == null)
            {
                _WarningControlHelper = new AdditionalInformationControlHelper(this.SettingsControl.Parent);
                FontApplier.ApplyFont(
                    _WarningControlHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Information));
            }

            // Each activation starts with the warning hidden and the page enabled, so a page
            // disabled earlier is enabled again once a session exists.
            _WarningControlHelper.Hide();
            this.Enabled = true;

            if (!NeedValidateConnectionToServer)
            {
                return;
            }

            if (_JalmeZoSession != null)
            {
                return;
            }

            this.Enabled = false;
            _WarningControlHelper.Show(Resources.NoConnetionToJalmeZoServer, AdditionalInformationImageType.Information);
        }

        public virtual void ResetToDefault()
        {
        }

        public virtual void SaveChanges()
        {
            // The field is cleared directly rather than through the setter, so saving does not
            // raise DirtyChanged.
            _Dirty = false;
        }

        private bool _Dirty;

        public virtual bool Dirty
        {
            get
            {
                return _Dirty;
            }
            protected set
            {
                // Every assignment raises DirtyChanged, even when the value does not change.
                _Dirty = value;
                _FireDirtyChanged();
            }
        }

        public event EventHandler DirtyChanged;

        protected void _FireDirtyChanged()
        {
             System.EventHandler eh = DirtyChanged;
             if(eh != null)
                 eh(this, EventArgs.Empty);
        }

        public virtual bool CanSave
        {
            get { return true; }
        }

        public virtual Control SettingsControl
        {
            get { throw new NotSupportedException(); }
        }
    }
}
