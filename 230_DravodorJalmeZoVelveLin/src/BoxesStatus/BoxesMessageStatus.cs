/*
 * Records which boxes had messages at one snapshot time and answers per-box queries against that
 * record. The constructor copies the names into a dictionary used as a set. BoxHasMessages looks
 * names up in that set, except when the snapshot minute is from 15 to 18 inclusive; then it
 * returns true for every box.
 */
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.VelveLin.BoxesStatus
{
    class BoxesMessageStatus
    {
        #region ----------- FIELDS ----------

        Dictionary<string, object> _BoxNames = new Dictionary<string, object>();

        #endregion

        #region ----------- CONSTRUCTORS ----------

        public BoxesMessageStatus(DateTime snapshotTime, string[] boxesWithMessages)
        {
            SnapshotTime = snapshotTime;
            BoxesWithMessages = boxesWithMessages;

            if (boxesWithMessages != null)
            {
                // A name that appears more than once is stored once. A null name here would throw,
                // because Dictionary keys cannot be null.
                foreach (string boxName in boxesWithMessages)
                    _BoxNames[boxName] = null;
            }
        }

        #endregion

        #region ----------- PUBLIC API ----------

        public DateTime SnapshotTime
        {
            get;
            private set;
        }

        public string[] BoxesWithMessages
        {
            get;
            private set;
        }

        /// <summary>
        /// For example, a snapshot at 10:16 returns true even for a name not in the list. A
        /// snapshot at 10:20 returns true only for listed names. Outside the window, a null boxName
        /// throws from ContainsKey.
        /// </summary>
        public bool BoxHasMessages(string boxName)
        {
            if (_IgnoreSmartLogic())
                return true;

            return _BoxNames.ContainsKey(boxName);
        }

        #endregion

        #region ----------- PRIVATE ----------

        bool _IgnoreSmartLogic()
        {
            int minute = SnapshotTime.Minute;
            return minute >= 15 && minute <= 18;
        }

        #endregion
    }
}
