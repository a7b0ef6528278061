using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Verification
{
	/// <summary>
	/// Value provider for the signature grid: column 0 shows the check state image of the row's
	/// signature, with the check description as its tooltip; all other cells come from the
	/// wrapped provider.
	/// </summary>
	public class DigitalSignatureViewColumnValueProvider : BaseColumnValueProvider
	{
		public DigitalSignatureViewColumnValueProvider(IObjectContainerView containerView, IColumnValueProvider columnValueProvider)
			: base(containerView, columnValueProvider)
		{
			SignaturesStatesCalculator = new SignaturesStatesCalculator();
		}

		/// <summary>
		/// The verifier's states; until it is set every row reports None.
		/// </summary>
		public ISignatureStateCalculator SignaturesStatesCalculator { get; set; }

		public override object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
		{
			if (e.ColumnIndex == 0 && rowObject != null)
			{
				ISignatureStateCalculator states = SignaturesStatesCalculator;
				string description;
				SignatureState state;
				lock (states)
				{
					state = states.GetState(rowObject.Id, out description);
				}
				columnFieldSettings.DataGridViewColumn.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = description;
				return states.GetStateImage(state);
			}
			return base.QueryCellValue(rowObject, columnFieldSettings, e);
		}
	}
}
