// Stand-in for the native half of the GalviNor RPC bridge (part 216's QueueManager): the queue manager's calls that part 232
// (the FPK processor) makes, done on its state in files (GalviNorStore): the directions (boxes) with their settings, and one
// queue folder per box whose packages are listed for sending and removed once reported sent.
using System;
using System.Collections.Generic;
using System.IO;

namespace Dravodor.GalviNor.RPCInvoke
{
    public partial class QueueManager
    {
        private const string _Priority = "#PRIORITY";
        private const string _Enabled = "#ENABLED";
        private const string _Locked = "#LOCKED";
        private const string _CallEvenEmpty = "#CALL_EVEN_EMPTY";
        private const string _OnlyIncoming = "#ONLY_INCOMING";
        private const string _CallInterval = "#CALL_INTERVAL";

        /// <summary>The count and names of the packages queued for the box; a negative code for a box that is not there.</summary>
        public static int GetMessageForSendEx(string apfName, ref string address, ref string[] fpkFileNames)
        {
            if (!GalviNorStore.Read(GalviNorStore.Directions).ContainsKey(address))
                return GalviNorStore.AccountDoesNotExist;
            string folder = GalviNorStore.BoxFolder(address);
            List<string> names = new List<string>();
            if (Directory.Exists(folder))
            {
                foreach (string path in Directory.GetFiles(folder))
                    names.Add(Path.GetFileName(path));
            }
            names.Sort(StringComparer.Ordinal);
            fpkFileNames = names.ToArray();
            return names.Count;
        }

        /// <summary>Packages reported sent (TCPAPF_OK) leave the box's queue; with any other code they stay.</summary>
        public static int ReportSend(string apfName, string boxName, string fpkFileName, ReportSendReportCode reportCode)
        {
            if (reportCode != ReportSendReportCode.TCPAPF_OK || string.IsNullOrEmpty(fpkFileName))
                return 0;
            foreach (string name in fpkFileName.Split(','))
            {
                string path = Path.Combine(GalviNorStore.BoxFolder(boxName), Path.GetFileName(name));
                if (File.Exists(path))
                    File.Delete(path);
            }
            return 0;
        }

        public static int DirAdd(string boxName, int priority, bool isEnabled, bool isCallEvenEmpty, bool isOnlyIncommimg, int callInterval)
        {
            Dictionary<string, Dictionary<string, string>> directions = GalviNorStore.Read(GalviNorStore.Directions);
            if (directions.ContainsKey(boxName))
                return GalviNorStore.AccountAlreadyExists;
            directions[boxName] = _Settings(priority, isEnabled, false, isCallEvenEmpty, isOnlyIncommimg, callInterval);
            GalviNorStore.Write(GalviNorStore.Directions, directions);
            Directory.CreateDirectory(GalviNorStore.BoxFolder(boxName));
            return 0;
        }

        public static int DirDelete(string boxName)
        {
            Dictionary<string, Dictionary<string, string>> directions = GalviNorStore.Read(GalviNorStore.Directions);
            if (!directions.Remove(boxName))
                return GalviNorStore.AccountDoesNotExist;
            GalviNorStore.Write(GalviNorStore.Directions, directions);
            if (Directory.Exists(GalviNorStore.BoxFolder(boxName)))
                Directory.Delete(GalviNorStore.BoxFolder(boxName), true);
            return 0;
        }

        /// <summary>Sets the direction's settings and lock; a new name renames the direction and its queue folder.</summary>
        public static int DirModify(string boxName, string boxNameNew, int priority, bool locked, bool isCallEvenEmpty, bool isOnlyIncommimg, int callInterval)
        {
            Dictionary<string, Dictionary<string, string>> directions = GalviNorStore.Read(GalviNorStore.Directions);
            Dictionary<string, string> settings;
            if (!directions.TryGetValue(boxName, out settings))
                return GalviNorStore.AccountDoesNotExist;
            string newName = string.IsNullOrEmpty(boxNameNew) ? boxName : boxNameNew;
            if (!string.Equals(newName, boxName, StringComparison.OrdinalIgnoreCase))
            {
                if (directions.ContainsKey(newName))
                    return GalviNorStore.AccountAlreadyExists;
                directions.Remove(boxName);
                if (Directory.Exists(GalviNorStore.BoxFolder(boxName)))
                    Directory.Move(GalviNorStore.BoxFolder(boxName), GalviNorStore.BoxFolder(newName));
            }
            directions[newName] = _Settings(priority, settings[_Enabled] == "1", locked, isCallEvenEmpty, isOnlyIncommimg, callInterval);
            GalviNorStore.Write(GalviNorStore.Directions, directions);
            return 0;
        }

        public static int DirGetByName(string boxName, out int priority, out bool isEnabled, out bool isCallEvenEmpty, out bool isOnlyIncommimg, out int callInterval)
        {
            priority = callInterval = 0;
            isEnabled = isCallEvenEmpty = isOnlyIncommimg = false;
            Dictionary<string, string> settings;
            if (!GalviNorStore.Read(GalviNorStore.Directions).TryGetValue(boxName, out settings))
                return GalviNorStore.AccountDoesNotExist;
            priority = int.Parse(settings[_Priority]);
            isEnabled = settings[_Enabled] == "1";
            isCallEvenEmpty = settings[_CallEvenEmpty] == "1";
            isOnlyIncommimg = settings[_OnlyIncoming] == "1";
            callInterval = int.Parse(settings[_CallInterval]);
            return 0;
        }

        public static bool CheckDirectionIsLocked(string boxName)
        {
            Dictionary<string, string> settings;
            return GalviNorStore.Read(GalviNorStore.Directions).TryGetValue(boxName, out settings) && settings[_Locked] == "1";
        }

        private static Dictionary<string, string> _Settings(int priority, bool isEnabled, bool locked, bool isCallEvenEmpty, bool isOnlyIncoming, int callInterval)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            settings[_Priority] = priority.ToString();
            settings[_Enabled] = isEnabled ? "1" : "0";
            settings[_Locked] = locked ? "1" : "0";
            settings[_CallEvenEmpty] = isCallEvenEmpty ? "1" : "0";
            settings[_OnlyIncoming] = isOnlyIncoming ? "1" : "0";
            settings[_CallInterval] = callInterval.ToString();
            return settings;
        }
    }
}
