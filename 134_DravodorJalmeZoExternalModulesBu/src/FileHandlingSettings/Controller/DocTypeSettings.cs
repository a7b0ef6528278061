/*
 * Caches, per document type, the allowed file extensions read from its settings record, under one
 * lock. GetAllowedFileExtensionsForDocumentType loads a missing entry with _Load and keeps it.
 * ReloadDocumentType drops one entry. ReloadRecord drops every entry built from a given record, so
 * the next lookup reads fresh data. _Load finds the record whose DocumentTypes contains the type,
 * under the settings object's Records container, and then reads its enabled flag and extension
 * list.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Controller
{
  using System;
  using System.Collections.Generic;

  using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
  using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
  using TemplateLibrary = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

  using FHSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema;
  using DS;

  class DocTypeSettings : IDocTypeSettings
  {
    public DocTypeSettings(ObjectDataManagment.IObjectDataManager obj)
    {
      // A null manager is rejected at once, so every later load can use _Obj.
      _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
    }

    public void ReloadDocumentType(DS.OID documentTypeID)
    {
      lock (_LockRoot)
      {
        // Removing a key that is not cached does nothing, so this is harmless for types never
        // looked up.
        _DocumentTypeSettings.Remove(documentTypeID);
      }
    }

    public void ReloadRecord(DS.OID recordID)
    {
      lock (_LockRoot)
      {
        TemplateLibrary.OIDSet documentTypesToRemove = null;

        // Keys are gathered first and removed afterwards, because removing from a Dictionary while
        // enumerating it throws InvalidOperationException.
        foreach (var item in _DocumentTypeSettings)
        {
          var record = item.Value;

          if (record.RecordID.IsEquals(recordID))
          {
            // The set is created only on the first match, so it stays null when no cached entry
            // came from this record.
            documentTypesToRemove = documentTypesToRemove ?? new TemplateLibrary.OIDSet();
            documentTypesToRemove.Add(record.CategoryID);
          }
        }

        if (documentTypesToRemove != null)
        {
          foreach (var id in documentTypesToRemove)
          {
            // Several document types can share one record, so all of them are dropped together.
            _DocumentTypeSettings.Remove(id.Key);
          }
        }
      }
    }

    public string[] GetAllowedFileExtensionsForDocumentType(DS.OID documentTypeID)
    {
      lock (_LockRoot)
      {
        DocTypeSettingsRecord record;

        // The load and the store both happen under the lock, so concurrent callers load a given
        // type at most once.
        if (!_DocumentTypeSettings.TryGetValue(documentTypeID, out record))
        {
          record = _Load(documentTypeID);
          // The entry is cached even when no record was found. Later lookups for that type do not
          // query again until a reload removes it.
          _DocumentTypeSettings[documentTypeID] = record;
        }

        // A null result means the type's own limit is switched off, as opposed to an empty allowed
        // list.
        if (!record.Enabled) return null;

        return record.AllowedFileExtensions;
      }
    }

    private DocTypeSettingsRecord _Load(DS.OID documentTypeID)
    {
      var record = new DocTypeSettingsRecord(documentTypeID);

      var obj = new Converters.Restrictions.PropertyRestrictionHelper
      (
        FHSchema.AllowedExtForDocTypesRecord.Attributes.DocumentTypes.Tag,
        documentTypeID,
        DS.relopEQ.ConstVal
      );

      // Wraps the single property restriction in a table restriction for the search.
      var objres = new Converters.Restrictions.TableRestrictionHelper
      (
        4,
        new Converters.Restrictions.IRestrictionHelper[]
        {
          obj
        }
      );

      var ids = _Obj.GetChildren(_SETTINGS_OBJ_IDS, _RECORDS_CONTAINER, (DS.TableRestriction)objres);

      // With no record, the new record is returned with RecordID unset and its other values at
      // their defaults.
      if (ids == null || ids.Length == 0) return record;

      // For example, if three records list the same type, a warning reporting 3 is traced and
      // ids[0] wins.
      if (ids.Length > 1)
      {
        TraceSources.Main.Instance.TraceWarning
        (
          $"FileHandlingSettings found {ids.Length} (more than one) records for category: {documentTypeID.ToStringRepresentation()}, first will be used"
        );
      }

      var recordID = ids[0];
      // RecordID is stored so that ReloadRecord can later find this entry.
      record.RecordID = recordID;

      var properties = _Obj.GetProperties(recordID, _RECORD_TAGS);

      if (properties == null) return record;

      // properties[0] and [1] are read in the order of _RECORD_TAGS. Each is used only when its
      // tag matches; otherwise that value keeps its default.
      if (properties[0].PropertyTag.IsEquals(FHSchema.AllowedExtForDocTypesRecord.Attributes.EnabledLimitOnTheTypesOfFiles.Tag))
      {
        record.Enabled = properties[0].Value.GetbVal();
      }

      if (properties[1].PropertyTag.IsEquals(FHSchema.AllowedExtForDocTypesRecord.Attributes.LimitOnTheTypesOfFiles.Tag))
      {
        record.AllowedFileExtensions = properties[1].Value.GetMVstrVal();
      }

      return record;
    }


    private readonly object _LockRoot = new object();
    /// <summary>
    /// The custom comparer makes OID keys compare by value for lookups and removals.
    /// </summary>
    private Dictionary<DS.OID, DocTypeSettingsRecord> _DocumentTypeSettings = new Dictionary<DS.OID, DocTypeSettingsRecord>(Converters.OID.EqualityComparer.Instance);
    private ObjectDataManagment.IObjectDataManager _Obj;

    private static readonly DS.OID[] _SETTINGS_OBJ_IDS = new DS.OID[]
    {
      FHSchema.FileHandlingSettings.Objects.LimitedSizeAttachedFileOID
    };

    private static readonly DS.TPropertyTag[] _RECORDS_CONTAINER = new DS.TPropertyTag[]
    {
      FHSchema.AllowedExtForDocTypes.Attributes.Records.Tag
    };

    private static readonly DS.TPropertyTag[] _RECORD_TAGS = new DS.TPropertyTag[]
    {
      FHSchema.AllowedExtForDocTypesRecord.Attributes.EnabledLimitOnTheTypesOfFiles.Tag,
      FHSchema.AllowedExtForDocTypesRecord.Attributes.LimitOnTheTypesOfFiles.Tag
    };
  }
}
