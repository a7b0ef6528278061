/*
 * Receives posted discussion messages and adds them to a grid. Because the class derives from
 * MarshalByRefObject, it can be called across remoting boundaries. Each message is queued under a
 * lock, and one background task drains the queue in order. For each message the task uses Invoke
 * to run on the grid's UI thread, appends a row to the grid's DataTable, selects that row and
 * scrolls it toward the middle, then pauses 200 ms. The task field is null whenever no drainer
 * runs, and it is set and cleared under the same lock, so at most one drainer exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion;
using Dravodor.JalmeZo.ExternalModules.DocumentDiscussion.Schema;

namespace Dravodor.JalmeZo.DocumentDiscussion.Plugin
{
	class Notificable : MarshalByRefObject, IDiscussionNotificable
	{
		public Notificable(DataGridView dataGridView)
		{
			_DataGridView = dataGridView;
		}

		private void _AddRecord(DiscussionRecordInfo info)
		{
			lock (_RecordsToAdd)
			{
				_RecordsToAdd.Add(info);
				// The drainer clears this field under the same lock when it finds the queue empty,
				// so a record added at any moment is either taken by the running drainer or starts
				// a new one.
				if (_ProcessingTask == null)
					_ProcessingTask = Task.Factory.StartNew(() => { _ProcessThread(); });
			}
		}

		private void _ProcessThread()
		{
			while (true)
			{
				DiscussionRecordInfo info = null;
				lock (_RecordsToAdd)
				{
					if (_RecordsToAdd.Count == 0)
					{
						_ProcessingTask = null;
						return;
					}
					info = _RecordsToAdd[0];
					_RecordsToAdd.Remove(info);
				}
				// On a null record, a missing grid or a failed Invoke, the loop stops. Records
				// still queued wait until the next MessagePosted starts a new drainer.
				if (info == null || _DataGridView == null)
					break;
				try
				{
					_DataGridView.Invoke(new Action(() =>
					{
						var table = _DataGridView.DataSource as System.Data.DataTable;
						if (table != null)
						{
							// The values must follow the table's column order.
							table.Rows.Add(info.From, info.FromID, info.To, info.CreationDate, info.Message);
							var lastRow = _DataGridView.Rows[table.Rows.Count - 1];
							if (lastRow != null)
							{
								_DataGridView.ClearSelection();
								lastRow.Selected = true;
								_ScrollGrid();
							}
						}
					}));
				}
				catch (Exception)
				{
					break;
				}
				System.Threading.Thread.Sleep(200);
			}
			lock (_RecordsToAdd)
			{
				_ProcessingTask = null;
			}
		}

		public void MessagePosted(DiscussionRecordInfo info)
		{
			if (_DataGridView == null)
				return;
			_AddRecord(info);
		}

		private void _ScrollGrid()
		{
			// The selected row is centred when it lies outside the middle band. For example, with
			// 10 rows shown, halfCount is 5; if the first shown row is 20 and the selected row is
			// 30, then 20 + 10 - 5 = 25 <= 30, so the first shown row becomes 25.
			var halfCount = _DataGridView.DisplayedRowCount(false) / 2;
			if (_DataGridView.FirstDisplayedScrollingRowIndex + halfCount > _DataGridView.SelectedRows[0].Index
			|| _DataGridView.FirstDisplayedScrollingRowIndex + _DataGridView.DisplayedRowCount(false) - halfCount <= _DataGridView.SelectedRows[0].Index)
			{
				var index = _DataGridView.SelectedRows[0].Index;
				// The result is clamped at 0 for rows near the top.
				index = Math.Max(index - halfCount, 0);
				_DataGridView.FirstDisplayedScrollingRowIndex = index;
			}
		}
		DataGridView _DataGridView;

		Task _ProcessingTask;
		List<DiscussionRecordInfo> _RecordsToAdd = new List<DiscussionRecordInfo>();
	}
}
