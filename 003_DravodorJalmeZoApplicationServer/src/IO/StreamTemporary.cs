using Dravodor.TemplateLibrary;


namespace Dravodor.JalmeZo.ApplicationServer.IO {
  #region TemporaryStorageService
  
  /// <summary>
  /// Helper class - temporary file which will be removed when it's disposed.
  /// </summary>
  public class StreamTemporary : TemporaryStorageService {
  }
  #endregion
}
