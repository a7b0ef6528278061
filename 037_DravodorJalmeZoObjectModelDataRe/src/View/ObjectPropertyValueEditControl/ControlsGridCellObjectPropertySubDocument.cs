namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl
{
	using System;

	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.FUIS.ControlsGrid;


	/// <summary>
	/// Grid cell wrapper around the editor of a sub-document reference. The value is buffered
	/// until the editor exists.
	/// </summary>
	public class ControlsGridCellObjectPropertySubDocument : ControlsGridCellEditBase
	{
		private SubDocumentValueEditorControl _EditorControl;
		private readonly IAttributeDescriptionHolder _Attribute;
		private object _Value;

		public ControlsGridCellObjectPropertySubDocument(IAttributeDescriptionHolder attribute)
		{
			_Attribute = attribute;
		}

		public override void CreateControl()
		{
			if (_EditorControl != null)
				return;

			_EditorControl = new SubDocumentValueEditorControl();
			_EditorControl.Location = DefaultLocation;
			_EditorControl.Anchor =
				System.Windows.Forms.AnchorStyles.Top |
				System.Windows.Forms.AnchorStyles.Left |
				System.Windows.Forms.AnchorStyles.Right;
			_EditorControl.AccessibleName = AccessibleName;
			_EditorControl.Attribute = _Attribute;
			_EditorControl.OnValueChanged += _EditorControl_OnValueChanged;

			Control = _EditorControl;

			_ApplyValue();
		}

		private void _EditorControl_OnValueChanged(object sender, EventArgs e)
		{
			base.ComponentValueChanged(_EditorControl.Value);
		}

		protected override object ValueFromComponentInCell
		{
			get { return _EditorControl == null ? _Value : _EditorControl.Value; }
			set
			{
				_Value = value;
				_ApplyValue();
			}
		}

		private void _ApplyValue()
		{
			if (_EditorControl == null)
				return;

			try
			{
				RaiseBeforeValueChanging(_Value);
				_EditorControl.Value = _Value;
			}
			catch (SetValueCanceledException)
			{
				return;
			}

			RaiseAfterValueChanged();
		}

		public override bool IsEmpty
		{
			get { return _EditorControl == null ? _Value == null : _EditorControl.Value == null; }
		}

		public override bool ReadOnly
		{
			get { return _EditorControl != null && _EditorControl.ReadOnly; }
			set { _EditorControl.ReadOnly = value; }
		}

		public override int ErrorProviderPosition
		{
			get { return -64; }
		}
	}
}
