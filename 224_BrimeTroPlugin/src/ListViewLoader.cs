/*
 * Shows an array of MessageInfo records in a WinForms ListView, one row per record, with seven
 * columns (id, start time, processed bytes, finish time, organization, content, error message) and
 * a state icon chosen by _GetImageKey. FillList is the entry point: it keys the incoming records
 * by UniqueID and, when the row count matches and every existing row's UniqueID is still present,
 * patches each row in place through _ApplyUpdates; otherwise it rebuilds all rows with
 * _CreateListViewItem. Each row's Tag holds the MessageInfo it currently shows, and both paths
 * rely on it to read the old record.
 */
using System;
using System.Windows.Forms;
using BrimeTro.ExternalModule;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Formatters;

namespace BrimeTro.Plugin
{
	internal class ListViewLoader
	{
		/// <summary>
		/// Keys returned by _GetImageKey and assigned to ListViewItem.ImageKey; they are looked up
		/// in the list view's image list, so they must match its keys for an icon to appear.
		/// </summary>
		public const string IMAGE_KEY_IN_PROGRESS = "inprogress";

        public const string IMAGE_KEY_WAITING_IN_QUEUE = "wait";

		public const string IMAGE_KEY_DONE_ACK = "ack";

		public const string IMAGE_KEY_DONE_DOCUMENT = "document";

		public const string IMAGE_KEY_FAILED = "failed";

		/// <summary>
		/// Builds a new row: the item text is MsgID (column 0), followed by six subitems in the
		/// order the column indices in _ApplyUpdates expect; Tag keeps the record so a later
		/// refresh can compare against it.
		/// </summary>
		private ListViewItem _CreateListViewItem(MessageInfo item)
		{
			var lvItem = new ListViewItem(item.MsgID) { Tag = item };
			
			string startTimeStr = "";
            // MinValue means the start time is not set and leaves the cell blank; otherwise the
            // DateTime is shown in its default current-culture form.
            if (item.StartTime != DateTime.MinValue)
                startTimeStr = String.Format("{0}", item.StartTime);
	        var startTimeSub = new ListViewItem.ListViewSubItem() { Text = startTimeStr };

			string processedBytesStr = "";
            // Zero bytes gives an empty cell rather than a formatted zero size.
            if (item.ProcessedBytes != 0)
                processedBytesStr = InformationSizeFormatter.ToString(item.ProcessedBytes);
            var processedBytesSub = new ListViewItem.ListViewSubItem() { Text = processedBytesStr };

            var finishTimeSub = new ListViewItem.ListViewSubItem() { Text = DateUtil.GetDateTimeStr(item.FinishTime) };
            var orgSub = new ListViewItem.ListViewSubItem() { Text = item.OrganizationName };
            var contentSub = new ListViewItem.ListViewSubItem() { Text = item.Content };
            var messageSub = new ListViewItem.ListViewSubItem() {Text = item.ErrorMessage};

			// Subitems must be added in exactly this order because _ApplyUpdates addresses them by
			// index 1 to 6.
			lvItem.SubItems.Add(startTimeSub);
			lvItem.SubItems.Add(processedBytesSub);
			lvItem.SubItems.Add(finishTimeSub);
			lvItem.SubItems.Add(orgSub);
			lvItem.SubItems.Add(contentSub);
            lvItem.SubItems.Add(messageSub);
			lvItem.ImageKey = this._GetImageKey(item);

			return lvItem;
		}

		/// <summary>
		/// Started gives in progress; Finished gives ack when Acknowledgement is set, otherwise
		/// document; Unspecified counts as failed once a finish time is set and as waiting before
		/// that; any other state is failed if it has an error message and waiting otherwise.
		/// Example: Unspecified with a FinishTime and no error message still yields failed.
		/// </summary>
		private string _GetImageKey(MessageInfo item)
		{
			if (item.State == DownloadState.Started)
				return IMAGE_KEY_IN_PROGRESS;

			if (item.State == DownloadState.Finished )
			{
				if (item.Acknowledgement)
				{
					return IMAGE_KEY_DONE_ACK;
				}

				return IMAGE_KEY_DONE_DOCUMENT;
			}

			if (item.State == DownloadState.Unspecified)
			{
				if (item.FinishTime != DateTime.MinValue)
					return IMAGE_KEY_FAILED;
				return IMAGE_KEY_WAITING_IN_QUEUE;
			}

			// Reached only for states other than Started, Finished and Unspecified.
			if (!String.IsNullOrEmpty(item.ErrorMessage))
				return IMAGE_KEY_FAILED;

			return IMAGE_KEY_WAITING_IN_QUEUE;
		}

		/// <summary>
		/// функция обновляет список MessageInfo, слегка подкорректирует ListViewItem
		/// </summary>
		public void FillList(ListView listView, MessageInfo[] msgsBase, Label hintLabelForEmptyList)
		{
			// Declared outside the try so the finally block knows whether BeginUpdate was called
			// and must be paired with EndUpdate.
			bool doFullAdd = false;

			try
			{
				// Если в новом списке элементов ниодного не осталось, то оно просто все очищает.
				if (msgsBase == null || msgsBase.Length == 0)
				{
					// Null or empty input clears every row; the finally block still runs and shows
					// the empty-list hint.
					listView.Items.Clear();
					return;
				}

				// карта новых сообщений
                var newMessagesMap = new Dictionary<string, MessageInfo>(StringComparer.CurrentCultureIgnoreCase);
				// формируем карту новых сообщений, в которой ключом является MessageInfo.UniqueID
				foreach (var item in msgsBase)
				{
					// Indexer assignment rather than Add, so a duplicate UniqueID (compared
					// case-insensitively under the current culture) keeps the last record instead
					// of throwing.
					newMessagesMap[item.UniqueID] = item;
				}

				// пытаемся просто обновить list
				if ( msgsBase.Length == listView.Items.Count )
				{
					// просматриваем содержимое списков, если в другом списке находится элемент, которого нет в
					// новом списке, то добавление будет полным, в случае, когда можно обновить имеющиеся, мы
					// будем проходить по старому списку, и обновлять добавлять элементы из новых списков.
					foreach (ListViewItem li in listView.Items)
					{
						// The cast expects every row to have been created here with a MessageInfo
						// Tag.
						var myMessageInfo = (MessageInfo) li.Tag;
						// если в новом списке нет элемента, 
						if ( !newMessagesMap.ContainsKey( myMessageInfo.UniqueID ) )
						{
							// One missing id is enough to force a rebuild. Example: rows A, B, C
							// and new records A, B, D: C is not in the map, so the whole list is
							// rebuilt.
							doFullAdd = true;
							break;
						}
					}
				}
				else
				{
					// количество элементов изменилось
					doFullAdd = true;
				}

				// если нужно осуществить полное добавление, то сначала чистим listView.Items
				if (doFullAdd)
				{
					// Repainting is suppressed while all rows are cleared and re-added; EndUpdate
					// sits in finally so an exception while building rows does not leave the
					// control frozen.
					listView.BeginUpdate();

					listView.Items.Clear();

					// Rows are added in msgsBase order, so a rebuild takes the new ordering, while
					// the in-place path keeps the existing row order.
					foreach (MessageInfo item in msgsBase)
					{
						var newLvItem = this._CreateListViewItem(item);
						listView.Items.Add(newLvItem);
					}
				}
				else
				{
					// получить новые данные просто и без заморочек
					foreach (ListViewItem li in listView.Items)
					{
                        var myMessageInfo = (MessageInfo) li.Tag;
						// The lookup cannot miss here, since the loop above confirmed that every
						// row's UniqueID is in the map.
						var newMessageInfo = newMessagesMap[myMessageInfo.UniqueID];
						_ApplyUpdates(myMessageInfo, newMessageInfo, li);
					}
				}
			}
			finally
			{
				if (doFullAdd)
				{
					listView.EndUpdate();
				}

				// The hint is shown exactly when no rows remain, including after the early return
				// for empty input.
				hintLabelForEmptyList.Visible = listView.Items.Count == 0;
			}
		}

		/// <summary>
		/// Применить список обновлений в ListViewItem
		/// </summary>
		private void _ApplyUpdates(MessageInfo msg1, MessageInfo msg2, ListViewItem li)
		{
			// These indices mirror the order in which _CreateListViewItem adds the item text and
			// subitems; the two must change together.
			const int columnMsgId = 0;
			const int columnStartTime = 1;
			const int columnProcessedBytes = 2;
			const int columnFinishTime = 3;
			const int columnOrgName = 4;
			const int columnContent = 5;
			const int columnMessage = 6;

			// MsgID
			if ( msg1.MsgID != msg2.MsgID )
			{
				li.SubItems[columnMsgId].Text = msg2.MsgID;
			}

			// Image
			string newImageKey = this._GetImageKey(msg2);
			// The icon is reassigned only when the key differs; Tag is switched to the new record
			// so the next FillList compares against it.
			string oldImageKey = _GetImageKey(msg1);
            li.Tag = msg2;
			if ( oldImageKey != newImageKey )
			    li.ImageKey = newImageKey;

			// Content
			if (msg1.Content != msg2.Content)
			{
				li.SubItems[columnContent].Text = msg2.Content;
			}

			// ProcessedBytes
			if (msg1.ProcessedBytes != msg2.ProcessedBytes)
			{
				string processedBytesStr = string.Empty;
                // Same rule as on creation: zero shows as an empty cell.
                if (msg2.ProcessedBytes != 0)
                    processedBytesStr = InformationSizeFormatter.ToString(msg2.ProcessedBytes);
				li.SubItems[columnProcessedBytes].Text = processedBytesStr;
			}

			// MessageInfo.Message
			if (msg1.ErrorMessage != msg2.ErrorMessage)
			{
				li.SubItems[columnMessage].Text = msg2.ErrorMessage;
			}
			
			// MessageInfo.FinishDate
            if (msg1.FinishTime != msg2.FinishTime)
				li.SubItems[columnFinishTime].Text = DateUtil.GetDateTimeStr(msg2.FinishTime);

            // Organization Name
            if (msg1.OrganizationName != msg2.OrganizationName)
                li.SubItems[columnOrgName].Text = msg2.OrganizationName;

            // Start Time
            if (msg1.StartTime != msg2.StartTime)
                li.SubItems[columnStartTime].Text = DateUtil.GetDateTimeStr(msg2.StartTime);
		}
	}
}
