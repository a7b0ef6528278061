/*
 * Holds the serializable history list with the newest entry first, an on/off flag, and a cap of 4
 * entries by default. Dirty is excluded from serialization and is set by AddEntry and by Manager,
 * which saves only dirty states.
 */
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History
{
    [Serializable]
    internal class State
    {
        private List<object> _Entries;
        internal bool Enabled;
        internal int MaximalNumberOfEntries;

        [NonSerialized]
        internal bool Dirty;

        internal State()
        {
            _Entries = new List<object>();
            MaximalNumberOfEntries = 4;
            Enabled = true;
        }

        internal void AddEntry(object entry)
        {
            // When the list is full, the oldest entry is dropped. For example, [a, b, c, d] with a
            // cap of 4 becomes [e, a, b, c] after adding e.
            if (_Entries.Count >= MaximalNumberOfEntries)
            {
                _Entries.RemoveAt(_Entries.Count - 1);
            }

            _Entries.Insert(0, entry);
            Dirty = true;
        }

        internal object FirstEntry
        {
            get
            {
                if (_Entries.Count >= 1)
                {
                    return _Entries[0];
                }
                else
                {
                    return null;
                }
            }
        }

        internal object[] Entries
        {
            get
            {
                // Returns a copy, so changes to the array do not affect the stored list.
                return _Entries.ToArray();
            }
        }
    }
}
