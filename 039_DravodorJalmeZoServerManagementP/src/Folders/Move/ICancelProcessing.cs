/*
 * Exposes a read-only flag telling whether cancelling processing was requested.
 */
namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders.Move
{
    interface ICancelProcessing
    {
        bool CancellationRequested { get; }
    }
}
