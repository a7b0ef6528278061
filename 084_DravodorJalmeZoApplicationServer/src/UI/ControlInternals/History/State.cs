/*
 * Holds a most-recent-first list of history entries capped at MaximalNumberOfEntries, four by
 * default, plus an Enabled flag, and sets Dirty on each addition; Dirty is left out of
 * serialization, so it is false again after deserialization.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Connection.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History {
	[Serializable]
	internal class State {
		internal State() {
			_Entries = new List<object>();
			MaximalNumberOfEntries = 4;
			Enabled = true;
		}

		internal void AddEntry(object entry) {
			// When the list is full, the oldest entry at the end is dropped before the new one
			// goes to the front, e.g. A,B,C,D plus E gives E,A,B,C; duplicates are not checked.
			if(_Entries.Count >= MaximalNumberOfEntries) _Entries.RemoveAt(_Entries.Count - 1);
			_Entries.Insert(0, entry);
			Dirty = true;
		}

		internal object FirstEntry {
			get {
				if(_Entries.Count >= 1) return _Entries[0];
				return null;
			}
		}

		internal object[] Entries {
			get {
				// ToArray returns a new array, so callers cannot change the list through it.
				return _Entries.ToArray();
			}
		}

		internal bool Enabled;
		internal int MaximalNumberOfEntries;

		[NonSerialized]
		internal bool Dirty;

		private List<object> _Entries;
	}
}
