/*
 * Lists lock modes: none, write only, or both read and write.
 */
namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
    internal enum ServerControlledLockType
    {
        None,
        Write,
        ReadAndWrite
    }
}
