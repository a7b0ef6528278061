/*
 * Copies an embedded resource of the executing assembly into a file in a temporary folder under
 * TEMP_FOLDER_NAME, so the resource can be used through a file path. The constructor does the
 * whole copy and then exposes the folder and the full file path.
 */
using System.Reflection;
using System.IO;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
        class ResourceFileLoader
        {
            public const string TEMP_FOLDER_NAME = "Reporting";

            public ResourceFileLoader(string resourceFullPath, string fileName)
            {
                using (ApplicationServer.IO.StreamEx srcStream = new ApplicationServer.IO.StreamExWrapper(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceFullPath)))
                {
                    this.TempDir = TempFolder.CreateTempFolder("Dravodor-On-Line", TEMP_FOLDER_NAME);
                    this.FileName = Path.Combine(TempDir, fileName);
                    // File.Create truncates an existing file of the same name, so a repeated load
                    // overwrites the earlier copy.
                    using (FileStream dstStream = File.Create(this.FileName))
                    {
                        TemplateLibrary.StreamCopy.Copy(srcStream, dstStream);
                    }
                }
            }

            public string TempDir
            {
                get;
                private set;
            }

            public string FileName
            {
                get;
                private set;
            }
        }
}
