/*
 * A WinForms control for one mail channel's plain port, certificate and SSL port. Each port has a
 * checkbox that enables its number box, and a certificate that is empty or the none entry turns
 * SSL off and locks its checkbox. SetValues stores a snapshot of the settings, and the Dirty
 * properties compare the live controls against it. Any edit raises OnValueChanged. A custom layout
 * engine places the child controls by hand, using the screen's horizontal DPI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Channels
{
	[ToolboxItem(false)]
	[Browsable(false)]
	public partial class ChannelSettingsControl : UserControl
	{

		#region dirty
		/// <summary>
		/// Snapshot written only by SetValues; the dirty properties compare live control values
		/// against these fields.
		/// </summary>
		bool _InitializedUsePort;
		int _InitializedPort;
		string _InitializedCertificateName;
		bool _InitializedUseSSLPort;
		int _InitializedSSLPort;
		#endregion dirty

		#region UI
		#region constructor
		public ChannelSettingsControl()
		{
			InitializeComponent();
		}
		#endregion constructor

		#region SetDefaultValues
		/// <summary>
		/// UsePort is only ever switched on here, never off. The certificate is set before SSLPort
		/// because setting it to the none entry clears UseSSLPort, so the SSL port then always
		/// becomes 0.
		/// </summary>
		public void SetDefaultValues()
		{
			if (DefaultPort != 0)
			{
				UsePort = true;
			}
			Port = DefaultPort;
			CertificateName = Resource.CertificateNone;
			SSLPort = UseSSLPort ? DefaultSSLPort : 0;
		}
		#endregion SetDefaultValues

		#region Initialize
		/// <summary>
		/// Replaces the certificate list, then reapplies each checkbox to its number box. A checked
		/// box resets its number to the default.
		/// </summary>
		public void Initialize(string[] certificates)
		{
			_CertificateComboBox.Items.Clear();
			_CertificateComboBox.Items.AddRange(certificates);

			_Update_PortNumericUpDown();
			_Update_SSLPortNumericUpDown();
		}
		#endregion Initialize

		#region Text
		public override string Text
		{
			get
			{
				return _MainGroupBox.Text;
			}
			set
			{
				_MainGroupBox.Text = value;
			}
		}
		#endregion Text

		#region Port
		public int DefaultPort { get; set; }
		/// <summary>
		/// NumericUpDown rejects values outside its range, which the designer sets to 0..65536, so
		/// an out-of-range port throws here.
		/// </summary>
		public int Port
		{
			get
			{
				return (int)_PortNumericUpDown.Value;
			}
			set
			{
				_PortNumericUpDown.Value = value;
			}
		}
		/// <summary>
		/// Checking the box overwrites any number in it with DefaultPort; unchecking disables the
		/// box but keeps its value.
		/// </summary>
		void _Update_PortNumericUpDown()
		{
			_PortNumericUpDown.Enabled = this.UsePort;
			if (this.UsePort)
			{
				_PortNumericUpDown.Value = DefaultPort;
			}
		}
		public bool UsePort
		{
			get
			{
				return _PortCheckBox.Checked;
			}
			set
			{
				_PortCheckBox.Checked = value;
			}
		}
		#endregion Port

		#region OnValueChanged

		/// <summary>
		/// The number is refreshed before the event, so subscribers see the reset value. The reset
		/// also raises ValueChanged, so OnValueChanged may fire twice.
		/// </summary>
		private void _PortCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_Update_PortNumericUpDown();
			_FireOnValueChanged();
		}
		private void _SSLPortCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_Update_SSLPortNumericUpDown();
			_FireOnValueChanged();
		}

		#endregion OnValueChanged

		#region SSLPort
		public int DefaultSSLPort { get; set; }
		public int SSLPort
		{
			get
			{
				return (int)_SSLPortNumericUpDown.Value;
			}
			set
			{
				_SSLPortNumericUpDown.Value = value;
			}
		}
		void _Update_SSLPortNumericUpDown()
		{
			_SSLPortNumericUpDown.Enabled = this.UseSSLPort;
			if (this.UseSSLPort)
			{
				_SSLPortNumericUpDown.Value = DefaultSSLPort;
			}
		}
		public bool UseSSLPort
		{
			get
			{
				return _SSLPortCheckBox.Checked;
			}
			set
			{
				_SSLPortCheckBox.Checked = value;
			}
		}
		#endregion SSLPort

		#region Certificate


		/// <summary>
		/// The getter returns an empty string when nothing is selected. The setter inserts an
		/// unknown name at the top of the list so that it can be selected.
		/// </summary>
		public string CertificateName
		{
			get
			{
				if (string.IsNullOrEmpty(_CertificateComboBox.SelectedItem as string))
				{
					return string.Empty;
				}
				return _CertificateComboBox.SelectedItem as string;
			}
			set
			{
				if (_CertificateComboBox.Items.IndexOf(value) == -1)
				{
					_CertificateComboBox.Items.Insert(0, value);
				}

				_CertificateComboBox.SelectedItem = value;
				_Update_SSLPortCheckBox();
			}
		}
		/// <summary>
		/// No certificate, or the none entry, unchecks and disables SSL, and the resulting
		/// CheckedChanged disables the SSL number. A real certificate only enables the checkbox and
		/// leaves it unchecked.
		/// </summary>
		void _Update_SSLPortCheckBox()
		{
			if (string.IsNullOrEmpty(CertificateName) || CertificateName.CompareTo(Resource.CertificateNone) == 0)
			{
				UseSSLPort = false;
				_SSLPortCheckBox.Enabled = false;
			}
			else
			{
				_SSLPortCheckBox.Enabled = true;
			}
		}
		private void _CertificateComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			_Update_SSLPortCheckBox();
			_FireOnValueChanged();
		}

		#endregion Certificate

		#region OnValueChanged


		public event EventHandler OnValueChanged;
		void _FireOnValueChanged()
		{
			if (OnValueChanged != null)
			{
				OnValueChanged(this, EventArgs.Empty);
			}
		}

		#endregion OnValueChanged

		#endregion UI

		#region dirty
		public void SetValues(bool usePort, int port, string certificateName, bool useSSLPort, int sslPort)
		{
			// UsePort goes before Port. Checking the box runs the CheckedChanged handler, which
			// resets the value to DefaultPort, so assigning Port first would be overwritten. When
			// usePort is false, the stored port takes the value the box already holds.
			UsePort = _InitializedUsePort = usePort;
			if (UsePort)
			{
				Port = _InitializedPort = port;
			}
			else
			{
				_InitializedPort = Port;
			}

			// The certificate is applied last, after the SSL checkbox. Because it can clear that
			// box, UseSSLPortDirty compares against the value passed in, not the value left on
			// screen.
			UseSSLPort = _InitializedUseSSLPort = useSSLPort;
			if (UseSSLPort)
			{
				SSLPort = _InitializedSSLPort = sslPort;
			}

			CertificateName = _InitializedCertificateName = certificateName;
		}

		/// <summary>
		/// Certificate changes count through SSLPortDirty, so picking another certificate alone
		/// makes Dirty true.
		/// </summary>
		public bool Dirty
		{
			get
			{
				return UsePortDirty || PortDirty || UseSSLPortDirty || SSLPortDirty;
			}
		}
		public bool UsePortDirty
		{
			get
			{
				return UsePort != _InitializedUsePort;
			}
		}
		public bool PortDirty
		{
			get
			{
				return Port != _InitializedPort;
			}
		}
		public bool UseSSLPortDirty
		{
			get
			{
				return UseSSLPort != _InitializedUseSSLPort;
			}
		}
		public bool SSLPortDirty
		{
			get
			{
				return SSLPort != _InitializedSSLPort || CertificateNameDirty;
			}
		}
		public bool CertificateNameDirty
		{
			get
			{
				// String.CompareTo uses culture-sensitive comparison, and any string compares
				// greater than null.
				return CertificateName.CompareTo(_InitializedCertificateName) != 0;
			}
		}

		#endregion dirty

		/// <summary>
		/// This also fires for programmatic changes, such as the default reset when a checkbox is
		/// ticked.
		/// </summary>
		private void _PortNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			_FireOnValueChanged();
		}

		private void _SSLPortNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			_FireOnValueChanged();
		}
		/// <summary>
		/// The same text goes on the checkbox and its number box, so hovering either shows it.
		/// </summary>
		public void SetPortToolTip(string value)
		{
			_ToolTip.SetToolTip(_PortNumericUpDown, value);
			_ToolTip.SetToolTip(_PortCheckBox, value);
		}
		public void SetCertificateToolTip(string value)
		{
			_ToolTip.SetToolTip(_CertificateComboBox, value);
			_ToolTip.SetToolTip(_CertificateLabel, value);
		}
		public void SetSSLPortToolTip(string value)
		{
			_ToolTip.SetToolTip(_SSLPortNumericUpDown, value);
			_ToolTip.SetToolTip(_SSLPortCheckBox, value);
		}

		#region LayoutEngine
		/// <summary>
		/// Returning the shared engine means Layout below positions the children on every layout
		/// pass.
		/// </summary>
		public override LayoutEngine LayoutEngine
		{
			get
			{
				return ChannelSettingsControlLayoutEngine.Instance;
			}
		}
		private class ChannelSettingsControlLayoutEngine : LayoutEngine
		{
			private static ChannelSettingsControlLayoutEngine _Instance;
			/// <summary>
			/// Created on first access and shared by every instance of the control.
			/// </summary>
			public static ChannelSettingsControlLayoutEngine Instance
			{
				get
				{
					if (_Instance == null)
					{
						_Instance = new ChannelSettingsControlLayoutEngine();
					}
					return _Instance;
				}
			}
			/// <summary>
			/// Returns false without moving anything when the container is not this control or is
			/// hidden. DPI is read from a short-lived Graphics.
			/// </summary>
			public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
			{
				ChannelSettingsControl me = container as ChannelSettingsControl;
				if (me == null || !me.Visible)
				{
					return false;
				}

				int dpiX = 0;
				using (Graphics graphics = me.CreateGraphics())
				{
					dpiX = (int)graphics.DpiX;
				}

				me._MainGroupBox.SetBounds(0, 0, me.Width, me._MainGroupBox.Height);
				int x1 = 6;
				// The column where the input boxes start is 84 below 120 DPI, 100 at exactly 120,
				// and 120 above it.
				int x2 = 84;
				if (dpiX == 120)
				{
					x2 = 100;
				}
				if (dpiX > 120)
				{
					x2 = 120;
				}
				int y = 23;

				// port
				me._PortCheckBox.SetBounds(x1, y, me._PortCheckBox.Width, me._PortCheckBox.Height);
				// For example, a 300-wide control with a 70-wide checkbox at 96 DPI gives 300 - 70
				// - 38 = 192.
				int width = me.Width - me._PortCheckBox.Width - 38;
				if (dpiX == 120)
				{
					width -= 4;
				}
				if (dpiX > 120)
				{
					width -= 12;
				}

				me._PortNumericUpDown.SetBounds(x2, y, width, me._PortNumericUpDown.Height);
			
				// certificate
				y += 25;
				// The row step is 25, or 30 at 120 DPI and 35 above, so at 96 DPI the rows sit at
				// y 23, 48 and 73.
				if (dpiX == 120)
				{
					y += 5;
				}
				if (dpiX > 120)
				{
					y += 10;
				}
				// The label sits 3 pixels below the combo box top so its text lines up with the
				// combo's text.
				int ty = y + 3;
				me._CertificateLabel.SetBounds(x1, ty, me._CertificateLabel.Width, me._CertificateLabel.Height);
				int cbWidth = width;
				if (dpiX > 120)
				{
					cbWidth -= 3;
				}
				me._CertificateComboBox.SetBounds(x2, y, cbWidth, me._CertificateComboBox.Height);


				// ssl
				y += 25;
				if (dpiX == 120)
				{
					y += 5;
				}
				if (dpiX > 120)
				{
					y += 10;
				}
				me._SSLPortCheckBox.SetBounds(x1, y, me._SSLPortCheckBox.Width, me._SSLPortCheckBox.Height);
				// Unlike the port row, this width uses a 13-pixel margin and the SSL checkbox's
				// own width.
				int width2 = me.Width - me._SSLPortCheckBox.Width - 13;
				if (dpiX == 120)
				{
					width2 -= 1;
				}
				if (dpiX > 120)
				{
					width2 -= 2;
				}
				me._SSLPortNumericUpDown.SetBounds(x2, y, width2, me._SSLPortNumericUpDown.Height);

				return true;
			}
		}
		#endregion
	}
}
