/*
 * Wires a combo box to the server-list suppliers and to a delayed hot-track tooltip. On every
 * DropDown it clears the list and refills it in a fixed order: history, known servers, then
 * located servers, inside BeginUpdate and EndUpdate. As IHotTrack it receives Show calls, stores
 * the text and location, and restarts a timer whose interval equals the tooltip's InitialDelay;
 * the tooltip appears on the tick unless Hide ran first. Setting AttachedComboBox moves the event
 * handlers and passes the box on to the agile satellite and the title-item tracker.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History.ServerComboBox;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.KnownServers.ServerComboBox;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServersLocator.ServerComboBox;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox {
	internal class ServerComboBoxSatellite : System.ComponentModel.Component, IHotTrack {
		public ServerComboBoxSatellite() {
			InitializeComponent();
			_Initialize();
		}

		public ServerComboBoxSatellite(System.ComponentModel.IContainer container) {
			container.Add(this);
			InitializeComponent();
			_Initialize();
		}

		private void _Initialize() {
			// This class shows the tooltip itself from the timer, so the timer copies the
			// tooltip's own initial delay.
			_HotTrackTimer.Interval = _HotToolTip.InitialDelay;
		}

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				// Detaching first unsubscribes the handlers and cancels any pending tooltip before
				// the timer and tooltip are disposed with the container.
				AttachedComboBox = null;
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[System.ComponentModel.DefaultValue(null)]
		public ComboBox AttachedComboBox {
			get {
				return _ComboBox;
			}
			set {
				if(value == _ComboBox) return;
				if(_ComboBox != null) {
					_ComboBox.DropDown -= ComboBox_DropDown;
					_ComboBox.DropDownClosed -= _ComboBox_DropDownClosed;
					// Cancels a pending or shown tooltip that belongs to the old box.
					Hide();
				}
				_ComboBox = value;
				if(_ComboBox != null) {
					_ComboBox.DropDown += ComboBox_DropDown;
					_ComboBox.DropDownClosed += _ComboBox_DropDownClosed;
				}
				// Also runs when the new value is null, so both helpers detach together with this
				// one.
				_AgileComboBoxSatellite.AttachedComboBox = _ComboBox;
				_AgileComboBoxTitleItemTracker.AttachedComboBox = _ComboBox;
			}
		}

		private void _ComboBox_DropDownClosed(object sender, EventArgs e) {
			Hide();
		}

		/// <exception cref="ArgumentException"/>
		private void _CallItemsSupplier(IItemsSupplier itemsSupplier) {
			itemsSupplier.FillItems(_ComboBox, this);
		}

		/// <exception cref="ArgumentException"/>
		private void ComboBox_DropDown(object sender, EventArgs e) {
			_ComboBox.BeginUpdate();
			try {
				// The list is rebuilt from scratch on each opening, so its sections appear in the
				// order of the supplier calls below.
				_ComboBox.Items.Clear();
				_CallItemsSupplier(_HistoryManager);
				_CallItemsSupplier(_KnownServersManager);
				_CallItemsSupplier(_LocatorManager);
			} finally {
				_ComboBox.EndUpdate();
			}
		}

		public void Show(string text, Point location) {
			// Stop followed by Start restarts the countdown, so a quick run of Show calls displays
			// only the last text, one delay after the last call.
			_HotTrackTimer.Stop();
			_HotTrackTimer.Start();
			_HotToolTip.RemoveAll();
			_HotTrackText = text;
			_HotTrackLocation = location;
		}

		public void Hide() {
			_HotTrackTimer.Stop();
			_HotTrackText = null;
			_HotToolTip.RemoveAll();
		}

		private void _HotTrackTimer_Tick(object sender, EventArgs e) {
			if(_HotTrackText != null) {
				int x, y;
				// An empty location puts the tooltip at the box's left edge, one box height above
				// its top; any other point is shifted down by the box height, e.g. (10, 5) on a
				// box 21 pixels high gives (10, 26).
				if(_HotTrackLocation.IsEmpty) {
					x = 0;
					y = -_ComboBox.Size.Height;
				} else {
					x = _HotTrackLocation.X;
					y = _HotTrackLocation.Y + _ComboBox.Size.Height;
				}
				_HotToolTip.Show(_HotTrackText, _ComboBox, x, y, _HotToolTip.AutoPopDelay);
				_HotTrackText = null;
			}
			_HotTrackTimer.Stop();
		}

		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			_HotToolTip = new System.Windows.Forms.ToolTip(components);
			_HotTrackTimer = new System.Windows.Forms.Timer(components);
			_LocatorManager = new Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServersLocator.ServerComboBox.ServerComboBoxLocatorManager(components);
			_AgileComboBoxTitleItemTracker = new Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox.AgileComboBoxTitleItemTracker(components);
			_AgileComboBoxSatellite = new Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox.AgileComboBoxSatellite(components);
			_KnownServersManager = new Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.KnownServers.ServerComboBox.ServerComboBoxKnownServersManager(components);
			_HistoryManager = new Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History.ServerComboBox.ServerComboBoxHistoryManager(components);
			_HotTrackTimer.Tick += new System.EventHandler(_HotTrackTimer_Tick);
		}

		private ComboBox _ComboBox;
		private Point _HotTrackLocation;
		private string _HotTrackText;

		private ServersLocator.ServerComboBox.ServerComboBoxLocatorManager _LocatorManager;
		private AgileComboBox.AgileComboBoxTitleItemTracker _AgileComboBoxTitleItemTracker;
		private AgileComboBox.AgileComboBoxSatellite _AgileComboBoxSatellite;
		private KnownServers.ServerComboBox.ServerComboBoxKnownServersManager _KnownServersManager;
		private History.ServerComboBox.ServerComboBoxHistoryManager _HistoryManager;

		private ToolTip _HotToolTip;
		private Timer _HotTrackTimer;
		private System.ComponentModel.IContainer components = null;
	}
}
