/*
 * DataGridView that turns the space key into a CustomKeyDown event and keeps Left, Right, Home and
 * End inside an open combo box editor.
 */
#region

using System;
using System.Windows.Forms;

#endregion

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
	internal class CustomDataGridView : DataGridView
	{
		private const int WM_KEYDOWN = 0x0100;
		private const int VK_SPACE = 0x20;

		#region Delegates and Events (1) 

		public event EventHandler CustomKeyDown;

		#endregion Delegates and Events 

		#region Methods (2) 

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_KEYDOWN && (int)m.WParam == VK_SPACE)
			{
				if (CustomKeyDown != null)
					CustomKeyDown(this, EventArgs.Empty);
				// Returning without calling the base swallows the key, so the grid itself never
				// sees space.
				return;
			}
			base.WndProc(ref m);
		}

		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			if (e.KeyData == Keys.Left || e.KeyData == Keys.Right || e.KeyData == Keys.Home || e.KeyData == Keys.End)
			{
				// Returning false leaves these keys to the combo box instead of moving to another
				// cell.
				if (EditingControl != null && EditingControl.GetType() == typeof(DataGridViewComboBoxEditingControl) && EditingControl is ComboBox)
					return false;
			}
			return base.ProcessDataGridViewKey(e);
		}

		#endregion Methods 
	}
}
