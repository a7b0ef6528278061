/*
 * Edits a range as two child value editors placed in the outer columns of a three-column table,
 * with the dash label fixed in the middle column. Assigning either child routes that child's
 * ValueChanged into this control's own ValueChanged. For property-holder adapters, assigning a
 * child also seeds a default bound. Loading, building, resetting and the emptiness check all
 * delegate to both children, so both must be assigned before any of them is called.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
	internal partial class RangeValueEditorControl : ValueEditorBaseControl
	{
		public RangeValueEditorControl()
		{
			InitializeComponent();
		}

		#region #	Nested Controls												#

		/// <summary>
		/// Left bound editor; the setter places it in column 0.
		/// </summary>
		private ValueEditorBaseControl _LeftValueEditorControl;
		public ValueEditorBaseControl LeftValueEditorControl
		{
			get
			{
				return _LeftValueEditorControl;
			}
			set
			{
				// The child is installed first so the default written below reaches the newly
				// attached editor; reassigning the same instance returns early in the helper but
				// still reseeds the default.
				_SetChildControlInTable(value, ref _LeftValueEditorControl, 0);
				ObjectPropertyControlHolderAdapter preprocessor = _LeftValueEditorControl as ObjectPropertyControlHolderAdapter;
				if (preprocessor != null)
				{
					if (preprocessor.Attribute != null)
					{
						// Numeric formats start blank; every other format, and an adapter with no
						// attribute, starts at midnight at the start of the current day.
						switch (preprocessor.Attribute.Format)
						{
							case AttributeFormat.Int32:
							case AttributeFormat.Int64:
							case AttributeFormat.Int16:
							case AttributeFormat.Double:
							case AttributeFormat.InformationSize:
							case AttributeFormat.Currency:
							case AttributeFormat.Int32Hex:
							case AttributeFormat.Int16Hex:
							case AttributeFormat.Int64Hex:
								preprocessor.Value = string.Empty;
								break;
							default:
								preprocessor.Value = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0, 0, 0);
								break;
						}
					}
					else
					{
						preprocessor.Value = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0, 0, 0);
					}
				}
			}
		}

		private ValueEditorBaseControl _RightValueEditorControl;
		public ValueEditorBaseControl RightValueEditorControl
		{
			get
			{
				return _RightValueEditorControl;
			}
			set
			{
				// The right bound sits in column 2, past the delimiter label in column 1.
				_SetChildControlInTable(value, ref _RightValueEditorControl, 2);
				ObjectPropertyControlHolderAdapter preprocessor = _RightValueEditorControl as ObjectPropertyControlHolderAdapter;
				if (preprocessor != null)
				{
					if (preprocessor.Attribute != null)
					{
						switch (preprocessor.Attribute.Format)
						{
							case AttributeFormat.Int32:
							case AttributeFormat.Int64:
							case AttributeFormat.Int16:
							case AttributeFormat.Double:
							case AttributeFormat.InformationSize:
							case AttributeFormat.Currency:
							case AttributeFormat.Int32Hex:
							case AttributeFormat.Int16Hex:
							case AttributeFormat.Int64Hex:
								preprocessor.Value = string.Empty;
								break;
							default:
								// Today plus one day minus one tick is the last instant of the
								// current day, 23:59:59.9999999, so with the left default the
								// range covers the whole day inclusively.
								preprocessor.Value = System.DateTime.Today.AddDays(1).AddTicks(-1);
								break;
						}
					}
					else
					{
						preprocessor.Value = System.DateTime.Today.AddDays(1).AddTicks(-1);
					}
				}
			}
		}

		/// <summary>
		/// Swaps the editor held in controlStorage for control at the given column. The old editor
		/// is unsubscribed and removed so it stops feeding ValueChanged; the new one gets zero
		/// margin, top docking, row 0 and a subscription. A null control just removes the current
		/// one. Layout is resumed in finally even if a step throws.
		/// </summary>
		private void _SetChildControlInTable(ValueEditorBaseControl control, ref ValueEditorBaseControl controlStorage, int column)
		{
			// Reassigning the same instance would otherwise subscribe the handler a second time.
			if (object.ReferenceEquals(control, controlStorage))
			{
				return;
			}
			_TableLayoutPanel.SuspendLayout();
			try
			{
				TableLayoutControlCollection nestedControls = _TableLayoutPanel.Controls;
				if (controlStorage != null)
				{
					controlStorage.ValueChanged -= _EditorControl_ValueChanged;
					nestedControls.Remove(controlStorage);
				}
				if (control != null)
				{
					control.Margin = new Padding(0);
					control.Dock = DockStyle.Top;
					nestedControls.Add(control, column, 0);
					control.ValueChanged += _EditorControl_ValueChanged;
				}
				controlStorage = control;
			}
			finally
			{
				_TableLayoutPanel.ResumeLayout();
			}
		}

		private void _EditorControl_ValueChanged(object sender, System.EventArgs e)
		{
			OnValueChanged();
		}

		#endregion

		#region #	Methods & Properties										#

		public override void LoadExpressionValue(Expression expression)
		{
			// A non-RangeExpression argument throws InvalidCastException here.
			RangeExpression rangeExpression = (RangeExpression)expression;
			LeftValueEditorControl.LoadExpressionValue(rangeExpression.StartExpression);
			RightValueEditorControl.LoadExpressionValue(rangeExpression.EndExpression);
		}

		public override Expression BuildExpression()
		{
			return new RangeExpression()
			{
				StartExpression = LeftValueEditorControl.BuildExpression(),
				EndExpression = RightValueEditorControl.BuildExpression(),
			};
		}

		public override void ResetValue()
		{
			LeftValueEditorControl.ResetValue();
			RightValueEditorControl.ResetValue();
		}

		public override bool IsEmpty
		{
			get
			{
				// The range counts as empty when either bound is empty, not only when both are.
				return LeftValueEditorControl.IsEmpty || RightValueEditorControl.IsEmpty;
			}
		}

		#endregion

	}
}
