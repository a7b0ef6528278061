// Stand-in for the native half of the GalviNor RPC bridge (part 216's Router): the router's RPC calls that part 232
// (the FPK processor) makes. None can reach GalviNor here; each fails as the absent native library does.
using System.Collections.Generic;

namespace Dravodor.GalviNor.RPCInvoke
{
    public partial class Router
    {
        public static int NewFpk(string apfName, string boxName, string fpkPath, int fileSize)
        {
            throw NativeRpc.Unavailable("NewFpk");
        }

        public static int DeleteAccount(string boxName, RouteLevel routeLevel, RouteModifier routeModifier)
        {
            throw NativeRpc.Unavailable("DeleteAccount");
        }

        public static int GetRoutList(RouteLevel routeLevel, Dictionary<string, object> routeList)
        {
            throw NativeRpc.Unavailable("GetRoutList");
        }

        public static int GetAbonentInfo(RouteLevel routeLevel, string boxName, Dictionary<string, Dictionary<string, string>> abonentInfo)
        {
            throw NativeRpc.Unavailable("GetAbonentInfo");
        }

        public static int AddRouteItem(string address, string boxName, Dictionary<string, string> accountProperties, RouteLevel routeLevel, RouteModifier routeModifier)
        {
            throw NativeRpc.Unavailable("AddRouteItem");
        }

        public static int AddRouteItem(string address, string boxName, RouteLevel routeLevel, RouteModifier routeModifier)
        {
            throw NativeRpc.Unavailable("AddRouteItem");
        }
    }
}
