/*
 * Grid editing control for an AccountOptions cell: a disabled text box shows the flags as text,
 * and a "..." button opens AccountSettingsForm to change them. The cell passes the current flags
 * in through Value, whose setter stores them, marks the edit as changed, redraws the text and
 * marks the grid's current cell dirty. The button path rebuilds the flags from the dialog and goes
 * through the same setter. The grid reads the result back as an AccountOptionsDescriptor through
 * EditingControlFormattedValue.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

#endregion

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof (ButtonAndTextBoxEditorControl), "AccountSettingsDescriptor.bmp")]
	internal partial class ButtonAndTextBoxEditorControl : UserControl, IDataGridViewEditingControl
	{
		#region Constructors (1) 

		public ButtonAndTextBoxEditorControl()
		{
			InitializeComponent();
		}

		#endregion Constructors 

		#region Delegates and Events (1) 

		// Events (1) 

		public event EventHandler AfterButtonClick;

		#endregion Delegates and Events 

		#region Methods (4) 

		// Public Methods (2) 

		public void Clear()
		{
			textBox1.Text = String.Empty;
			// With no stored flags, Value returns null and the formatted value falls back to an
			// empty flag set.
			_AccountOptions = null;
		}

		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
		}

		// Private Methods (2) 

		private void button1_Click(object sender, EventArgs e)
		{
			// Without a stored value, the dialog opens with every box cleared.
			AccountOptions currentValue = 0;
			if (_AccountOptions.HasValue) 
				currentValue = _AccountOptions.Value;
			using (var accountSettingsForm = new AccountSettingsForm(currentValue))
			{
				if (accountSettingsForm.ShowDialog() == DialogResult.OK)
				{
					//считываем значения галочек с формы.
					currentValue = 0;
					// Rebuilding starts from 0, so boxes the user cleared drop their flags, and
					// each ticked box ORs its flag back in.
					if (accountSettingsForm.UserMustChangePasswordAtNextLogon)
						currentValue |= AccountOptions.ChangePasswordOnNextLogon;
					if (accountSettingsForm.UserCannotChangePassword)
						currentValue |= AccountOptions.UserCannotChangePassword;
					if (accountSettingsForm.PasswordNeverExpires)
						currentValue |= AccountOptions.PasswordNeverExpires;
					if (accountSettingsForm.AccountIsDisabled)
						currentValue |= AccountOptions.Disabled;

					// Going through the Value setter updates the text and marks the grid cell
					// dirty before listeners hear of the click. Cancel leaves everything
					// unchanged.
					Value = currentValue;

					//вызываем событие, если обработчик зарегестрирован, после того как нажали клавишу...
					if (AfterButtonClick != null)
						AfterButtonClick(this, EventArgs.Empty);
				}
			}
		}

		private void _ReloadText()
		{
            // Only reached from the Value setter after a value was stored, so the nullable always
            // holds a value here.
            var value = new AccountOptionsDescriptor(_AccountOptions.Value);
			textBox1.Text = value.ToString();
		}

		#endregion Methods 

		#region Properties (8) 

		private DataGridView _DataGridView;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DataGridView EditingControlDataGridView
		{
			get { return _DataGridView; }
			set { _DataGridView = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object EditingControlFormattedValue
		{
			get
			{
				var value = (AccountOptions) 0;
				if (Value != null)
					value = (AccountOptions) Value;
				// Wraps the flags in the descriptor type the cell declares as its formatted value
				// type. When no value is stored, the descriptor holds 0.
				return new AccountOptionsDescriptor(value);
			}
			set
			{
				var val = value as AccountOptionsDescriptor;
				if (val != null)
					Value = val.Options;
			}
		}

		private AccountOptions? _AccountOptions;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public object Value
		{
			get
			{
				if (_AccountOptions.HasValue)
					return _AccountOptions.Value;
				else
					return null;
			}
            set
            { //метод вызывается сразу при заполнении DataGridView'a значением из коллекции, 
                // Only AccountOptions is accepted. Null is ignored and keeps the previous value,
                // and any other type throws.
                if (value is AccountOptions)
				{
					_AccountOptions = (AccountOptions)value;
					_ValueChanged = true; //c т.з. DataGridViewColumn - то самое значение которое было взято из коллекции является установленным, поэтому выставляем минуя свойство.
					_ReloadText();
					FireOnValueChanged();
				}
				else
					if (value != null)
						throw new InvalidOperationException("Value of DS.OID type expected.");
			}
		}

		private bool _ValueChanged;
		/// <summary>
		/// Starts at -1 until the grid assigns the row being edited.
		/// </summary>
		private int _EditingControlRowIndex = -1;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int EditingControlRowIndex
		{
			get { return _EditingControlRowIndex; }
			set { _EditingControlRowIndex = value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EditingControlValueChanged
		{
			get { return _ValueChanged; }
			set
			{
				_ValueChanged = value;
			}
		}

		#endregion Properties 

		#region Other (10) 

		// Public Methods (3) 

		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			var key = keyData & Keys.KeyCode;
			// Enter and the navigation keys End, Home, Left, Up, Right and Down stay with this
			// control instead of moving the grid's selection. Modifier bits are masked off first,
			// so Shift+Left counts as well.
			if (key == Keys.Return || (key >= Keys.End && key <= Keys.Down))
				return true;

			return false;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Cursor EditingPanelCursor
		{
			get { return Cursor; }
		}

		public  object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return EditingControlFormattedValue;
		}

		#endregion Other 

		/// <summary>
		/// Вызывается при создании нового контрола. 
		/// </summary>
		public void PrepareEditingControlForEdit(bool selectAll)
		{
		}

		/// <summary>
		/// Гарантирует какой-либо перерасчет размеров ячейки (используется в алгоритме перерасчета размеров)
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool RepositionEditingControlOnValueChange
		{
			get { return false; }
		}

		/// <summary>
		/// Вызывается при смене значения. 
		/// </summary>
		protected void FireOnValueChanged()
		{
			if (!_AccountOptions.HasValue)
				return;
			// Before the control is attached to a grid, there is nothing to notify.
			if (_DataGridView != null)
				_DataGridView.NotifyCurrentCellDirty(true);
		}
	}
}
