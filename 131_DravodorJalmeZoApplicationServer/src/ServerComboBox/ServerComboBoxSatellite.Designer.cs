using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.AgileComboBox;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History.ServerComboBox;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.KnownServers.ServerComboBox;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServersLocator.ServerComboBox;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServerComboBox
{
    partial class ServerComboBoxSatellite
    {
        private System.ComponentModel.IContainer components;
        private ServerComboBoxLocatorManager _LocatorManager;
        private AgileComboBoxTitleItemTracker _AgileComboBoxTitleItemTracker;
        private AgileComboBoxSatellite _AgileComboBoxSatellite;
        private ServerComboBoxKnownServersManager _KnownServersManager;
        private ServerComboBoxHistoryManager _HistoryManager;
        private System.Windows.Forms.ToolTip _HotToolTip;
        private System.Windows.Forms.Timer _HotTrackTimer;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._HotToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._HotTrackTimer = new System.Windows.Forms.Timer(this.components);
            this._LocatorManager = new ServerComboBoxLocatorManager(this.components);
            this._AgileComboBoxTitleItemTracker = new AgileComboBoxTitleItemTracker(this.components);
            this._AgileComboBoxSatellite = new AgileComboBoxSatellite(this.components);
            this._KnownServersManager = new ServerComboBoxKnownServersManager(this.components);
            this._HistoryManager = new ServerComboBoxHistoryManager(this.components);
            //
            // _HotTrackTimer
            //
            this._HotTrackTimer.Tick += new System.EventHandler(this._HotTrackTimer_Tick);
        }

    }
}
