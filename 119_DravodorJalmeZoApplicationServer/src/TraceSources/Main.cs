/*
 * Provides the shared main trace source, named by the bare namespace prefix and set to Information
 * level.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.TraceSources
{
    internal class Main : TraceSource
    {
        public static Main Instance = new Main();

        public Main()
            : base("", SourceLevels.Information)
        {
        }
    }
}
