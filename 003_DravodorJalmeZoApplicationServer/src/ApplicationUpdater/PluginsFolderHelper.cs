/*
 * Walks a plugins folder laid out as platform/client/subfolders and reports each client's
 * subfolder paths through a callback that receives the platform name, the client or application
 * name and those paths. A platform folder named AnyCPU is reported twice, once as x64 and once as
 * x86. A client folder named Any is reported once for each given application. Client folders with
 * no subfolders are skipped.
 */
using System;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater
{
    public class PluginsFolderHelper
    {
        public static void TemplateFindAllPlugins(
            System.Collections.Generic.IEnumerable<string> applications,
            string pluginsFolderPath, 
            Action<string, string, string[]> actionFoundPluginsFoldersPaths)
        {
            string[] aPlatformsPaths = Directory.GetDirectories(pluginsFolderPath);
            if (aPlatformsPaths.Length == 0)
                return;

            foreach (var panPath in aPlatformsPaths)
            {
                string sPlatform = Path.GetFileName(panPath);

                // Names are compared case-insensitively; for example, AnyCPU/Any/Foo with
                // applications A and B calls the action four times: for x64 with A and B, then for
                // x86 with A and B.
                if (string.Compare(sPlatform, "AnyCPU", true) == 0)
                {
                    _FindClients(applications, panPath, "x64", actionFoundPluginsFoldersPaths);
                    _FindClients(applications, panPath, "x86", actionFoundPluginsFoldersPaths);
                }
                else
                    _FindClients(applications, panPath, sPlatform, actionFoundPluginsFoldersPaths);
            }
        }

        private static void _FindClients(
            System.Collections.Generic.IEnumerable<string> applications,
            string platformTypeFolderPath,
            string platformTypeName,
            Action<string, string, string[]> action)
        {
            string[] aClientsPaths = Directory.GetDirectories(platformTypeFolderPath);
            if (aClientsPaths.Length == 0)
                return;

            foreach (var aClientPath in aClientsPaths)
            {
                string sClient = Path.GetFileName(aClientPath);

                // These are subdirectory paths, not files, and they are handed to the action
                // unchanged.
                string[] filePathes = Directory.GetDirectories(aClientPath);
                if (filePathes.Length == 0)
                    continue;

                // Any other client folder name is passed through as the client name.
                if (string.Compare(sClient, "Any", true) == 0)
                    foreach (var app in applications)
                        action(platformTypeName, app, filePathes);
                else
                    action(platformTypeName, sClient, filePathes);
            }
        }
    }
}
