/*
 * Listens to object events and invalidates the file-handling settings caches when their source
 * data changes. Added and deleted rows both go to _ProcessLinkToDocTypeChanged. It reloads a
 * record when the record is added to or removed from the settings object, or when a document type
 * is linked to or unlinked from it. Modified rows reload a record, or the global settings, only
 * when a tag those caches read has changed. The caches reload lazily on their next read.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Controller
{
  using System;
  using System.Linq;

  using PP = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
  using Utilities = Dravodor.JalmeZo.ApplicationServer.Utilities;

  using FHSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema;
  using DS;

  class FileHandlingController : Events.EventControllerBase2
  {
    public FileHandlingController(ApplicationServer.ISession session, IGlobalSettings globalSettings, IDocTypeSettings docTypeSettings)
      : base(session, "FileHandlingController", TraceSources.Main.Instance)
    {
      // Both caches are required, and nulls are rejected before any event can arrive.
      _GlobalSettings = globalSettings ?? throw new ArgumentNullException(nameof(globalSettings));
      _DocTypeSettings = docTypeSettings ?? throw new ArgumentNullException(nameof(docTypeSettings));
    }

    /// <summary>
    /// Overrides the base class switch with false.
    /// </summary>
    protected override bool _AutoSubscribeByBusinessLogic => false;

    /// <summary>
    /// Additions and deletions change the same links, so both go to one handler.
    /// </summary>
    protected override void _OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
    {
      _ProcessLinkToDocTypeChanged(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events);
    }

    protected override void _OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
    {
      _ProcessLinkToDocTypeChanged(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events);
    }

    protected override void _OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
    {
      // objectOIDs, objectCategoryOIDs and modifiedTags are read with the same index i.
      for (int i = 0; i < objectOIDs.Length; ++i)
      {
        var categoryOID = objectCategoryOIDs[i];
        var tags = modifiedTags[i];

        // A null tag list for a row means there is nothing to compare, so the row is skipped.
        if (tags == null) continue;

        // Record objects are matched by category, and the changed record's own OID is what
        // ReloadRecord looks for.
        if (categoryOID.IsEquals(FHSchema.AllowedExtForDocTypesRecord.Category.ID))
        {
          foreach (var tag in tags)
          {
            if (_TagsDocTypeRecord.Contains(tag))
            {
              _DocTypeSettings.ReloadRecord(objectOIDs[i]);
              // One reload covers the whole record, so the scan stops at the first relevant tag.
              break;
            }
          }
        }

        // This is a separate check, not an else. Both could apply to one row if the categories
        // matched.
        if (categoryOID.IsEquals(FHSchema.FileHandlingSettings.Category.OID))
        {
          foreach (var tag in tags)
          {
            if (_TagsForGlobalSettings.Contains(tag))
            {
              // Only clears the loaded flag. The settings are read again on the next property
              // access.
              _GlobalSettings.ReloadGlobalSettings();
              break;
            }
          }
        }
      }
    }

    private void _ProcessLinkToDocTypeChanged(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
    {
      // The loop length comes from parentOIDs, and the other arrays are read with the same index.
      for (int i = 0; i < parentOIDs.Length; ++i)
      {
        var containerTag = containerTags[i];
        var parentOID = parentOIDs[i];

        // A record added to or removed from the settings object's Records container is invalidated
        // by its own OID, objectOIDs[i].
        if
        (
          containerTag.IsEquals(FHSchema.AllowedExtForDocTypes.Attributes.Records.Tag)
          &&
          parentOID.IsEquals(FHSchema.FileHandlingSettings.Objects.LimitedSizeAttachedFileOID)
        )
        {
          _DocTypeSettings.ReloadRecord(objectOIDs[i]);
        }

        // A document type linked to or unlinked from a record makes the parent record, parentOID,
        // the one to invalidate.
        if (containerTag.IsEquals(FHSchema.AllowedExtForDocTypesRecord.Attributes.DocumentTypes.Tag)
            &&
            parentCategoryOIDs[i].IsEquals(FHSchema.AllowedExtForDocTypesRecord.Category.ID))
        {
          _DocTypeSettings.ReloadRecord(parentOID);
        }
      }
    }

    /// <summary>
    /// These are the record tags that _Load reads. Changes to other record tags are ignored.
    /// </summary>
    readonly Utilities.TagSet _TagsDocTypeRecord = new Utilities.TagSet
    (
      new[]
      {
        FHSchema.AllowedExtForDocTypesRecord.Attributes.EnabledLimitOnTheTypesOfFiles.Tag,
        FHSchema.AllowedExtForDocTypesRecord.Attributes.LimitOnTheTypesOfFiles.Tag
      }
    );

    /// <summary>
    /// These are the three global tags read by GlobalSettings.
    /// </summary>
    readonly Utilities.TagSet _TagsForGlobalSettings = new Utilities.TagSet
    (
      new[]
      {
        FHSchema.FileHandlingSettings.Attributes.EnabledLimitOnTheTypesOfFiles.Tag,
        FHSchema.FileHandlingSettings.Attributes.LimitedSizeAttachedFile.Tag,
        FHSchema.FileHandlingSettings.Attributes.LimitOnTheTypesOfFiles.Tag
      }
    );

    private IGlobalSettings _GlobalSettings;
    private IDocTypeSettings _DocTypeSettings;
  }
}
