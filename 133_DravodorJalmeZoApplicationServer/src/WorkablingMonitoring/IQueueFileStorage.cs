/*
 * File-backed queue: creates unique file names per module, lists queued files up to a maximum
 * count, and removes files.
 */
namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    internal interface IQueueFileStorage
    {
        string GetNewUniqueFileName( string moduleName );
        void RemoveFile( string xmlFileName );
        string[] GetQueueFiles( int maxFilesCount );
    }
}
