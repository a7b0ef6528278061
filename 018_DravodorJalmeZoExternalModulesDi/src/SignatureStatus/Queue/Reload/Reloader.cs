/*
 * Decides when the queue should refill and supplies the documents for it. ReloadRequired is true
 * before the first load and again once three hours have passed since the last one. Load then
 * selects container contents whose queue flag equals 1 and wraps up to 5000 of them in QueueRecord
 * objects.
 */
using DS;
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Queue.Reload
{
    internal class Reloader : IQueueReloader
    {
        public const int RELOAD_INTERVAL_HOURS = 3;
        public const int _MAX_LOAD_COUNT = 5000;
        private IDateSupplier _DateSupplier;
        private IObjectDataManager _Obj;
        private DateTime _LastReloadTime = DateTime.MinValue;
        public Reloader(IDateSupplier dateSupplier, IObjectDataManager obj)
        {
            _DateSupplier = dateSupplier ?? throw new ArgumentNullException(nameof(dateSupplier));
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }
        /// <summary>
        /// Example: 2.5 hours after a load TotalHours is 2.5 and the result is false; at 3 hours or
        /// more it is true.
        /// </summary>
        public bool ReloadRequired
        {
            get
            {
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
        public IQueueObject[] Load()
        {
            // The time is stored before querying, so an empty result or a failed query still
            // postpones the next reload by three hours.
            _LastReloadTime = _DateSupplier.Now;
            PropertyRestrictionHelper helperForFlag = new PropertyRestrictionHelper(SignatureStatusForDocument.Attributes.FlagAddedToQueue.Tag, (short)1, DS.relopEQ.ConstVal);
            TableRestrictionHelper helper = new TableRestrictionHelper(DS.resAND.ConstVal, helperForFlag);
            var ar = _Obj.GetObjectsInContainers(new TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS }, helper, default (SortOrderSet));
            if (ar == null || ar.Length == 0)
            {
                // An empty result gives null, not an empty array.
                return null;
            }
            // Only the first 5000 matches are taken; the rest keep their flag and can come in a
            // later load.
            var arLoad = ar.Take(_MAX_LOAD_COUNT).ToArray();
            QueueRecord[] queueObjects = new QueueRecord[arLoad.Length];
            for (int i = 0; i < arLoad.Length; i++)
            {
                QueueRecord queueObject = new QueueRecord();
                queueObject.DocumentID = arLoad[i];
                queueObjects[i] = queueObject;
            }
            return queueObjects;
        }
    }
}
