using System;
using System.Collections.Generic;
using System.IO;

using JalmeZoDD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using TQ = Dravodor.TemplateLibrary.Queue;
using IO = Dravodor.TemplateLibrary.IO;

using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Queue.Reload
{
    internal class Reloader : TQ.IQueueReloader
    {   
        // Интервал перезагрузки очереди из БД, часы
        public const int RELOAD_INTERVAL_HOURS = 3;

        private TQ.IDateSupplier _DateSupplier = null;
        private JalmeZoDD.IObjectDataManager _Obj = null;
  
        private ISendRecordLoader _RecordLoader = null;

        public Reloader(TQ.IDateSupplier dateSupplier, JalmeZoDD.IObjectDataManager obj,
            ISendRecordLoader recordLoader)
        {
            _DateSupplier = dateSupplier ?? throw new ArgumentNullException(nameof(dateSupplier));
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
            _RecordLoader = recordLoader ?? throw new ArgumentNullException(nameof(recordLoader));
        }

        private DateTime _LastReloadTime = DateTime.MinValue; // время последней перезагрузки очереди

        #region IQueueReloader

        /// <summary>
        /// True when the reload beacon file is found, on the first check, then again once
        /// RELOAD_INTERVAL_HOURS have passed since the last Load, e.g. loaded at 09:00, due again at 12:00.
        /// </summary>
        public bool ReloadRequired
        {
            get
            {
                if (_ReloadBeaconFound())
                    return true;

                // если никогда еще не пытались читать
                if (_LastReloadTime == DateTime.MinValue)
                    return true;

                // Uses the injected date supplier rather than the system clock, so time can be
                // substituted in tests.
                if ((_DateSupplier.Now - _LastReloadTime).TotalHours >= RELOAD_INTERVAL_HOURS)
                    return true;

                return false;
            }
        }
     
        /// <summary>
        /// Файл сигнализации запроса на ручное обновление очереди.
        /// </summary>
        private const string _RELOAD_BEACON_FILE_NAME = "vchasno.reload.queue.now.txt";

        /// <summary>
        /// Проверка наличия файла сигнализации запроса на ручное обновление очереди.
        /// Если файл есть - удаляется. 
        /// </summary>
        /// <returns></returns>
        private bool _ReloadBeaconFound()
        {
            // The beacon lives in the shared organisation temp folder, so any process able to
            // write there can request a reload.
            string file_now = Path.Combine(
                IO.TempFolder.GetOrgTempFolder("Dravodor-On-Line"),
                _RELOAD_BEACON_FILE_NAME);

            if (File.Exists(file_now))
            {
                try
                {
                    // Deletion failure is swallowed; the beacon still counts as found, so an
                    // undeletable file reports true on every check.
                    File.Delete(file_now);
                }
                catch (Exception)
                {
                    // по любым вопросам, игнорируется
                }
               
                return true;
            }

            return false;
        }

        /// <summary>
        /// Загружаем все записи в очереди.
        /// </summary>
        /// <returns></returns>
        public TQ.IQueueObject[] Load()
        {
            // The reload time is stamped before querying, so a failing or empty load still waits a
            // full interval before the next attempt.
            _LastReloadTime = _DateSupplier.Now;

            Converters.Restrictions.PropertyRestrictionHelper prop_category_restr = new Converters.Restrictions.PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                                                       Schema.SendRecordQueue.Category.ID, DS.relopEQ.ConstVal);

            Converters.Restrictions.TableRestrictionHelper rh = new Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal, prop_category_restr);

            // OIDs записей, выбранные по исходящим документам
            DS.OID[] send_record_ids = _Obj.GetObjectsInContainers(new DS.TPropertyTag[] {
                Schema.DocumentOutgoing.Attributes.SendRecords.Tag
            }, rh, default(DS.SortOrderSet));

            // Returns null rather than an empty array when no records are queued; callers must
            // handle null.
            if (send_record_ids == null || send_record_ids.Length == 0)
                return null;

            TQ.IQueueObject[] objs = _RecordLoader.Load(send_record_ids);

            return objs;
        }

        #endregion

    }
}
