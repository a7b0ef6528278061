/*
 * Ties a server combo box to its item suppliers and to a delayed tooltip. Assigning
 * AttachedComboBox hooks DropDown and DropDownClosed and forwards the combo box to the owner-draw
 * satellite and the title-item tracker. Each drop-down rebuilds the list from the history,
 * known-servers and locator suppliers in that order. As IHotTrack, Show arms a one-shot timer
 * whose tick displays the pending text. Hide and DropDownClosed cancel the pending text and clear
 * any shown tooltip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History.ServerComboBox;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.KnownServers.ServerComboBox;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServersLocator.ServerComboBox;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox
{
    internal partial class ServerComboBoxSatellite : Component, IHotTrack
    {
        public ServerComboBoxSatellite()
        {
            InitializeComponent();

            _Initialize();
        }

        public ServerComboBoxSatellite(IContainer container)
        {
            container.Add(this);

            InitializeComponent();

            _Initialize();
        }

        private void _Initialize()
        {
            // This must run after InitializeComponent has created the timer and tooltip. The
            // timer's delay is set to the tooltip's initial delay.
            _HotTrackTimer.Interval = _HotToolTip.InitialDelay;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                AttachedComboBox = null;

                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private ComboBox _ComboBox;
        private Point _HotTrackLocation;
        private string _HotTrackText;

        [DefaultValue(null)]
        public ComboBox AttachedComboBox
        {
            get
            {
                return _ComboBox;
            }

            set
            {
                if (ReferenceEquals(value, _ComboBox))
                {
                    return;
                }

                if (_ComboBox != null)
                {
                    _ComboBox.DropDown -= ComboBox_DropDown;
                    _ComboBox.DropDownClosed -= _ComboBox_DropDownClosed;

                    // Cancels any pending or visible tooltip that belongs to the old combo box.
                    Hide();
                }

                _ComboBox = value;

                if (_ComboBox != null)
                {
                    _ComboBox.DropDown += ComboBox_DropDown;
                    _ComboBox.DropDownClosed += _ComboBox_DropDownClosed;
                }

                // These are forwarded even when the value is null, which detaches both helper
                // components too.
                _AgileComboBoxSatellite.AttachedComboBox = _ComboBox;
                _AgileComboBoxTitleItemTracker.AttachedComboBox = _ComboBox;
            }
        }

        private void _ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            Hide();
        }

        private void _CallItemsSupplier(IItemsSupplier itemsSupplier)
        {
            itemsSupplier.FillItems(_ComboBox, this);
        }

        private void ComboBox_DropDown(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate bracket the rebuild so the list redraws once. The finally
            // block ends the update even if a supplier throws.
            _ComboBox.BeginUpdate();

            try
            {
                // The items are rebuilt from scratch on every drop-down. Supplier order decides
                // section order: history first, then known servers, then the locator.
                _ComboBox.Items.Clear();

                _CallItemsSupplier(_HistoryManager);
                _CallItemsSupplier(_KnownServersManager);
                _CallItemsSupplier(_LocatorManager);
            }
            finally
            {
                _ComboBox.EndUpdate();
            }
        }

        public void Show(string text, Point location)
        {
            // Stopping before starting restarts the countdown, so repeated Show calls delay the
            // tooltip until one full interval passes without a new call.
            _HotTrackTimer.Stop();
            _HotTrackTimer.Start();

            _HotToolTip.RemoveAll();
            _HotTrackText = text;
            _HotTrackLocation = location;
        }

        public void Hide()
        {
            _HotTrackTimer.Stop();

            _HotTrackText = null;
            _HotToolTip.RemoveAll();
        }

        private void _HotTrackTimer_Tick(object sender, EventArgs e)
        {
            if (_HotTrackText != null)
            {
                int HotTrackX;
                int HotTrackY;

                // An empty location places the tooltip one combo-box height above it. For example,
                // with a 21-pixel combo box, (0, 0) gives (0, -21), while (40, 100) gives (40,
                // 121).
                if (_HotTrackLocation.IsEmpty)
                {
                    HotTrackX = 0;
                    HotTrackY = -_ComboBox.Size.Height;
                }
                else
                {
                    HotTrackX = _HotTrackLocation.X;
                    HotTrackY = _HotTrackLocation.Y + _ComboBox.Size.Height;
                }

                _HotToolTip.Show(_HotTrackText, _ComboBox, HotTrackX, HotTrackY, _HotToolTip.AutoPopDelay);
                // The text is cleared after showing, and the timer stops even without text, so
                // each Show call produces at most one tooltip.
                _HotTrackText = null;
            }

            _HotTrackTimer.Stop();
        }
    }
}
