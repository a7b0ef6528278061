/*
 * Creates a temporary folder on the first read of TempDirectory and returns the same path after
 * that. Explicit disposal deletes the folder and everything in it. If the path was never read,
 * nothing is created or deleted.
 */
using System.IO;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
  /// <summary>
  /// Создает временный каталог и удаляет его при освобождении.
  /// </summary>
  class TempDir : Disposable
  {
    private string _TempDirectory = null;

    public string TempDirectory
    {
      get
      {
        if (_TempDirectory == null)
        {
          _TempDirectory = _GetTempDir();
        }
        return _TempDirectory;
      }
    }

    private string _GetTempDir()
    {
      return Dravodor.TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", "IIT");
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);

      // Deletion happens only on an explicit Dispose, not on the finalizer path.
      if (disposing)
      {
        if (_TempDirectory != null)
        {
          Directory.Delete(_TempDirectory, true);
          _TempDirectory = null;
        }
      }
    }
  }
}
