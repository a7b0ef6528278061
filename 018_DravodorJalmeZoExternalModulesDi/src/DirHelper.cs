/*
 * Finds the folder that holds the running assembly, which StarterSignVerify uses to locate the
 * processor executable, and defines the prefix for its temporary folders.
 */
using System;
using System.IO;
using System.Reflection;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature
{
    class DirHelper
    {
        #region public definitions
        public const string TEMP_PREFIX = "DIGITAL_SIGN";
        #endregion

        #region public class methods

        public static string GetProcessorExeFolder()
        {
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            // CodeBase is a file URI, so the path is unescaped before the directory part is taken;
            // for example, %20 in the URI becomes a space.
            string path = Uri.UnescapeDataString(uri.Path);
            return Path.GetDirectoryName(path);
        }

        #endregion
    }//end of class
}//end of namespace
