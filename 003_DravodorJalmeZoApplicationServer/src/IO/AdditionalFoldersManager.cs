using System;
using System.Collections.Generic;
using System.Linq;

using Sets=Dravodor.TemplateLibrary.Sets;

namespace Dravodor.JalmeZo.ApplicationServer.IO {
  /// <summary>
  /// Maps unique folder names to paths and round-trips them as "name=path" strings.
  /// </summary>
  public class AdditionalFoldersManager {
    #region Constants
    const char _SeparatorChar = '=';
    #endregion

    #region Data
    readonly Dictionary<string, string> _UniqueNameToFolderPath=new Dictionary<string, string>();
    #endregion

    #region Public properties
    /// <summary>
    /// Loads all data from the saved configuration strings.
    /// </summary>
    public void LoadFromStringsArray(string [] data) {
      // Loading replaces all current entries, even when data is null or empty.
      _UniqueNameToFolderPath.Clear();
      if(data==null || data.Length==0) {
        return;
      }

      foreach(string item in data) {
        // Entries with no '=' are silently skipped; the first '=' separates the name from the path,
        // so a path may itself contain '=' but a name may not.
        string [] parts=item.Split(new char[] {_SeparatorChar}, 2);
        if(parts.Length==2) {
          // A duplicate name keeps the path from its last occurrence.
          AddFolderPath(parts[0], parts[1]);
        }
      }
    }
    /// <summary>
    /// Gets all data for the configuration saving purpose.
    /// </summary>
    public string [] AllData {
      get {
        // The order of the saved strings follows dictionary enumeration and is not guaranteed to
        // match the load order.
        return _UniqueNameToFolderPath.Select<KeyValuePair<string, string>, string>(item => 
          string.Format("{0}{1}{2}", item.Key, _SeparatorChar, item.Value)
        ).ToArray();
      }
    }
    /// <summary>
    /// Gets all pathes in one array.
    /// </summary>
    public string[] AllFoldersPathes {
      get {
        return Sets.GetValueArray<string, string>(_UniqueNameToFolderPath);
      }
    }
    #endregion

    #region Utilities
    public static string[] GetAllPathes(string[] data) {
      AdditionalFoldersManager manager=new AdditionalFoldersManager();
      manager.LoadFromStringsArray(data);
      return manager.AllFoldersPathes;
    }
    #endregion

    #region Public methods
    public void AddFolderPath(string uniqueName, string folderPath) {
      // Adding a name that already exists overwrites its path.
      _UniqueNameToFolderPath[uniqueName]=folderPath;
    }
    public string GetFolderPath(string uniqueName) {
      string ret;
      // An unknown name gives null rather than throwing.
      _UniqueNameToFolderPath.TryGetValue(uniqueName, out ret);
      return ret;
    }
    public static string GetFolderPath(string[] data, string uniqueName) {
      AdditionalFoldersManager manager=new AdditionalFoldersManager();
      manager.LoadFromStringsArray(data);
      return manager.GetFolderPath(uniqueName);
    }
    #endregion
  }
}
