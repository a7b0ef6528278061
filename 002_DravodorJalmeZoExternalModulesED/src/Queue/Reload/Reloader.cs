/*
 * Decides when the outgoing send queue must be rebuilt from stored records, and does the rebuild.
 * ReloadRequired is true in three cases: a beacon file is found (and consumed), no load has
 * happened yet, or at least RELOAD_INTERVAL_HOURS have passed since the last Load. Load resets
 * that clock, queries the object store for queue records held in outgoing documents' record
 * containers, and hands their IDs to the record loader. The time of the last load is the only
 * state the two members share.
 */
using System;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.TemplateLibrary.IO;
using Dravodor.TemplateLibrary.Queue;
using TempFolder = Dravodor.TemplateLibrary.IO.TempFolder;
using SortOrderSet = DS.SortOrderSet;


namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Reload
{
	internal class Reloader : IQueueReloader
	{
		/// <summary>
		/// Compared with whole hours elapsed: with a last load at 09:00, ReloadRequired becomes
		/// true at 12:00 or later.
		/// </summary>
		public const int RELOAD_INTERVAL_HOURS = 3;
		private const string _RELOAD_BEACON_FILE_NAME = "edi.reload.queue.now.txt";

		public Reloader(IDateSupplier dateSupplier,
			IObjectDataManager obj,
			ISendRecordLoader recordLoader)
		{
			_DateSupplier = dateSupplier ?? throw new ArgumentNullException(nameof(dateSupplier));
			_Obj = obj ?? throw new ArgumentNullException(nameof(obj));
			_RecordLoader = recordLoader ?? throw new ArgumentNullException(nameof(recordLoader));
		}

		/// <summary>
		/// The checks run in order and stop at the first true one. The beacon file is therefore
		/// looked for, and deleted, on every read, even before the first load.
		/// </summary>
		public bool ReloadRequired
		{
			get
			{
				if (_ReloadBeaconFound())
				{
					return true;
				}
				if (_LastReloadTime == DateTime.MinValue)
				{
					return true;
				}
				if ((_DateSupplier.Now - _LastReloadTime).TotalHours >= RELOAD_INTERVAL_HOURS)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Seeing the beacon also consumes it: the file is deleted once found, so one dropped file
		/// triggers one reload. If the deletion throws, the beacon still counts as found.
		/// </summary>
		private bool _ReloadBeaconFound()
		{
			var fileFullPath = Path.Combine(TempFolder.GetOrgTempFolder("Dravodor-On-Line"), _RELOAD_BEACON_FILE_NAME);

			if (File.Exists(fileFullPath)) //есть файлик reload-beacon
			{
				try
				{
					File.Delete(fileFullPath);
				}
				catch (Exception ) //для multi-proc не критичен факт, если другвой процесс уже удалил файл
				{ }
				return true;
			}
			return false;
		}

		public IQueueObject[] Load()
		{
			// The clock is set before the query runs, so a failing or empty query still postpones
			// the next timed reload by the full interval.
			_LastReloadTime = _DateSupplier.Now;

			// Keeps only objects whose category equals the send-queue record category, wrapped in
			// an AND table restriction holding that single condition.
			PropertyRestrictionHelper rh1 =
					new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, SendRecordQueue.Category.ID, relopEQ.ConstVal);

			TableRestrictionHelper th1 = new TableRestrictionHelper(resAND.ConstVal,
				 new[] { rh1 });

			DS.OID[] queueRecordIDArray = _Obj.GetObjectsInContainers(
				new[] { DocumentOutgoing.Attributes.Records.Tag },
				th1, new SortOrderSet());

			// No matching records yields null rather than an empty array, so callers must handle
			// null.
			if (queueRecordIDArray == null || queueRecordIDArray.Length == 0)
			{
				return null;
			}

			var recordArrLoaded = _RecordLoader.Load(queueRecordIDArray);
			return recordArrLoaded;
		}

		#region Fields
		private DateTime _LastReloadTime = DateTime.MinValue;
		private readonly IDateSupplier _DateSupplier;
		private readonly IObjectDataManager _Obj;
		private readonly ISendRecordLoader _RecordLoader;
		#endregion
	}
}
