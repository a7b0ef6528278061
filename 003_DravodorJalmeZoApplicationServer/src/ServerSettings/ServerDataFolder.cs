/*
 * Gives the path of a fixed subfolder under the current user's application data folder; the path
 * is recomputed on every read and no directory is created.
 */
using System;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.ServerSettings
{
    public class ServerDataFolder
    {
        public static String ServerDataFolderPath
        {
            get
            {
                return Path.Combine(
                    Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                    @"JalmeZo Application Server");
            }
        }
    }
}
