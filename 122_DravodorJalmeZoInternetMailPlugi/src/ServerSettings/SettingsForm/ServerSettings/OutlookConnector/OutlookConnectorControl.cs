/*
 * Shows and edits the server's default remoting channel settings: a network interface, a machine
 * name and a port, plus an enable switch. Initialize must be called first; it builds an
 * OutlookConnectorManager that caches the current channel, then _Reload copies that cache into the
 * controls. Every edit raises OnValueChanged, and the host reads Dirty and CanSave before calling
 * Save. Save either removes the channel or sends the new values and marks the fields the server
 * rejects. A nested layout engine places the child controls by hand, adjusting offsets by screen
 * DPI.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ApplicationServer.Remoting;
using Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing;

#endregion

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.ServerSettings.OutlookConnector
{
	[System.ComponentModel.Browsable(false)]
	[System.ComponentModel.ToolboxItem(false)]
	public partial class OutlookConnectorControl : System.Windows.Forms.UserControl
	{
		#region Data Members

		/// <summary>
		/// Created in Initialize; until then _Reload and Save return at once.
		/// </summary>
		private OutlookConnectorManager _OutlookConnectorManager;
		private IJalmeZoSession JalmeZoSession;
		private RoutingManager RoutingManager;

		/// <summary>
		/// Set when the last save was rejected, so that Dirty stays true and the user can retry the
		/// same values.
		/// </summary>
		private bool _SaveFaild;

		#endregion

		#region Constructors

		public OutlookConnectorControl()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();

			// Runs after InitializeComponent, so these tooltips replace the ones the designer
			// loaded from the resource file.
			_InitializeToolTip();
		}

		#endregion
		#region Methods

		private void _InitializeToolTip()
		{
			_ToolTip.SetToolTip(_NetworkInterfaceComboBox, Resources.OutlookNetworkInterfaceToolTip);
			_ToolTip.SetToolTip(_NetworkInterfaceLabel, Resources.OutlookNetworkInterfaceToolTip);
			_ToolTip.SetToolTip(_PortNumericUpDown, Resources.OutlookPortToolTip);
			_ToolTip.SetToolTip(_PortLabel, Resources.OutlookPortToolTip);
			_ToolTip.SetToolTip(_MachineNameTextBox, Resources.OutlookMachineNameToolTip);
			_ToolTip.SetToolTip(_MachineNameLabel, Resources.OutlookMachineNameToolTip);
		}

		#region EnableCheckBox

		/// <summary>
		/// Setting this refreshes the group box directly, because assigning the same Checked value
		/// again raises no CheckedChanged event.
		/// </summary>
		public bool OutlookConnectorEnable
		{
			get
			{
				return this._EnableCheckBox.Checked;
			}
			set
			{
				this._EnableCheckBox.Checked = value;
				this._RefreshGroupBoxState();
			}
		}

		/// <summary>
		/// Only when the group box goes from disabled to enabled are the fields reset to the first
		/// interface and port 11303. Already enabled fields keep what the user typed.
		/// </summary>
		private void _RefreshGroupBoxState()
		{
			if (!_GroupBox.Enabled && this.OutlookConnectorEnable)
			{
				if (_NetworkInterfaceComboBox.Items.Count > 0)
				{
					_NetworkInterfaceComboBox.SelectedIndex = 0;
				}
				_PortNumericUpDown.Value = (decimal)11303;
			}
			this._GroupBox.Enabled = this.OutlookConnectorEnable;
		}

		private void _EnableCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_RefreshGroupBoxState();
			_FireOnValueChanged();
		}

		#endregion

		#region Reload

		/// <summary>
		/// Must run before Save or Dirty is used. Dirty dereferences the manager without a null
		/// check.
		/// </summary>
		public void Initialize(IJalmeZoSession jalmeZoSession, RoutingManager routingManager)
		{
			JalmeZoSession = jalmeZoSession;
			RoutingManager = routingManager;

			_OutlookConnectorManager = new OutlookConnectorManager(JalmeZoSession);
			_OutlookConnectorManager.LoadChannalSettings();

			_Reload();
		}
		
		/// <summary>
		/// The list is rebuilt from RoutingManager on every reload, so an interface added by
		/// _SetNetworkInterfaceToComboBox for an unknown value is dropped next time.
		/// </summary>
		private void _ReloadNetworkInterfaces()
		{
			_NetworkInterfaceComboBox.Items.Clear();
			foreach (string ni in RoutingManager.NetworkInterfaces)
			{
				_NetworkInterfaceComboBox.Items.Add(ni);
			}
		}

		/// <summary>
		/// Order matters. Setting OutlookConnectorEnable may first reset the port and interface to
		/// defaults, and the loaded values written after it then overwrite those defaults.
		/// </summary>
		private void _Reload()
		{
			if (_OutlookConnectorManager == null)
			{
				return;
			}

			_ReloadNetworkInterfaces();

			this.OutlookConnectorEnable = _OutlookConnectorManager.ChannelExist;
			_MachineNameTextBox.Text = _OutlookConnectorManager.MachineName;
			_SetPort(_OutlookConnectorManager.Port);
			_SetNetworkInterfaceToComboBox(_OutlookConnectorManager.NetworkInterface);
		}

		/// <summary>
		/// Only a port within 1000..65000, the range set in the designer, is written. Any other
		/// port leaves the current value in place.
		/// </summary>
		private void _SetPort(int port)
		{
			if(_PortNumericUpDown.Minimum > port)
		    {
				_PortNumericUpDown.Minimum = _PortNumericUpDown.Minimum;
		    }
			else if(_PortNumericUpDown.Maximum < port)
		    {
				_PortNumericUpDown.Maximum = _PortNumericUpDown.Maximum;
		    }
			else
		    {
				_PortNumericUpDown.Value = port;
		    }
		}

		/// <summary>
		/// _SetPort(0) finds 0 below the minimum of 1000, so the port stays at the 11303 set just
		/// before.
		/// </summary>
		public void SetDefaultValues()
		{
			this.OutlookConnectorEnable = false;
			_ReloadNetworkInterfaces();
			this._PortNumericUpDown.Value = (decimal)11303;
			this._MachineNameTextBox.Text = string.Empty;
			_SetPort(0);
		}

		/// <summary>
		/// A stored interface missing from the routing list is appended so it can still be shown
		/// selected. An empty or null value leaves the selection as it was.
		/// </summary>
		private void _SetNetworkInterfaceToComboBox(string networkInterface)
		{
			if (!string.IsNullOrEmpty(networkInterface))
			{
				int index = this._NetworkInterfaceComboBox.Items.IndexOf(networkInterface);
				if (index == -1)
				{
					index = this._NetworkInterfaceComboBox.Items.Add(networkInterface);
				}
				this._NetworkInterfaceComboBox.SelectedIndex = index;
			}
		}
		#endregion

		#region Save

		/// <summary>
		/// Nothing is sent unless Dirty. With the switch off, the channel is removed and the
		/// controls are reloaded from the now empty state, so they show no channel.
		/// </summary>
		public void Save()
		{
			if (_OutlookConnectorManager != null && Dirty)
			{
				_SaveFaild = false;
				if (!this.OutlookConnectorEnable)
				{
					_OutlookConnectorManager.RemoveChannalSettings();
					_Reload();
					return;
				}
				ChannalChangeResult channalChangeResult;
				channalChangeResult = _OutlookConnectorManager.SaveChannalSettings(_NetworkInterfaceComboBox.Text, _MachineNameTextBox.Text, (int)_PortNumericUpDown.Value);
				_ValidateResult(channalChangeResult);
			}
		}

		/// <summary>
		/// ChannalChangeResult is tested as bit flags, so one result can mark several fields at
		/// once. _SaveFaild is cleared and the controls reloaded only when the result is exactly
		/// Done. For any other result the entered values stay on screen with their error icons. The
		/// negative padding pulls the icon back over the control's right edge.
		/// </summary>
		private void _ValidateResult(ChannalChangeResult channalChangeResult)
		{
			_SaveFaild = true;
			if ((channalChangeResult & ChannalChangeResult.InvalidNetworkInterface) == ChannalChangeResult.InvalidNetworkInterface)
				{
					_ErrorProvider.SetError(this._NetworkInterfaceComboBox, "Invalid network interface");
					_ErrorProvider.SetIconPadding(this._NetworkInterfaceComboBox, -17);
				}
				else
				{
					_ErrorProvider.SetError(this._NetworkInterfaceComboBox, string.Empty);
				}

				if ((channalChangeResult & ChannalChangeResult.InvalidMachineName) == ChannalChangeResult.InvalidMachineName)
				{
					_ErrorProvider.SetError(this._MachineNameTextBox, "Invalid machine name");
					_ErrorProvider.SetIconPadding(this._MachineNameTextBox, -17);
				}
				else
				{
					_ErrorProvider.SetError(this._MachineNameTextBox, string.Empty);
				}

				if ((channalChangeResult & ChannalChangeResult.InvalidPort) == ChannalChangeResult.InvalidPort)
				{
					_ErrorProvider.SetError(this._PortNumericUpDown, "Invalid port");
					_ErrorProvider.SetIconPadding(this._PortNumericUpDown, -37);
				}
				else
				{
					_ErrorProvider.SetError(this._PortNumericUpDown, string.Empty);
				}
				if (channalChangeResult == ChannalChangeResult.Done)
				{
					_SaveFaild = false;
					_Reload();
				}
		}

		#endregion

		#region Dirty

		/// <summary>
		/// True when the enable state, interface text, machine name or port differs from the cached
		/// channel. When all of them match, it falls back to _SaveFaild. While disabled, only the
		/// enable state matters. For example, if the channel exists with port 11303 and the user
		/// types 12000, the port comparison fails and Dirty is true.
		/// </summary>
		public bool Dirty
		{
			get
			{
				if (_OutlookConnectorManager.ChannelExist == this.OutlookConnectorEnable)
				{
					if (!this.OutlookConnectorEnable)
					{
						return _SaveFaild;
					}
					else if (_OutlookConnectorManager.NetworkInterface.CompareTo(_NetworkInterfaceComboBox.Text) == 0)
					{
						if (_OutlookConnectorManager.MachineName.CompareTo(_MachineNameTextBox.Text) == 0)
						{
							if ((decimal)_OutlookConnectorManager.Port == this._PortNumericUpDown.Value)
							{
								return _SaveFaild;
							}
						}
					}
				}
				return true;
			}
		}

		#endregion

		#region CanSave

		/// <summary>
		/// Besides returning the result, this sets or clears the interface error icon through
		/// _ValidateNetworkInterface.
		/// </summary>
		public bool CanSave
		{
			get
			{
				if (!string.IsNullOrEmpty(this._PortNumericUpDown.Text) && _ValidateNetworkInterface())
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// A missing selection fails only while the connector is enabled. Otherwise any earlier
		/// interface error is cleared.
		/// </summary>
		private bool _ValidateNetworkInterface()
		{
			if (this.OutlookConnectorEnable)
			{
				if (this._NetworkInterfaceComboBox.SelectedIndex == -1)
				{
					_ErrorProvider.SetError(this._NetworkInterfaceComboBox, "Invalid network interface");
					_ErrorProvider.SetIconPadding(this._NetworkInterfaceComboBox, -17);
					return false;
				}
			}
			_ErrorProvider.SetError(this._NetworkInterfaceComboBox, string.Empty);
			return true;
		}

		#endregion
		#endregion

		/// <summary>
		/// The value of any of the controls has changed.
		/// </summary>
		public event EventHandler OnValueChanged;

		/// <summary>
		/// Called by every child control's change handler, so the host sees each edit as it
		/// happens.
		/// </summary>
		private void _FireOnValueChanged()
		{
			if (OnValueChanged != null)
			{
				OnValueChanged(this, EventArgs.Empty);
			}
		}

		private void _PortNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			_FireOnValueChanged();
		}

		private void _MachineNameTextBox_TextChanged(object sender, EventArgs e)
		{
			_FireOnValueChanged();
		}

		private void _NetworkInterfaceComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			_FireOnValueChanged();
		}

		/// <summary>
		/// Only marks an empty port with an error icon. The event is never cancelled, so focus can
		/// still leave the control.
		/// </summary>
		private void _PortNumericUpDown_Validating(object sender, CancelEventArgs e)
		{
			if (string.IsNullOrEmpty(this._PortNumericUpDown.Text))
			{
				_ErrorProvider.SetError(this._PortNumericUpDown, "Invalid port");
				_ErrorProvider.SetIconPadding(this._PortNumericUpDown, -37);
			}
			else
			{
				_ErrorProvider.SetError(this._PortNumericUpDown, string.Empty);
			}
			_FireOnValueChanged();
		}

		/// <summary>
		/// Gets the structured layout engine of this control.
		/// </summary>
		public override LayoutEngine LayoutEngine
		{
			// Replaces the default layout, so the positions loaded from resources for these
			// children are overridden whenever layout runs.
			get
			{
				return OutlookConnectorControlLayoutEngine.Instance;
			}
		}

		/// <summary>
		/// The structured layout of the controls in this control.
		/// </summary>
		private class OutlookConnectorControlLayoutEngine : LayoutEngine
		{
			/// <summary>
			/// Instance of OutlookConnectorControl.OutlookConnectorControlLayoutEngine that can
			/// be used because the OutlookConnectorControl.OutlookConnectorControlLayoutEngine
			/// class is stateless and thread safe.
			/// </summary>
			private static OutlookConnectorControlLayoutEngine _Instance;

			/// <summary>
			/// Gets the instance of OutlookConnectorControl.OutlookConnectorControlLayoutEngine
			/// that can be used because the OutlookConnectorControl.OutlookConnectorControlLayoutEngine
			/// class is stateless and thread safe.
			/// </summary>
			public static OutlookConnectorControlLayoutEngine Instance
			{
				// Created lazily on first use. Layout runs on the UI thread.
				get
				{
					if (_Instance == null)
						_Instance = new OutlookConnectorControlLayoutEngine();

					return _Instance;
				}
			}

			/// <summary>
			/// Perform structured layout if the container is a
			/// OutlookConnectorControl.
			/// </summary>
			public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
			{
				return Layout(container as OutlookConnectorControl);
			}

			/// <summary>
			/// Returning false when the control is null or hidden skips positioning. Returning true
			/// asks the parent to lay itself out again.
			/// </summary>
			private bool Layout(OutlookConnectorControl outlookConnectorControl)
			{
				if (outlookConnectorControl == null || !outlookConnectorControl.Visible)
					return false;

				int dpiX = 0;
				using (Graphics g = outlookConnectorControl.CreateGraphics())
				{
					dpiX = (int)g.DpiX;
				}
				outlookConnectorControl._RoutingPictureBox.SetBounds(0, 3, outlookConnectorControl._RoutingPictureBox.Width, outlookConnectorControl._RoutingPictureBox.Height);
			
				// The group box starts 70 pixels right of the picture, plus 5 at 120 DPI or 15
				// above it. For example, a 48-pixel picture gives 118 at 96 DPI and 123 at 120
				// DPI.
				int groupBoxX = outlookConnectorControl._RoutingPictureBox.Width + 70;
				if (dpiX == 120)
				{
					groupBoxX = groupBoxX + 5;
				}
				if (dpiX > 120)
				{
					groupBoxX = groupBoxX + 15;
				}
				int groupBoxWidth = outlookConnectorControl.Width - groupBoxX;
				outlookConnectorControl._GroupBox.SetBounds(groupBoxX,0,groupBoxWidth,outlookConnectorControl._GroupBox.Height);

				//NetworkInterface
				int groupBoxContentX = 6;
				int groupBoxContentY = 22;
				int groupBoxContentY2 = 20;
				// Both labels reserve the width of the wider one, so the combo box and the text
				// box line up in one column.
				int labelMaxWidth = Math.Max(outlookConnectorControl._NetworkInterfaceLabel.Width, outlookConnectorControl._MachineNameLabel.Width);

				outlookConnectorControl._NetworkInterfaceLabel.SetBounds(groupBoxContentX, groupBoxContentY, outlookConnectorControl._NetworkInterfaceLabel.Width, outlookConnectorControl._NetworkInterfaceLabel.Height);
				groupBoxContentX = groupBoxContentX + labelMaxWidth + 5;
				outlookConnectorControl._NetworkInterfaceComboBox.SetBounds(groupBoxContentX, groupBoxContentY2, outlookConnectorControl._NetworkInterfaceComboBox.Width, outlookConnectorControl._NetworkInterfaceComboBox.Height);
				groupBoxContentX = groupBoxContentX + outlookConnectorControl._NetworkInterfaceComboBox.Width + 5;
				outlookConnectorControl._PortLabel.SetBounds(groupBoxContentX, groupBoxContentY, outlookConnectorControl._PortLabel.Width, outlookConnectorControl._PortLabel.Height);
				if (dpiX >= 120)
				{
					groupBoxContentX = groupBoxContentX + outlookConnectorControl._PortLabel.Width + 19;
				}
				else
				{
					groupBoxContentX = groupBoxContentX + outlookConnectorControl._PortLabel.Width + 9;
				}
				outlookConnectorControl._PortNumericUpDown.SetBounds(groupBoxContentX, groupBoxContentY2, outlookConnectorControl._PortNumericUpDown.Width, outlookConnectorControl._PortNumericUpDown.Height);

				//Machine name
				if (dpiX >= 120)
				{
					// The second row sits 32 pixels lower at 120 DPI or more, and 25 lower
					// otherwise.
					groupBoxContentY = groupBoxContentY + 32;
					groupBoxContentY2 = groupBoxContentY2 + 32;
				}
				else
				{
					groupBoxContentY = groupBoxContentY + 25;
					groupBoxContentY2 = groupBoxContentY2 + 25;
				}
				groupBoxContentX = 6;

				outlookConnectorControl._MachineNameLabel.SetBounds(groupBoxContentX, groupBoxContentY, outlookConnectorControl._MachineNameLabel.Width, outlookConnectorControl._MachineNameLabel.Height);
				groupBoxContentX = groupBoxContentX + labelMaxWidth + 5;
				outlookConnectorControl._MachineNameTextBox.SetBounds(groupBoxContentX, groupBoxContentY2, outlookConnectorControl._MachineNameTextBox.Width, outlookConnectorControl._MachineNameTextBox.Height);			

				// The check box goes 10 pixels below the picture. SendToBack keeps it under the
				// overlapping siblings in z-order.
				int enableCheckBoxY = outlookConnectorControl._RoutingPictureBox.Height + 10;
				outlookConnectorControl._EnableCheckBox.SetBounds(3, enableCheckBoxY, outlookConnectorControl._EnableCheckBox.Width, outlookConnectorControl._EnableCheckBox.Height);
				outlookConnectorControl._EnableCheckBox.SendToBack();
			
				return true;
			}
		}
	}
}
