// The history shown for an object, as the web history tab (JalmeZo.Web.History) reads it; no part held this
// namespace; the WinForms history plug-in (047) uses it too.
using System;
using System.Data;
using System.IO;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.History.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.History.Plugin.Data
{
    /// <summary>
    /// The history shown for an object. A history entry (category JalmeZo.History.Entry) is shown itself; any
    /// other object shows the entry its "Modifications history" attribute refers to. The history module appends
    /// one &lt;Event&gt; element per change (Time, User, ActingUser, Type, Description) to the entry's
    /// "Additional data" stream; FilePath gives those events as one XML document in a temporary file, and
    /// XmlStream the schema of the table they are read into.
    /// </summary>
    public class HistoryHelper : IDisposable
    {
        private readonly IObjectHolder _OpenedEntry;
        private string _FilePath;

        public HistoryHelper(IObjectHolder objectHolder)
        {
            if (objectHolder == null)
                throw new ArgumentNullException("objectHolder");

            if (objectHolder.Category.IsOrInheritedFrom(Entry.Category.Name))
            {
                HistoryObject = objectHolder;
                return;
            }

            IsObjectWithHistory = true;
            var history = objectHolder[Document.Attributes.ModificationsHistory.Tag];
            IsHistoryExists = history != null && history.Exists;
            if (IsHistoryExists)
                HistoryObject = _OpenedEntry = objectHolder.Session.OpenObject(history.OID,
                    Entry.Attributes.Author.Tag, Entry.Attributes.ActingAuthor.Tag,
                    Entry.Attributes.DocumentCreationTime.Tag, Entry.Attributes.LastModificationTime.Tag,
                    Entry.Attributes.AdditionalData.Tag, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
        }

        /// <summary>True for an object whose history is kept in a separate entry, false for an entry itself.</summary>
        public bool IsObjectWithHistory { get; private set; }

        /// <summary>True when the object's history entry has been made.</summary>
        public bool IsHistoryExists { get; private set; }

        /// <summary>The history entry shown.</summary>
        public IObjectHolder HistoryObject { get; private set; }

        /// <summary>
        /// The events of the entry as an XML document (root History), written to a temporary file on first use.
        /// </summary>
        public string FilePath
        {
            get
            {
                if (_FilePath == null)
                {
                    string events = string.Empty;
                    var data = HistoryObject[Entry.Attributes.AdditionalData.Tag];
                    if (data != null && data.Exists)
                        using (var reader = new StreamReader(data.OpenStream(BinaryStreamAccessMode.Read, true), Encoding.UTF8))
                            events = reader.ReadToEnd();
                    _FilePath = Path.GetTempFileName();
                    File.WriteAllText(_FilePath, "<History>" + events + "</History>", Encoding.UTF8);
                }
                return _FilePath;
            }
        }

        /// <summary>
        /// The schema of the events table: the columns Time, User, ActingUser, Type and Description, all text.
        /// </summary>
        public Stream XmlStream
        {
            get
            {
                using (var table = new DataTable("Event"))
                {
                    foreach (var column in new[] { "Time", "User", "ActingUser", "Type", "Description" })
                        table.Columns.Add(column, typeof(string));
                    var stream = new MemoryStream();
                    table.WriteXmlSchema(stream);
                    stream.Position = 0;
                    return stream;
                }
            }
        }

        /// <summary>The display name of the user the entry's attribute refers to, or an empty string.</summary>
        public string GetUserDisplayName(DS.TPropertyTag tag)
        {
            var property = HistoryObject[tag];
            if (property == null || !property.Exists)
                return string.Empty;
            return HistoryObject.Session.GetObjectDisplayName(property.OID);
        }

        /// <summary>The entry's date attribute in local time, or an empty string.</summary>
        public string GetDateString(DS.TPropertyTag tag)
        {
            var property = HistoryObject[tag];
            if (property == null || !property.Exists)
                return string.Empty;
            return property.DateValue.ToLocalTime().ToString();
        }

        public void Dispose()
        {
            if (_OpenedEntry != null)
                _OpenedEntry.Dispose();
            if (_FilePath != null && File.Exists(_FilePath))
                File.Delete(_FilePath);
        }
    }
}
