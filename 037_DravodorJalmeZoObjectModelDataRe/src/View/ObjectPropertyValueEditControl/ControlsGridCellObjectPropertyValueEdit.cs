/*
 * Shows an object-reference editor control as an editable grid cell and carries values between the
 * grid and that control. The control is created lazily in CreateControl, and a value set before
 * then is held in _Value and pushed to the control once it exists. The grid writes through
 * ValueFromComponentInCell, and user edits come back through the control's OnValueChanged to
 * ComponentValueChanged. MultiComboBoxHelper finds the semicolon-separated item around a ComboBox
 * caret.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl
{
	using System;

	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.FUIS;
	using Dravodor.FUIS.ControlsGrid;
	using Dravodor.FUIS.ControlsGrid.Interface;


	public class ControlsGridCellObjectPropertyValueEdit : ControlsGridCellEditBase, IControlsGridCellEdit2
	{
		#region p/r

		/// <summary>
		/// Null until CreateControl runs. Until then the Value and IsEmpty getters read _Value, and
		/// the ReadOnly getter returns a default.
		/// </summary>
		protected ObjectReferenceValueEditorControl _ObjectReferenceValueEditorControl;
		/// <summary>
		/// Kept from the constructor and handed to the editor control in CreateControl.
		/// </summary>
		private IAttributeDescriptionHolder _Attribute;

		/// <summary>
		/// Буфер на случай если Value установили до вызова CreateControl
		/// </summary>
		private object _Value;

		#endregion p/r

		#region Constructor

		public ControlsGridCellObjectPropertyValueEdit(IAttributeDescriptionHolder attribute)
		{
			this._Attribute = attribute;
		}

		#endregion Constructor

		#region CreateControl

		public override void CreateControl()
		{
			// A repeated call returns here, so the cell keeps one control and one event
			// subscription.
			if (_ObjectReferenceValueEditorControl != null)
			{
				return;
			}

			this._ObjectReferenceValueEditorControl = new ObjectReferenceValueEditorControl();

			this._ObjectReferenceValueEditorControl.Location = DefaultLocation;
			this._ObjectReferenceValueEditorControl.Anchor =
				System.Windows.Forms.AnchorStyles.Top |
				System.Windows.Forms.AnchorStyles.Left |
				System.Windows.Forms.AnchorStyles.Right;
			this._ObjectReferenceValueEditorControl.AccessibleName = AccessibleName;

			this._ObjectReferenceValueEditorControl.Attribute = this._Attribute;
			this._ObjectReferenceValueEditorControl.OnValueChanged += new EventHandler(_ObjectReferenceValueEditorControl_OnValueChanged);

			Control = this._ObjectReferenceValueEditorControl;

			// Pushes any value that was buffered through the setter before the control existed.
			_ApplyValue();
		}

		private void _ObjectReferenceValueEditorControl_OnValueChanged(object sender, EventArgs e)
		{
			// Hands the control's current value to the base class so the grid sees user edits.
			base.ComponentValueChanged(_ObjectReferenceValueEditorControl.Value);
		}

		#endregion CreateControl

		#region ValueFromComponentInCell

		protected override object ValueFromComponentInCell
		{
			get
			{
				if (this._ObjectReferenceValueEditorControl == null)
				{
					return this._Value;
				}

				return _ObjectReferenceValueEditorControl.Value;
			}
			set
			{
				// The value is stored first so it survives until the control exists. Before that,
				// _ApplyValue returns without doing anything.
				this._Value = value;
				this._ApplyValue();
			}
		}

		private void _ApplyValue()
		{
			if (this._ObjectReferenceValueEditorControl == null)
			{
				return;
			}

			// Skips the update when the control already holds the same non-null reference. A null
			// value is always applied again, so the before and after notifications are raised each
			// time null is set.
			if ((this._ObjectReferenceValueEditorControl.Value == this._Value) && (this._Value != null))
			{
				return;
			}

			// A SetValueCanceledException from either call returns early without raising the
			// after-change notification. _Value still keeps the new value in that case.
			try
			{
				this.RaiseBeforeValueChanging(this._Value);
				this._ObjectReferenceValueEditorControl.Value = this._Value;
			}
			catch (SetValueCanceledException)
			{
				return;
			}

			// Reached only when the control accepted the value.
			this.RaiseAfterValueChanged();
		}

		#endregion ValueFromComponentInCell

		#region IsEmpty

		public override bool IsEmpty
		{
			get
			{
				if (this._ObjectReferenceValueEditorControl == null)
				{
					// Before the control exists, the cell counts as empty when nothing has been
					// buffered.
					return this._Value == null;
				}

				return _ObjectReferenceValueEditorControl.Value == null;
			}
		}

		#endregion IsEmpty

		#region ReadOnly

		public override bool ReadOnly
		{
			get
			{
				if (this._ObjectReferenceValueEditorControl == null)
				{
					// Reports the cell as editable until the control exists.
					return false;
				}

				return _ObjectReferenceValueEditorControl.ReadOnly;
			}
			set
			{
				// This setter and the two methods below use the control directly, so they need
				// CreateControl to have run first.
				this._ObjectReferenceValueEditorControl.ReadOnly = value;
			}
		}

		#endregion ReadOnly

		#region ErrorProviderPosition

		public override int ErrorProviderPosition
		{
			get
			{
				return -64;
			}
		}

		#endregion ErrorProviderPosition

		#region ChoiceObject

		public override void ChoiceObject()
		{
			this._ObjectReferenceValueEditorControl.ChooseObject();
		}

		#endregion ChoiceObject

		#region OpenObject

		public void OpenObject()
		{
			this._ObjectReferenceValueEditorControl.OpenFormCurrentObject();
		}

		#endregion OpenObject
	}

	/// <summary>
	/// Функционал для редактирования списков объектов в мульти комбобоксе через определенные разделители.
	/// </summary>
	public class MultiComboBoxHelper
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="comboBox">Комбобокс.</param>
		public MultiComboBoxHelper(System.Windows.Forms.ComboBox comboBox)
		{
			this.ComboBox = comboBox;
		}

		/// <summary>
		/// Мульти-комбобокс.
		/// </summary>
		public System.Windows.Forms.ComboBox ComboBox { get; protected set; }

		/// <summary>
		/// Текущий редактируемый элемент.
		/// </summary>
		public string CurrentItem
		{
			get
			{
				// Picks a substring from the positions of the separators on either side of the
				// caret. For example, with text "ab;cd" and the caret at 1, the start is -1 and
				// the end is 2, which gives "ab".
				if (-1 == this.StartCurrentItemPosition)
				{
					if (-1 == this.EndCurrentItemPosition)
					{
						// When the text has no separator on either side, the whole text is
						// returned without trimming.
						return this.ComboBox.Text;
					}
					else
					{
						return this.ComboBox.Text.Substring(0, this.EndCurrentItemPosition).Trim();
					}
				}
				else
				{
					if (-1 == this.EndCurrentItemPosition)
					{
						return this.ComboBox.Text.Substring(this.StartCurrentItemPosition).Trim();
					}
					else
					{
						return
							this.ComboBox.Text.Substring(this.StartCurrentItemPosition,
							this.EndCurrentItemPosition - this.StartCurrentItemPosition).Trim();
					}
				}
			}
		}

		/// <summary>
		/// Позиция текущего редактируемого элемента.
		/// </summary>
		public int StartCurrentItemPosition
		{
			get
			{
				int startPos;

				string text = this.ComboBox.Text;

				if (string.IsNullOrEmpty(text))
				{
					return -1;
				}

				startPos = this.ComboBox.SelectionStart;

				// A caret that sits on a ';' belongs to the item on its left. For "ab;cd" with the
				// caret at 2, the scan starts at 1 and runs off the front, so the start is -1.
				if ((text.Length != startPos) && (text[startPos] == ';'))
				{
					startPos--;
				}

				while (true)
				{
					// Running past index 0 means the item begins at the start of the text, which
					// is signalled by -1.
					if (startPos < 0)
					{
						return -1;
					}

					// A caret at the end of the text has no character under it, so the scan steps
					// back once.
					if (text.Length == startPos)
					{
						startPos--;
						continue;
					}

					if (text[startPos] == ';')
					{
						return startPos + 1;
					}

					startPos--;
				}
			}
		}

		/// <summary>
		/// Позиция текущего редактируемого элемента.
		/// </summary>
		public int EndCurrentItemPosition
		{
			get
			{
				int endPos;

				string text = this.ComboBox.Text;

				if (string.IsNullOrEmpty(text))
				{
					return -1;
				}

				// Scans right from the caret, including the character under it, and does not step
				// back the way StartCurrentItemPosition does.
				endPos = this.ComboBox.SelectionStart;

				while (true)
				{
					if (endPos >= text.Length)
					{
						// With no separator to the right, the item runs to the end of the text,
						// which is signalled by -1.
						return -1;
					}

					if (text[endPos] == ';')
					{
						return endPos;
					}

					endPos++;
				}
			}
		}
	}
}
