// Stand-in for GalviNor's package library fservdll.dll (see FServDll.cs): one package handle, its envelope (keys and values in
// the order added) and its files, and the archive of the stand-in's own making that pack writes and load reads: the files
// first, each as its name and bytes, then the envelope as the last member, so that a loaded package lists its envelope after
// its files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Dravodor.GalviNor.Provider.FPKProcessor.PInvoke
{
    internal class FpkPackage
    {
        public const string EnvelopeName = "ENVELOPE";
        private const string _Signature = "GalviNorFPK1";

        public readonly List<KeyValuePair<string, string>> Envelope = new List<KeyValuePair<string, string>>();
        public readonly List<KeyValuePair<string, byte[]>> Files = new List<KeyValuePair<string, byte[]>>();
        public readonly List<KeyValuePair<string, uint>> Plugins = new List<KeyValuePair<string, uint>>();
        public string FpkDir;
        public string FilDir;
        public string Name;
        public string LastName;
        public string LastError;

        // Strings handed out as char*, kept until the handle is freed as the native library keeps its buffers.
        private readonly List<IntPtr> _Strings = new List<IntPtr>();
        private string _FindKey;
        private int _FindIndex;

        public IntPtr Native(string value)
        {
            if (value == null)
                return IntPtr.Zero;
            IntPtr ptr = Marshal.StringToHGlobalAnsi(value);
            _Strings.Add(ptr);
            return ptr;
        }

        public void Free()
        {
            foreach (IntPtr ptr in _Strings)
                Marshal.FreeHGlobal(ptr);
            _Strings.Clear();
        }

        public int Fail(int code, string message)
        {
            LastError = message;
            return code;
        }

        public string FindFirst(string key)
        {
            _FindKey = key;
            _FindIndex = -1;
            return FindNext();
        }

        public string FindNext()
        {
            if (_FindKey == null)
                return null;
            for (_FindIndex++; _FindIndex < Envelope.Count; _FindIndex++)
            {
                if (Envelope[_FindIndex].Key == _FindKey)
                    return Envelope[_FindIndex].Value;
            }
            return null;
        }

        public void Detach(string key)
        {
            Envelope.RemoveAll(pair => pair.Key == key);
        }

        public string PackagePath
        {
            get
            {
                if (string.IsNullOrEmpty(Name))
                    Name = Path.GetRandomFileName();
                return Path.IsPathRooted(Name) || string.IsNullOrEmpty(FpkDir) ? Name : Path.Combine(FpkDir, Name);
            }
        }

        public void Save(string path)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(path), Encoding.UTF8))
            {
                List<KeyValuePair<string, byte[]>> files = Files.FindAll(file => file.Key != EnvelopeName);
                writer.Write(_Signature);
                writer.Write(files.Count + 1);
                foreach (KeyValuePair<string, byte[]> file in files)
                {
                    writer.Write(file.Key);
                    writer.Write(file.Value.Length);
                    writer.Write(file.Value);
                }
                writer.Write(EnvelopeName);
                byte[] envelope = _EnvelopeBytes();
                writer.Write(envelope.Length);
                writer.Write(envelope);
            }
        }

        /// <summary>Reads the archive at path into this handle: its members (the envelope last) become the file list.</summary>
        public void Load(string path)
        {
            Envelope.Clear();
            Files.Clear();
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path), Encoding.UTF8))
            {
                if (reader.BaseStream.Length < _Signature.Length + 1 || reader.ReadString() != _Signature)
                    throw new InvalidDataException(string.Format("'{0}' is not an FPK package", path));
                int count = reader.ReadInt32();
                for (int index = 0; index < count; index++)
                {
                    string name = reader.ReadString();
                    byte[] body = reader.ReadBytes(reader.ReadInt32());
                    Files.Add(new KeyValuePair<string, byte[]>(name, body));
                }
            }
            if (Files.Count == 0 || Files[Files.Count - 1].Key != EnvelopeName)
                throw new InvalidDataException(string.Format("'{0}' has no envelope", path));
            _ReadEnvelope(Files[Files.Count - 1].Value);
            Name = path;
        }

        /// <summary>Writes file ord of the list into the file folder and returns its path.</summary>
        public string Unpack(int ord)
        {
            string folder = string.IsNullOrEmpty(FilDir) ? Path.GetTempPath() : FilDir;
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, Path.GetFileName(Files[ord].Key));
            File.WriteAllBytes(path, Files[ord].Value);
            return path;
        }

        private byte[] _EnvelopeBytes()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream, Encoding.UTF8))
                {
                    writer.Write(Envelope.Count);
                    foreach (KeyValuePair<string, string> pair in Envelope)
                    {
                        writer.Write(pair.Key);
                        writer.Write(pair.Value ?? string.Empty);
                    }
                }
                return stream.ToArray();
            }
        }

        private void _ReadEnvelope(byte[] bytes)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes), Encoding.UTF8))
            {
                int count = reader.ReadInt32();
                for (int index = 0; index < count; index++)
                    Envelope.Add(new KeyValuePair<string, string>(reader.ReadString(), reader.ReadString()));
            }
        }
    }
}
