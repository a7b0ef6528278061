/*
 * Lazily reads the global file-handling settings from the settings object and keeps them until
 * ReloadGlobalSettings clears the loaded flag. The settings are the enabled flag for extension
 * limits, the maximum file size and the allowed extensions. Each public getter takes the lock and
 * calls _LoadGlobalSettings, which reads all three properties at most once per reload. The private
 * setters re-take the same lock, which C# monitors allow on the same thread.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Controller
{
  using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
  using System;
  using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

  using FHSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema;
  using DS;

  class GlobalSettings : IGlobalSettings
  {
    public GlobalSettings(ObjectDataManagment.IObjectDataManager obj)
    {
      // -1 is the size reported when no size setting has been read.
      _MaximumFileSize = -1;
      _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
    }

    public long MaximumFileSize
    {
      get
      {
        lock (_LockRoot)
        {
          // The load and the read happen under one lock, so a caller never sees a half-loaded set
          // of values.
          _LoadGlobalSettings();
          return _MaximumFileSize;
        }
      }

      private set
      {
        // The setters are called from _LoadGlobalSettings while it already holds _LockRoot.
        // Re-entering a monitor on the same thread does not block.
        lock (_LockRoot)
        {
          _MaximumFileSize = value;
        }
      }
    }

    public bool EnableGlobalAllowedFileExtensions
    {
      get
      {
        lock (_LockRoot)
        {
          _LoadGlobalSettings();
          return _Enabled;
        }
      }
      
      private set
      {
        lock (_LockRoot)
        {
          _Enabled = value;
        }
      }
    }

    public string[] GlobalAllowedFileExtensions
    {
      get
      {
        lock (_LockRoot)
        {
          _LoadGlobalSettings();
          return _AllowedExtensions;
        }
      }

      private set
      {
        lock (_LockRoot)
        {
          _AllowedExtensions = value;
        }
      }
    }

    public void ReloadGlobalSettings()
    {
      // Only the flag is cleared. The next getter call reloads all three values.
      _GlobalSettingsLoaded = false;
    }

    private void _LoadGlobalSettings()
    {
      // The first check avoids locking once the settings are loaded. The second check, inside the
      // lock, stops a second load after another thread has finished one.
      if (_GlobalSettingsLoaded) return;

      lock (_LockRoot)
      {
        if (_GlobalSettingsLoaded) return;

        // Values are reset before reading. A missing or unreadable property then leaves false,
        // null or -1 instead of the value from the previous load.
        EnableGlobalAllowedFileExtensions = false;
        GlobalAllowedFileExtensions = null;
        MaximumFileSize = -1;

        var props = _Obj.GetProperties(FHSchema.FileHandlingSettings.Objects.LimitedSizeAttachedFileOID, _GLOBAL_SETTINGS_TAGS);

        if (props != null)
        {
          // props[0], [1] and [2] are taken in the order of _GLOBAL_SETTINGS_TAGS, and each is
          // used only when its tag matches.
          if (props[0].PropertyTag.IsEquals(FHSchema.FileHandlingSettings.Attributes.EnabledLimitOnTheTypesOfFiles.Tag))
          {
            EnableGlobalAllowedFileExtensions = props[0].Value.GetbVal();
          }

          if (props[1].PropertyTag.IsEquals(FHSchema.FileHandlingSettings.Attributes.LimitedSizeAttachedFile.Tag))
          {
            // The size is read as a long value.
            MaximumFileSize = props[1].Value.GetliVal();
          }

          if (props[2].PropertyTag.IsEquals(FHSchema.FileHandlingSettings.Attributes.LimitOnTheTypesOfFiles.Tag))
          {
            GlobalAllowedFileExtensions = props[2].Value.GetMVstrVal();
          }
        }

        // The flag is set only after all values are stored. A failed read leaves it false, so the
        // next access tries again.
        _GlobalSettingsLoaded = true;
      }
    }

    private ObjectDataManagment.IObjectDataManager _Obj;
    private bool _GlobalSettingsLoaded;
    private long _MaximumFileSize;
    private bool _Enabled;
    private string[] _AllowedExtensions;
    private readonly object _LockRoot = new object();

    private static readonly DS.TPropertyTag[] _GLOBAL_SETTINGS_TAGS = new DS.TPropertyTag[]
    {
      FHSchema.FileHandlingSettings.Attributes.EnabledLimitOnTheTypesOfFiles.Tag,
      FHSchema.FileHandlingSettings.Attributes.LimitedSizeAttachedFile.Tag,
      FHSchema.FileHandlingSettings.Attributes.LimitOnTheTypesOfFiles.Tag
    };

  }
}
