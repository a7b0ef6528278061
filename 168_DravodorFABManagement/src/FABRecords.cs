/*
 * Holds a FAB address book in memory: header values, records keyed by their first address, and a
 * second index of records by user identifier. Load reads "//key=value" header lines and
 * semicolon-separated record lines, and Save writes headers and then records back. Records report
 * address changes through IRecordSite, and OnPropertyChanged re-keys them so both indexes follow
 * each record's current first address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Dravodor.FAB.Management
{
    public class FABRecords : IRecordSite
    {
        public const string FABKeyHSA = "HSA";
        public const string FABKeyDSC = "DSC";
        public const string FABKeyTYPE = "TYPE";
        public const string FABKeyADDRTYPE = "ADDRTYPE";
        public const string FABKeyNODE_UID = "NODE_UID";
        public const string FABKeyGATE_DSC = "GATE_DSC";
        public const string FABKeyVERSION = "VERSION";

        private readonly Dictionary<string, string> _HeaderValues = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Keyed case-insensitively by Addresses[0]; adding a record whose first address is already
        /// present replaces the earlier record.
        /// </summary>
        private readonly Dictionary<string, Record> _Records = new Dictionary<string, Record>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Secondary index by UserIdentifier, filled only for records with a non-empty identifier
        /// and kept in step by AddRecord and RemoveRecord.
        /// </summary>
        private readonly Dictionary<string, Record> _IndetificatorRecords = new Dictionary<string, Record>(StringComparer.InvariantCultureIgnoreCase);        

        public int RecordsCount { get { return _Records.Count; } }

        public IEnumerable<string> Addresses { get { return _Records.Keys; } }

        public string[] HeaderKeys { get { return _HeaderValues.Keys.ToArray(); } }
        /// <summary>
        /// Empty keys or values are silently ignored, so a header cannot be blanked here;
        /// RemoveHeaderValue deletes one.
        /// </summary>
        public void SetHeaderValue(string key, string value) 
        {
            if (string.IsNullOrEmpty(key)) return;
            if (string.IsNullOrEmpty(value)) return;

            _HeaderValues[key] = value; 
        }
        public bool RemoveHeaderValue(string headerKey)
        {
            if (string.IsNullOrEmpty(headerKey)) throw new ArgumentNullException("headerKey");

            return _HeaderValues.Remove(headerKey);    
        }

        public IEnumerable<Record> Records { get { return _Records.Values; } }

        public string GetHeaderValue(string headerKey)
        {
            if (string.IsNullOrEmpty(headerKey)) throw new ArgumentNullException("headerKey");

            string result;
            _HeaderValues.TryGetValue(headerKey, out result);

            return result;
        }

        /// <summary>
        /// Drops the record from both indexes and detaches its RecordSite, so later address changes
        /// on it no longer reach this collection; returns false when no record has this address.
        /// </summary>
        public bool RemoveRecord(string address)
        {
            if (string.IsNullOrEmpty(address)) throw new ArgumentNullException("address");

            Record record;
            if (!_Records.TryGetValue(address, out record)) return false;

            if (!string.IsNullOrEmpty(record.UserIdentifier))
                _IndetificatorRecords.Remove(record.UserIdentifier);

            record.RecordSite = null;
            _Records.Remove(address);
            return true;

        }
        /// <summary>
        /// Finds the record through the identifier index, then removes it by its first address.
        /// </summary>
        public bool RemoveRecordByHashcode(string userIdentifier)
        {
            Record result;
            if (!_IndetificatorRecords.TryGetValue(userIdentifier, out result)) return false;

            return RemoveRecord(result);
        }
        public bool RemoveRecord(Record record)
        {
            if (record == null) throw new ArgumentNullException("record");

            return RemoveRecord(record.Addresses[0]); 
        }
        /// <summary>
        /// Records without a first address are skipped without error. Setting RecordSite means
        /// later Addresses assignments call back into OnPropertyChanged.
        /// </summary>
        public void AddRecord(Record record)
        {
            if (record == null) throw new ArgumentNullException("record");
            if ((record.Addresses == null) || (record.Addresses.Length == 0) || (string.IsNullOrEmpty(record.Addresses[0]))) return;

            record.RecordSite = this;
            _Records[record.Addresses[0]] = record;
            if (!string.IsNullOrEmpty(record.UserIdentifier))
                _IndetificatorRecords[record.UserIdentifier] = record;
        }
        public Record FindRecord(string address)
        {
            if (string.IsNullOrEmpty(address)) throw new ArgumentNullException("address");

            Record result;
            _Records.TryGetValue(address, out result);

            return result;
        }
        public Record FindRecordByIndetificator(string userIdentifier)
        {
            if (string.IsNullOrEmpty(userIdentifier)) throw new ArgumentNullException("userIdentifier");

            Record result;
            _IndetificatorRecords.TryGetValue(userIdentifier, out result);

            return result;
        }

        /// <summary>
        /// Falls back to FMAIL while no ADDRTYPE header has been read; Load passes this value to
        /// each record line as its default type.
        /// </summary>
        public string AddressType
        {
            get 
            {
                if (_HeaderValues.ContainsKey(FABKeyADDRTYPE))
                    return _HeaderValues[FABKeyADDRTYPE];
                return Record.AddressTypeFMAIL;
            }
        }
        public string ServerLocation
        {
            get
            {
                if (_HeaderValues.ContainsKey(FABKeyHSA))
                    return _HeaderValues[FABKeyHSA];
                return string.Empty;
            }
        }        
        public bool IsInitialized 
        {
            get 
            {
                return (_HeaderValues.ContainsKey(FABKeyDSC) && (_HeaderValues.ContainsKey(FABKeyHSA)));
            }
        }
        /// <summary>
        /// Clears everything first, so a missing file leaves an empty collection rather than the
        /// previous contents.
        /// </summary>
        public virtual void Load(string filePath)
        {
            Clear();
            if (!File.Exists(filePath)) return;
            
            // Code page 1251 is used unless a byte order mark says otherwise, so files written by
            // Save, which are UTF-8 with a mark, are read back as UTF-8.
            using (var reader = new StreamReader(filePath, Encoding.GetEncoding(1251), true))
            {
                while (true)
                {
                    var line = reader.ReadLine();
                    // Reading stops at the first empty line as well as at end of file, so nothing
                    // after a blank line is loaded.
                    if (string.IsNullOrEmpty(line)) return;

                    if (line.StartsWith("//"))
                        _HeaderParseLine(line);
                    else
                        try
                        {
                            // AddressType is read at this point, so an ADDRTYPE header affects
                            // only the record lines after it. A line that fails to parse, for
                            // example one with fewer than four fields, is dropped by the empty
                            // catch.
                            var rec = Record.FromString(line, AddressType);
                            AddRecord(rec);
                        }
                        catch { }
                }
            }
        }
        public void Clear()
        {
            ClearRecords();
            _HeaderValues.Clear();
        }
        public void ClearRecords()
        {
            _Records.Clear();
            _IndetificatorRecords.Clear();
        }
        /// <summary>
        /// Overwrites the file. Headers go first because Load clears the records when it reaches an
        /// HSA header, so records written before it would be lost on reload. Returns false only for
        /// an empty path; I/O errors propagate.
        /// </summary>
        public virtual bool Save(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) return false;
            using (var writer = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                foreach (var pair in _HeaderValues)
                    writer.WriteLine("//" + pair.Key + "=" + pair.Value);
                foreach (var rec in Records)               
                    writer.WriteLine(rec.ToString());
            }
            return true;
        }
        
        private void _HeaderParseLine(string line)
        {
            // Everything after the first '=' is kept as the value, so "//K=a=b"
            // stores "a=b".
            var values = line.Split(new char[] {'='}, 2);
            if (values.Length <= 1) return;

            var key = values[0].Trim().TrimStart(new char[] { '/' });
            // An HSA header throws away records read before it, along with the identifier index.
            if (string.Compare(FABKeyHSA, key, StringComparison.OrdinalIgnoreCase) == 0)
                ClearRecords();
            _HeaderValues[key] = values[1].Trim();
        }

        /// <summary>
        /// Only Address changes matter. The entry under the old first address is removed before the
        /// record is added under its new one; RemoveRecord clears RecordSite and AddRecord sets it
        /// again. Changing from "a@x" to "b@x" moves the entry from key "a@x" to key "b@x".
        /// </summary>
        public void OnPropertyChanged(Record affectedRecord, string name, string[] oldValues, string[] newValues)
        {
            if (string.Compare("Address", name, true) != 0) return;

            RemoveRecord(oldValues[0]);
            AddRecord(affectedRecord);
        }

        /// <summary>
        /// Equal when the header and record counts match, every header value matches, and each
        /// record of obj has a record here under the same first address that Record.Equals accepts,
        /// meaning its serialized line is identical.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return base.Equals(obj);
            var fdObj = obj as FABRecords;
            if (fdObj == null) return base.Equals(obj);

            if (HeaderKeys.Length != fdObj.HeaderKeys.Length) return false;
            if (RecordsCount != fdObj.RecordsCount) return false;

            for (var i = 0;i < HeaderKeys.Length; i++)
                if (GetHeaderValue(HeaderKeys[i]) != fdObj.GetHeaderValue(HeaderKeys[i]))
                    return false;
            foreach (var rec in fdObj.Records)
                if (!rec.Equals(FindRecord(rec.Addresses[0])))
                    return false;
            return true;

        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }
}
