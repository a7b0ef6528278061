/*
 * Base user control for search value editors: derived editors override loading, building and
 * resetting, and report user edits through ValueChanged.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
	internal partial class ValueEditorBaseControl : UserControl
	{
		public ValueEditorBaseControl()
		{
			InitializeComponent();
		}

		#region #	Methods & Properties										#

		/// <summary>
		/// The base bodies throw NotImplementedException, so each derived editor must override
		/// this, BuildExpression and ResetValue.
		/// </summary>
		public virtual void LoadExpressionValue(Expression expression)
		{
			throw new NotImplementedException();
		}

		public virtual Expression BuildExpression()
		{
			throw new NotImplementedException();
		}

		public ValueEditorComposer ValueEditorComposer
		{
			get;
			set;
		}

		public virtual void ResetValue()
		{
			throw new NotImplementedException();
		}

		public virtual bool IsEmpty
		{
			get
			{
				// Editors that do not override this are never treated as empty.
				return false;
			}
		}

		#endregion

		#region #	Events														#

		public event EventHandler	ValueChanged;
		protected virtual void		OnValueChanged()
		{
			// Raised with this control as sender and empty event arguments.
			if (ValueChanged != null)
			{
				ValueChanged(this, EventArgs.Empty);
			}
		}

		#endregion

	}
}
