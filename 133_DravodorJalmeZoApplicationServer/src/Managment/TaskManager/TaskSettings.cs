/*
 * Holds the task check period, persisted as a string property of the task dictionary object. The
 * constructor reads the stored value, and if it is missing or unparsable it writes the five-minute
 * default back. SetCheckPeriod writes a new value first and updates memory only if the write
 * succeeds. One lock guards every read and write of the field.
 */
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
    sealed class TaskSettings : ITaskSettings
    {
        public static readonly TimeSpan DEFAULT_INTERVAL = TimeSpan.FromMinutes(5);

        private object _LockRoot = new object();
        private TimeSpan _CheckPeriod = DEFAULT_INTERVAL;
        private IObjectDataManager _Obj;

        public TaskSettings(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
            try
            {
                var res = _Obj.GetProperties(Objects.TaskDictionaryOID, new TPropertyTag[] { PropertyTags.IntervalOfQuestioning });
                // True means the default still has to be written. It is cleared once a stored
                // value has been parsed.
                var success = true;
                TimeSpan ts;
                // A stored value is accepted only when exactly one property comes back and it is
                // an 8-bit string that TimeSpan.TryParse accepts, for example "00:10:00" for ten
                // minutes.
                if (res != null && res.Length == 1 && res[0].Value.Discriminator == DS.ptString8.ConstVal && TimeSpan.TryParse(res[0].Value.GetstrVal(), out ts))
                {
                    lock (_LockRoot)
                    {
                        _CheckPeriod = ts;
                    }
                    success = false;
                }
                if (success)
                {
                    SetCheckPeriod(DEFAULT_INTERVAL);
                }
            }
            catch (Exception e)
            {
                // Any failure during construction is only traced. The field then keeps the
                // five-minute default.
                TraceSourceTasks.Instance.TraceError(e.ToString());
            }

        }

        public bool SetCheckPeriod(TimeSpan period)
        {
            lock (_LockRoot)
            {
                // A zero period is rejected without touching storage.
                if (period == default(TimeSpan))
                {
                    return false;
                }
                try
                {
                    // TimeSpan.ToString writes the same format the constructor parses back. If
                    // SetProperties throws, the old period stays in effect and false is returned.
                    _Obj.SetProperties(Objects.TaskDictionaryOID, ObjectPropertyBuilder.Create(period.ToString(), PropertyTags.IntervalOfQuestioning));
                    _CheckPeriod = period;
                    return true;
                }
                catch (Exception e)
                {
                    TraceSourceTasks.Instance.TraceError(e.ToString());
                    return false;
                }
            }
        }

        #region BackgroundProccesor Wrapper Members

        public TimeSpan CheckPeriod
        {
            get
            {
                lock (_LockRoot)
                {
                    return _CheckPeriod;
                }
            }
        }

        #endregion
    }
}
