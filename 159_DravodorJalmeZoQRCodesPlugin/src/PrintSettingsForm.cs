/*
 * Dialog for QR print settings: corner, size and X/Y padding. The caller sets the four properties
 * before showing it. On Load they are copied into the controls, and each control's event handler
 * writes the user's choice back into the matching property, which the caller reads after the
 * dialog closes.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.QRCodes.Plugin.Data;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;

namespace Dravodor.JalmeZo.QRCodes.Plugin
{
	public partial class PrintSettingsForm : Form
	{
		public PrintSettingsForm()
		{
			InitializeComponent();
			FontApplier.ApplyFont(this);
		}
		public Position QRPosition { get; set; }
		public int QRSize { get; set; }
		public int PaddingX { get; set; }
		public int PaddingY { get; set; }

		private void SettingsForm_Load( object sender, EventArgs e )
		{
			// Sizes 2, 3 and 4 map to small, medium and large. Any other value leaves the designer
			// default, small, checked on screen.
			switch( QRSize )
			{
				case 2:
					_SmallRadioButton.Checked = true;
					break;

				case 3:
					_MediumRadioButton.Checked = true;
					break;

				case 4:
					_LargeRadioButton.Checked = true;
					break;
			}

			// Both spinners accept only 5 to 50. A PaddingX of 0, for example, makes the Value
			// setter throw ArgumentOutOfRangeException during Load.
			_XNumericUpDown.Value = PaddingX;
			_YNumericUpDown.Value = PaddingY;

			_SetCheckBox();
		}
		private void _SetCheckBox()
		{
			switch( QRPosition )
			{
				case Position.TopLeft:
					_TLCheckBox.Checked = true;
					break;

				case Position.TopRight:
					_TRCheckBox.Checked = true;
					break;

				case Position.BottonLeft:
					_BLCheckBox.Checked = true;
					break;

				case Position.BottonRight:
					_BRCheckBox.Checked = true;
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// The four corner check boxes act as one exclusive choice. Clicking a box forces it
		/// checked and clears the other three, so clicking an already-checked box does not uncheck
		/// it.
		/// </summary>
		private void _TLCheckBox_Click( object sender, EventArgs e )
		{
			this._TLCheckBox.Checked = true;
			this._TRCheckBox.Checked = false;
			this._BLCheckBox.Checked = false;
			this._BRCheckBox.Checked = false;

			QRPosition = Position.TopLeft;
		}

		private void _TRCheckBox_Click( object sender, EventArgs e )
		{
			this._TRCheckBox.Checked = true;
			this._TLCheckBox.Checked = false;
			this._BLCheckBox.Checked = false;
			this._BRCheckBox.Checked = false;

			QRPosition = Position.TopRight;
		}

		private void _BLCheckBox_Click( object sender, EventArgs e )
		{
			this._BLCheckBox.Checked = true;
			this._TLCheckBox.Checked = false;
			this._TRCheckBox.Checked = false;
			this._BRCheckBox.Checked = false;

			QRPosition = Position.BottonLeft;
		}

		private void _BRCheckBox_Click( object sender, EventArgs e )
		{
			this._BRCheckBox.Checked = true;
			this._TLCheckBox.Checked = false;
			this._TRCheckBox.Checked = false;
			this._BLCheckBox.Checked = false;

			QRPosition = Position.BottonRight;
		}

		/// <summary>
		/// Also runs when Load assigns the initial value, writing the same number back.
		/// </summary>
		private void _XNumericUpDown_ValueChanged( object sender, EventArgs e )
		{
			PaddingX = (int)_XNumericUpDown.Value;
		}

		private void _YNumericUpDown_ValueChanged( object sender, EventArgs e )
		{
			PaddingY = (int)_YNumericUpDown.Value;
		}

		private void _LinkLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			try
			{
				System.Diagnostics.Process.Start( "https://help.example/sed-docs/qrcode" );
			}
			catch
			{

			}
		}

		/// <summary>
		/// These handlers set the size without testing Checked, so they also run when their button
		/// becomes unchecked.
		/// </summary>
		private void _SmallRadioButton_CheckedChanged( object sender, EventArgs e )
		{
			QRSize = 2;
		}

		private void _MediumRadioButton_CheckedChanged( object sender, EventArgs e )
		{
			QRSize = 3;
		}

		private void _LargeRadioButton_CheckedChanged( object sender, EventArgs e )
		{
			QRSize = 4;
		}
	}
}
