// Stand-in for the native half of the GalviNor RPC bridge (part 216's Router): the router's calls that part 232 (the FPK
// processor) makes, done on the router's state in files (GalviNorStore): abonents with their fields, route items per level,
// and new packages routed from the queue folder into the queue folder of each recipient's box.
using System;
using System.Collections.Generic;
using System.IO;
using Dravodor.GalviNor.Provider.FPKProcessor.PInvoke;

namespace Dravodor.GalviNor.RPCInvoke
{
    public partial class Router
    {
        /// <summary>
        /// Puts a package of the queue folder into the queue folder of each box whose abonent address is one of its
        /// recipients (.RP, .*RP), and takes it out of the queue folder.
        /// </summary>
        public static int NewFpk(string apfName, string boxName, string fpkPath, int fileSize)
        {
            string path = Path.Combine(Configuration.Instance.QueueFolderPath, fpkPath);
            FpkPackage fpk = new FpkPackage();
            fpk.Load(path);
            List<string> recipients = new List<string>();
            foreach (string key in new[] { ".RP", ".*RP" })
            {
                for (string address = fpk.FindFirst(key); address != null; address = fpk.FindNext())
                    recipients.Add(address.Replace("/RT:BCC", string.Empty).Replace("/RT:CC", string.Empty));
            }
            List<string> boxes = new List<string>();
            foreach (KeyValuePair<string, Dictionary<string, string>> abonent in GalviNorStore.Read(GalviNorStore.Abonents))
            {
                string address;
                if (abonent.Value.TryGetValue(AccountKeys.Address, out address) && recipients.Exists(r => string.Equals(r, address, StringComparison.OrdinalIgnoreCase)))
                    boxes.Add(abonent.Key);
            }
            if (boxes.Count == 0)
                return GalviNorStore.AccountDoesNotExist;
            foreach (string box in boxes)
            {
                Directory.CreateDirectory(GalviNorStore.BoxFolder(box));
                File.Copy(path, Path.Combine(GalviNorStore.BoxFolder(box), Path.GetFileName(path)), true);
            }
            File.Delete(path);
            return 0;
        }

        public static int DeleteAccount(string boxName, RouteLevel routeLevel, RouteModifier routeModifier)
        {
            Dictionary<string, Dictionary<string, string>> abonents = GalviNorStore.Read(GalviNorStore.Abonents);
            if (!abonents.Remove(boxName))
                return GalviNorStore.AccountDoesNotExist;
            GalviNorStore.Write(GalviNorStore.Abonents, abonents);
            Dictionary<string, Dictionary<string, string>> routes = GalviNorStore.Read(GalviNorStore.Routes);
            Dictionary<string, string> level;
            if (routes.TryGetValue(routeLevel.ToString(), out level))
            {
                foreach (string item in new List<string>(level.Keys))
                {
                    if (string.Equals(level[item], boxName, StringComparison.OrdinalIgnoreCase))
                        level.Remove(item);
                }
                GalviNorStore.Write(GalviNorStore.Routes, routes);
            }
            return 0;
        }

        /// <summary>The abonents, the directions, all route items, or the items of one level.</summary>
        public static int GetRoutList(RouteLevel routeLevel, Dictionary<string, object> routeList)
        {
            switch (routeLevel)
            {
                case RouteLevel.GetAbonentsSection:
                case RouteLevel.GetAbonentFields:
                    foreach (string abonent in GalviNorStore.Read(GalviNorStore.Abonents).Keys)
                        routeList[abonent] = null;
                    break;
                case RouteLevel.GetDirection:
                    foreach (string direction in GalviNorStore.Read(GalviNorStore.Directions).Keys)
                        routeList[direction] = null;
                    break;
                default:
                    foreach (KeyValuePair<string, Dictionary<string, string>> level in GalviNorStore.Read(GalviNorStore.Routes))
                    {
                        if (routeLevel == RouteLevel.GetAllRouterList || level.Key == routeLevel.ToString())
                        {
                            foreach (string item in level.Value.Keys)
                                routeList[item] = level.Value[item];
                        }
                    }
                    break;
            }
            return 0;
        }

        /// <summary>The abonent's fields under its name; nothing for an abonent the router does not have.</summary>
        public static int GetAbonentInfo(RouteLevel routeLevel, string boxName, Dictionary<string, Dictionary<string, string>> abonentInfo)
        {
            Dictionary<string, string> fields;
            if (GalviNorStore.Read(GalviNorStore.Abonents).TryGetValue(boxName, out fields))
                abonentInfo[boxName] = fields;
            return 0;
        }

        /// <summary>
        /// An abonent's item: its fields replace the abonent's, and at a route level (C to PN) the item named address
        /// routes to the box.
        /// </summary>
        public static int AddRouteItem(string address, string boxName, Dictionary<string, string> accountProperties, RouteLevel routeLevel, RouteModifier routeModifier)
        {
            if (routeModifier == RouteModifier.Abonent)
            {
                Dictionary<string, Dictionary<string, string>> abonents = GalviNorStore.Read(GalviNorStore.Abonents);
                abonents[boxName] = new Dictionary<string, string>(accountProperties, StringComparer.InvariantCultureIgnoreCase);
                GalviNorStore.Write(GalviNorStore.Abonents, abonents);
            }
            return routeLevel <= RouteLevel.PN ? AddRouteItem(address, boxName, routeLevel, routeModifier) : 0;
        }

        public static int AddRouteItem(string address, string boxName, RouteLevel routeLevel, RouteModifier routeModifier)
        {
            Dictionary<string, Dictionary<string, string>> routes = GalviNorStore.Read(GalviNorStore.Routes);
            Dictionary<string, string> level;
            if (!routes.TryGetValue(routeLevel.ToString(), out level))
                routes[routeLevel.ToString()] = level = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            level[address] = boxName;
            GalviNorStore.Write(GalviNorStore.Routes, routes);
            return 0;
        }
    }
}
