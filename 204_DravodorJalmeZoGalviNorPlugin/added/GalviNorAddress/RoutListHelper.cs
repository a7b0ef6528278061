// Written for this plug-in from its caller (SelectGalviNorAddressDialog): the names the GalviNor router lists at each route
// level, read through the module's IAccountManager once per level and kept until the level is reloaded.
using System;
using System.Collections.Generic;
using Dravodor.GalviNor.Provider;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;

namespace Dravodor.JalmeZo.GalviNor.Plugin.GalviNorAddress
{
    internal class RoutListHelper
    {
        private readonly IJalmeZoSession _Session;
        private readonly Dictionary<RouteLevel, HashSet<string>> _Levels = new Dictionary<RouteLevel, HashSet<string>>();

        public RoutListHelper(IJalmeZoSession session)
        {
            _Session = session;
        }

        /// <summary>
        /// True when the router lists the name at the level; names are compared ignoring case.
        /// </summary>
        public bool IsLevel(string uniqueName, RouteLevel routeLevel)
        {
            HashSet<string> names;
            if (!_Levels.TryGetValue(routeLevel, out names))
            {
                names = _Load(routeLevel);
            }
            return uniqueName != null && names.Contains(uniqueName);
        }

        /// <summary>
        /// Reads the level's list again, for example after an item was added to it.
        /// </summary>
        public void ReloadLevel(RouteLevel routeLevel)
        {
            _Load(routeLevel);
        }

        private HashSet<string> _Load(RouteLevel routeLevel)
        {
            string[] list;
            using (InterfaceHolder<IAccountManager> accountManager = new InterfaceHolder<IAccountManager>(_Session, Dravodor.JalmeZo.VelveLin.FMSchema.ExternalModule.Name, typeof(IAccountManager).FullName))
            {
                list = accountManager.Interface.GetRoutList(routeLevel, false);
            }
            HashSet<string> names = new HashSet<string>(list ?? new string[0], StringComparer.InvariantCultureIgnoreCase);
            _Levels[routeLevel] = names;
            return names;
        }
    }
}
