/*
 * Wraps another column value provider and forwards every grid event and query to it, changing only
 * what column 0 shows. For that column it reads the row's coordination result and returns one of
 * three decision icons, or a question-mark icon for anything else. Values for all other columns
 * come from the wrapped provider, which also still handles editing, clicks and parsing for column
 * 0.
 */
using System;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes
{
	internal class ResultOfApprovalColumnValueProvider : IColumnValueProvider
	{
		#region Fields

		/// <summary>
		/// The wrapped provider is set once in the constructor and is never null afterwards.
		/// </summary>
		private IColumnValueProvider _ColumnValueProviderBase;

		#endregion

		#region Constructor

		public ResultOfApprovalColumnValueProvider(IColumnValueProvider columnValueProviderBase)
		{
			// Rejecting null here lets every forwarding member call the wrapped provider without
			// checks.
			if (columnValueProviderBase == null)
			{
				throw new ArgumentNullException("columnValueProviderBase");
			}

			_ColumnValueProviderBase = columnValueProviderBase;
		}
		#endregion

		#region IColumnValueProvider Members

		/// <summary>
		/// This and the following pass-through members keep the wrapped provider's behaviour for
		/// all columns, column 0 included.
		/// </summary>
		public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
		{
			_ColumnValueProviderBase.EditingControlShowing(e);
		}

		public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
		{
			_ColumnValueProviderBase.CacheData(firstRow, lastRow, cachedObjects);
		}

		public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
		{
			_ColumnValueProviderBase.CellContentClick(rowObject, columnFieldSettings, e);
		}

		public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
		{
			_ColumnValueProviderBase.CellContentDoubleClick(rowObject, columnFieldSettings, e);
		}

		public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
		{
			_ColumnValueProviderBase.CellValueCommited(rowObject, columnFieldSettings, e);
		}

		public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
		{
			_ColumnValueProviderBase.CellParsing(rowObject, columnFieldSettings, e);
		}

		public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
		{
			_ColumnValueProviderBase.CellEndEdit(rowObject, columnFieldSettings, e);
		}

		public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
		{
			_ColumnValueProviderBase.CellBeginEdit(rowObject, columnFieldSettings, e);
		}

		public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
		{
			// Column 0 is answered entirely here and never reaches the wrapped provider, so any
			// value it would give for that column is ignored.
			if (e.ColumnIndex == 0)
			{
				// A row without an object gives an empty cell rather than the question-mark icon.
				if (rowObject == null)
				{
					return null;
				}

				IObjectPropertyHolder visePointUserDecision = rowObject[PropertyTags.EDMS_Routes_VisePoint.CoordinationResult];
				// A missing holder, or one whose value does not exist, falls through to the
				// question-mark icon.
				if (visePointUserDecision != null && visePointUserDecision.Exists == true)
				{
					DS.OID visePointUserDecisionOID = visePointUserDecision.OID;
					// The result OID is compared with three known results in turn: agree, not
					// agree, then taken off from concordance.
					if (OID.Equals(visePointUserDecisionOID, ExternalModules.BusinessLogic.Coordination.Schema.Result.AgreeOID))
					{
						return Resources.image_Agree_16x16;
					}
					else if (OID.Equals(visePointUserDecisionOID, ExternalModules.BusinessLogic.Coordination.Schema.Result.NotAgreeOID))
					{
						return Resources.image_NotAgree_16x16;
					}
					else if (OID.Equals(visePointUserDecisionOID, ExternalModules.BusinessLogic.Coordination.Schema.Result.TakenOffFromConcordanceOID))
					{
						return Resources.image_Stop_16x16;
					}
				}

				// This is reached both when there is no result and when the result matches none of
				// the three known ones, so any other result value is shown as undecided.
				return Resources.image_Question;
			}

			// Every column other than 0 gets its value from the wrapped provider unchanged.
			return _ColumnValueProviderBase.QueryCellValue(rowObject, columnFieldSettings, e);
		}

		public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
		{
			_ColumnValueProviderBase.CellClick(rowObject, columnFieldSettings, e);
		}

		public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
		{
			_ColumnValueProviderBase.CellMouseMove(rowObject, columnFieldSettings, e);
		}

		public void MouseMove(DataGridView dataGridView, MouseEventArgs e)
		{
			_ColumnValueProviderBase.MouseMove(dataGridView, e);
		}

		#endregion
	}
}
