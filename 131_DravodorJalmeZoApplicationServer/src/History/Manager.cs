/*
 * Persists the history State as a base64 string in the user-scoped Settings. The static
 * constructor runs Load on first use of the class, which leaves State non-null. Save writes back
 * only when the state has changed since it was loaded or last saved. DataSerialization.Formatter
 * does the serializing in both directions.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History
{
    [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "Because it is not possible because we need exceptions inside.")]
    internal static class Manager
    {
        static Manager()
        {
            Load();
        }

        private static State _State;

        [NotNull]
        internal static State State
        {
            get
            {
                return _State;
            }
        }

        internal static void Load()
        {
            try
            {
                // Any exception from decoding or deserializing is swallowed. On the first load the
                // finally block then supplies a fresh State. On a repeated Load, a failed import
                // keeps the state already held.
                Import(new MemoryStream(Convert.FromBase64String(Settings.Default.State)));
            }
            catch
            {
            }
            finally
            {
                if (_State == null)
                {
                    _State = new State();
                }

                // Import marks the state dirty, but a just-loaded state matches the stored
                // setting, so Dirty is cleared on every path.
                _State.Dirty = false;
            } // try
        }

        private static void Export([NotNull] Stream stream)
        {
            DataSerialization.Formatter.Serialize(stream, _State);
        }

        private static void Import([NotNull] Stream stream)
        {
            _State = (State)DataSerialization.Formatter.Deserialize(stream);
            _State.Dirty = true;
        }

        internal static void Save()
        {
            if (_State.Dirty)
            {
                MemoryStream MemStream = new MemoryStream();

                Export(MemStream);

                // ToArray copies the whole buffer regardless of the stream position, so no rewind
                // is needed after Export.
                Settings.Default.State = Convert.ToBase64String(MemStream.ToArray());
                Settings.Default.Save();

                _State.Dirty = false;
            }
        }
    } // Manager
} // Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History
