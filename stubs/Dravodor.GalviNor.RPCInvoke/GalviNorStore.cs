// Stand-in for GalviNor's Router and QueueManager servers (the native half of the RPC bridge, see Router.Native.cs and
// QueueManager.Native.cs): their state kept in files, since each call of part 232 is a new process. INI files in GalviNor's
// route folder (Configuration.RouteFolderPath), read with part 216's own INIParser, written back in the same form in
// Windows-1251 as GalviNor's abonents.ini is: abonents.ini (a section per abonent, its fields), routes.ini (a section per route
// level, item = box) and directions.ini (a section per direction, its settings); one queue folder per box under the box folder
// (Configuration.BoxFolderPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dravodor.GalviNor.RPCInvoke
{
    internal static class GalviNorStore
    {
        public const string Abonents = "abonents.ini";
        public const string Routes = "routes.ini";
        public const string Directions = "directions.ini";

        // The router's codes (part 215's RouterErrors).
        public const int AccountDoesNotExist = unchecked((int)0x80001001);
        public const int AccountAlreadyExists = unchecked((int)0x80001002);

        private static readonly Encoding _Encoding = Encoding.GetEncoding(1251);

        public static Dictionary<string, Dictionary<string, string>> Read(string fileName)
        {
            Dictionary<string, Dictionary<string, string>> data = new Dictionary<string, Dictionary<string, string>>(StringComparer.InvariantCultureIgnoreCase);
            string path = Path.Combine(Configuration.Instance.RouteFolderPath, fileName);
            if (File.Exists(path))
                INIParser.Parse(File.ReadAllText(path, _Encoding), null, data);
            return data;
        }

        public static void Write(string fileName, Dictionary<string, Dictionary<string, string>> data)
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, Dictionary<string, string>> section in data)
            {
                text.Append('[').Append(section.Key).Append("]\r\n");
                foreach (KeyValuePair<string, string> pair in section.Value)
                    text.Append(pair.Key).Append('=').Append(pair.Value).Append("\r\n");
            }
            Directory.CreateDirectory(Configuration.Instance.RouteFolderPath);
            File.WriteAllText(Path.Combine(Configuration.Instance.RouteFolderPath, fileName), text.ToString(), _Encoding);
        }

        public static string BoxFolder(string boxName)
        {
            return Path.Combine(Configuration.Instance.BoxFolderPath, boxName);
        }
    }
}
