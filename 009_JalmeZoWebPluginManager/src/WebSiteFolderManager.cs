using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace JalmeZo.Web.PluginManager
{
    /// <summary>
    /// Controls all web site folder paths
    /// </summary>
    public class WebSiteFolderManager
    {
        /// <summary>
        /// Content folder
        /// </summary>
        public const string ContentFolderName = "Content";

        /// <summary>
        /// Scripts folder
        /// </summary>
        public const string ScriptFolderName = "Scripts";

        /// <summary>
        /// The folder thats used to pu compiled resource files
        /// </summary>
        public const string TempFolderName = "Temp";

        /// <summary>
        /// Gets the content full folder path.
        /// </summary>
        public string ContentPath { get; private set; }

        /// <summary>
        /// Gets the content temporary full folder path.
        /// </summary>
        public string ContentTempPath { get; private set; }

        /// <summary>
        /// Gets the script full folder path
        /// </summary>
        public string ScriptPath { get; private set; }

        /// <summary>
        /// Gets the script temporary full folder path
        /// </summary>
        public string ScriptTempPath { get; private set; }

        /// <summary>
        /// Default consructor
        /// </summary>
        public WebSiteFolderManager()
        {
            // MapPath returns null outside a hosted application. The temp paths then stay null.
            ContentPath = HostingEnvironment.MapPath("~/" + ContentFolderName);
            if (!String.IsNullOrEmpty(ContentPath))
            {
                ContentTempPath = Path.Combine(ContentPath, TempFolderName);
            }

            ScriptPath = HostingEnvironment.MapPath("~/" + ScriptFolderName);
            if (!String.IsNullOrEmpty(ScriptPath))
            {
                ScriptTempPath = Path.Combine(ScriptPath, TempFolderName);
            }
        }

        /// <summary>
        /// Cleans the temporary folders.
        /// Used as at app start to delete all old resources files
        /// </summary>
        public void CleanTempFolders()
        {
            // Deleting before creating leaves both temp folders empty. Errors are swallowed, so a
            // null or missing path is simply skipped, and a file in use may survive.
            _DeleteFolder(ContentTempPath);
            _DeleteFolder(ScriptTempPath);

            _CreateFolder(ContentTempPath);
            _CreateFolder(ScriptTempPath);
        }

        /// <summary>
        /// Deletes the folder with all its content, ignoring errors.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        private static void _DeleteFolder(string folderPath)
        {
            try
            {
                // The true flag removes all subfolders and files as well.
                Directory.Delete(folderPath, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the folder, ignoring errors.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        private static void _CreateFolder(string folderPath)
        {
            try
            {
                Directory.CreateDirectory(folderPath);
            }
            catch
            {
            }
        }
    }
}
