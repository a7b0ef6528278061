/*
 * Keeps a single State object persisted as Base64 text of its serialized bytes in the user setting
 * State. The static constructor loads it on first use of Manager. If loading fails for any reason,
 * a fresh State is used instead. Save writes the setting and persists it only while State.Dirty is
 * set.
 */
using System;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History
{
    internal static class Manager
    {
        static Manager()
        {
            Load();
        }

        static private State _State;

        static internal State State
        {
            get { return _State; }
        }

        static internal void Load() // called from static ctor
        {
            // Any error from decoding or deserializing is swallowed, and the finally block then
            // supplies an empty State.
            try
            {
                byte[] bytes = Convert.FromBase64String(Settings.Default.State);
                Import(new MemoryStream(bytes));
            }
            catch { }
            finally
            {
                if (_State == null)
                    _State = new State();

                // This overrides the true set by Import, so a freshly loaded State always starts
                // clean.
                _State.Dirty = false;
            }
        }

        static private void Export(Stream stream)
        {
            DataSerialization.Formatter.Serialize(stream, _State);
        }

        static private void Import(Stream stream)
        {
            _State = (State)DataSerialization.Formatter.Deserialize(stream);
            _State.Dirty = true; // As bytes are serialized in Base64 this is a waste of time otherwise.
            return;
        }

        static internal void Save()
        {
            if (_State.Dirty)
            {
                // The bytes are Base64-encoded because the setting is a string.
                MemoryStream stream = new MemoryStream();
                Export(stream);
                Settings.Default.State = Convert.ToBase64String(stream.ToArray());
                Settings.Default.Save();
                _State.Dirty = false;
            }
        }
    }
}
