/*
 * Start and stop control for the server, plus a database provider that can be restarted and is
 * exposed as a property.
 */
using SQI = Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Deployer
{
    [System.Reflection.Obfuscation( Feature = "renaming", Exclude = true )]
    internal interface IServerController
    {
        void Start();
        void Stop();
        void RestartDatabaseProvider();

        SQI.IProvider DatabaseProvider { get; }
    }
}
