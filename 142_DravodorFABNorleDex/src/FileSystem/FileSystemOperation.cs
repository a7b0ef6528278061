/*
 * Holds one queued file change: its path and whether to remove or resynchronize it.
 */
namespace Dravodor.FAB.NorleDex.FileSystem
{
  class FileSystemOperation
  {
    public string FullPath { get; set; }
    public FileSystemOperationEnum Operation { get; set; }

    public enum FileSystemOperationEnum
    {
      Deleted,
      Changed
    }
  }
}
