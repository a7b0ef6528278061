/*
 * Listens to object add, delete and modify notifications through its event-controller base and
 * decides, row by row, which caches must be invalidated: users-and-departments, favorites, contact
 * folders, and three dictionary caches for department heads, special executors and EDMS workflow
 * lists. Added and deleted rows share one routine, while modified rows are checked against
 * per-category tag sets. Each row that is reached is first handed to the contact-folders cache,
 * which applies its own rules. Clearing the users-and-departments cache usually also leaves the
 * whole batch early, so later rows in that call are not looked at. A modified login time becomes
 * an online-status update instead of a full clear.
 */
using System;
using System.Linq;

using DS;
using DS.Events;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Schema   = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
  /// <summary>
  /// Контроллер по работе с подразделениями и сотрудниками
  /// </summary>
  internal class Controller2 : Events.EventControllerBase
  {
    /// <summary>
    /// Category of EDMS workflow list records, compared with the category of each modified object
    /// in _OnRowsModified.
    /// </summary>
    private static OID _EDMS_WORKFLOW_LISTS_RECORD_CATEGORY_ID = ApplicationServer.Converters.OID.FromString("00000004965CE00B9254467DA7CD989FE6875E15");

    private UsersAndDepartments.Cache.IUsersAndDepartmentsCache2  _UsersAndDepartmentsCache2;
    private UsersAndDepartments.Favorites.IFavoritesCache         _FavoritesCache;

    private GenericDictionary.IGenericDictionaryCache             _CacheSpecialExecutors;
    private GenericDictionary.IGenericDictionaryCache             _CacheDepartmentsHeads;
    private GenericDictionary.IGenericDictionaryCache             _CacheEDMSWorkflowLists;

    /// <summary>
    /// Tags that, when modified on a department head record, make the department heads dictionary
    /// cache stale.
    /// </summary>
    private TagSet _MONITORED_TAGS_DEPARTMENT_HEAD_RECORD = new TagSet(new TPropertyTag[]
      {
        Routes.Schema.DepartmentHead.Attributes.LinkedDepartment.Tag,
        PropertyTags.DisplayName,
      });

    /// <summary>
    /// Only a display-name change on a special executor record clears the special executors cache.
    /// </summary>
    private TagSet _MONITORED_TAGS_SPECIAL_EXECUTOR_RECORD = new TagSet(new TPropertyTag[] 
      {
        PropertyTags.DisplayName
      });

    /// <summary>
    /// Only a display-name change on an EDMS workflow list record clears that dictionary cache.
    /// </summary>
    private TagSet _MONITORED_TAGS_EDMS_WORKFLOW_LISTS_RECORD = new TagSet(new TPropertyTag[] 
      {
        PropertyTags.DisplayName,
      });

    /// <summary>
    /// Employee tags whose container change under an employee, or whose modification on an employee
    /// or department, invalidates the users-and-departments cache.
    /// </summary>
    private TagSet _MONITORED_USER_TAGS = new TagSet(new TPropertyTag[]
      {
        PropertyTags.DisplayName,
        Schema.Employee.Attributes.State     .Tag,
        Schema.Employee.Attributes.Position  .Tag,
        Schema.Employee.Attributes.Organization.Tag,
        Schema.Employee.Attributes.Department.Tag,
        ObjectWithDescription.Attributes.Description.Tag,
      });

    /// <summary>
    /// Department tags with the same role for rows under a department and for modified employees or
    /// departments.
    /// </summary>
    private TagSet _MONITORED_DEPARTMENT_TAGS = new TagSet(new TPropertyTag[]
      {
        PropertyTags.DisplayName,
        Schema.Department.Attributes.Department   .Tag,
        Schema.Department.Attributes.Organization .Tag,
      });

    private Contacts.Folders.IContactFoldersCache _ContactFoldersCache;

    /// <summary>
    /// Every cache is required: a null argument throws ArgumentNullException at construction, which
    /// is why the handlers never null-check these fields.
    /// </summary>
    public Controller2(
      ISession                serverSession,
      Cache.IUsersAndDepartmentsCache2    usersAndDepartmentsCache2,
      Favorites.IFavoritesCache           favoritesCache,
      GenericDictionary.IGenericDictionaryCache cacheSpecialExecutors,
      GenericDictionary.IGenericDictionaryCache cacheDepartmentsHeads,
      GenericDictionary.IGenericDictionaryCache cacheEDMSWorkflowLists,
      Contacts.Folders.IContactFoldersCache contactFoldersCache)
      : base( serverSession
            , "UsersAndDepartments.Controller2"
            , TraceSources.Main.Instance )
    {
      _UsersAndDepartmentsCache2  = usersAndDepartmentsCache2 ?? throw new ArgumentNullException(nameof(usersAndDepartmentsCache2));
      _FavoritesCache             = favoritesCache            ?? throw new ArgumentNullException(nameof(favoritesCache));
      _CacheSpecialExecutors      = cacheSpecialExecutors     ?? throw new ArgumentNullException(nameof(cacheSpecialExecutors));
      _CacheDepartmentsHeads      = cacheDepartmentsHeads     ?? throw new ArgumentNullException(nameof(cacheDepartmentsHeads));
      _CacheEDMSWorkflowLists     = cacheEDMSWorkflowLists    ?? throw new ArgumentNullException(nameof(cacheEDMSWorkflowLists));
      _ContactFoldersCache        = contactFoldersCache       ?? throw new ArgumentNullException(nameof(contactFoldersCache));
    }

    protected override bool _AutoSubscribeByBusinessLogic => false;

    private void _ProcessAddedOrDeleted(
      OID[]             parentOIDs,
      OID[]             parentCategoryOIDs,
      TPropertyTag[]    containerTags,
      OID[]             newObjectOIDs,
      OID[]             newObjectCategoryOIDs,
      _Event[]          events)
    {

      // Loops over parentOIDs and reads the other arrays at the same index, so they must all be at
      // least that long.
      for (int i = 0; i < parentOIDs.Length; i++)
      {
        TPropertyTag  t_ContainerTag          = containerTags          [i];
        OID           t_NewObjectCategoryOID  = newObjectCategoryOIDs  [i];
        OID           t_ParentCategoryOID     = parentCategoryOIDs     [i];
        OID           t_ParentOID             = parentOIDs             [i];
        _Event        t_Event                 = events                 [i];

        // ACL changes clear the users cache but do not stop processing, so the same row still
        // reaches the checks below.
        switch (t_Event.Info.Discriminator)
        {
          case EventTypeEnum.eObjectACLInheritanceFlagChanged:
          case EventTypeEnum.eObjectACLModified:
          case EventTypeEnum.eObjectDelegatedACLModified:
          case EventTypeEnum.eObjectACLParticipatingUserRemoved:
          {
            _UsersAndDepartmentsCache2.ClearCache();
            break;
          }
        }

        // Called for every row that is reached, before any check that can end the batch for that
        // row.
        _ContactFoldersCache.ClearCache(
          objectOID           : t_ParentOID,
          objectCategoryOID   : t_ParentCategoryOID,
          objectTag           : t_ContainerTag,
          newObjectCategoryOID: t_NewObjectCategoryOID,
          _Event              : t_Event);

        // Rows in a Documents container are dictionary records; the parent OID tells which
        // dictionary, and the three checks are independent of each other.
        if  (t_ContainerTag.IsEquals(Schema.Folder.Attributes.Documents.Tag))
        {
          if (t_ParentOID.IsEquals(Routes.Schema.DepartmentHeadsDictionary.DictionaryID))
          {
            _CacheDepartmentsHeads.ClearCache();
          }
          if (t_ParentOID.IsEquals(Routes.Schema.SpecialExecutors.DictionaryID))
          {
            _CacheSpecialExecutors.ClearCache();
          }
          if (t_ParentOID.IsEquals(Consts.EDMS_WORKFLOW_LISTS_DICTIONARY))
          {
            _CacheEDMSWorkflowLists.ClearCache();
          }
        }

        // A department added to or removed from a department dictionary's Departments or
        // AllDepartments container, or from under another department, changes the hierarchy.
        if  (t_ContainerTag.IsEquals(Schema.DepartmentDictionary.Attributes.Departments.Tag) ||
             t_ContainerTag.IsEquals(Schema.DepartmentDictionary.Attributes.AllDepartments.Tag))
        {
          if  (t_NewObjectCategoryOID.IsEquals(Schema.Department.Category.OID))
          {
            if (t_ParentCategoryOID.IsEquals(Schema.DepartmentDictionary.Category.OID) ||
                t_ParentCategoryOID.IsEquals(Schema.Department.Category.OID))
            {
              _UsersAndDepartmentsCache2.ClearCache();

              // Returning leaves the whole batch: rows after this one are not passed to the
              // contact-folders, favorites or dictionary caches in this call.
              return;
            }
          }
        }

        // A child moved or copied anywhere clears the users cache, whatever its category or
        // container.
        if ( t_Event.Info.Discriminator == EventTypeEnum.eChildMovedTo ||
             t_Event.Info.Discriminator == EventTypeEnum.eChildCopied )
        {
          _UsersAndDepartmentsCache2.ClearCache();

          return;
        }

        if ( t_ParentCategoryOID.IsEquals(Schema.Employee.Category.OID) )
        {
          // Favorites are cleared only for this employee, keyed by the parent OID, and processing
          // of the row continues.
          if  (t_ContainerTag.IsEquals(Favorites.FavoritesLoader.FAVORITES_CONTAINER_TAG))
          {
            _FavoritesCache.ClearCache(parentOIDs[i]);
          }

          // Example: a row whose parent is an employee and whose container is the Position tag
          // clears the cache and ends the batch; a favorites row alone does not.
          if (_MONITORED_USER_TAGS.Contains(t_ContainerTag))
          {
            _UsersAndDepartmentsCache2.ClearCache();

            return;
          }
        }

        if ( t_ParentCategoryOID.IsEquals(Schema.Department.Category.OID) )
        {
          if (_MONITORED_DEPARTMENT_TAGS.Contains(t_ContainerTag))
          {
            _UsersAndDepartmentsCache2.ClearCache();

            return;
          }
        }
      }
    }

    protected override void _OnRowsAdded(
      OID[]             parentOIDs,
      OID[]             parentCategoryOIDs,
      TPropertyTag[]    containerTags,
      OID[]             newObjectOIDs,
      OID[]             newObjectCategoryOIDs,
      _Event[]          events)
    {
      // Additions and deletions go through the same routine; for deletions the removed object's
      // OID and category take the places of the new object's.
      _ProcessAddedOrDeleted(
        parentOIDs        : parentOIDs,
        parentCategoryOIDs: parentCategoryOIDs,
        containerTags     : containerTags,
        newObjectOIDs     : newObjectOIDs,
        newObjectCategoryOIDs: newObjectCategoryOIDs,
        events            : events);
    }

    protected override void _OnRowsDeleted(
      OID[]             parentOIDs,
      OID[]             parentCategoryOIDs,
      TPropertyTag[]    containerTags,
      OID[]             objectOIDs,
      OID[]             objectCategoryOIDs,
      _Event[]          events)
    {
      _ProcessAddedOrDeleted(
        parentOIDs        : parentOIDs,
        parentCategoryOIDs: parentCategoryOIDs,
        containerTags     : containerTags,
        newObjectOIDs     : objectOIDs,
        newObjectCategoryOIDs: objectCategoryOIDs,
        events            : events);
    }

    protected override void _OnRowsModified(
      OID[]             objectOIDs,
      OID[]             objectCategoryOIDs,
      TPropertyTag[][]  modifiedTags,
      _Event[]          events)
    {
      // Processes events one by one, reading the other arrays in parallel by index.
      for (int i = 0; i < events.Length; i++)
      {
        _Event t_Event = events[i];

        switch (t_Event.Info.Discriminator)
        {
          // A group change clears the users cache and leaves the method, so neither this row nor
          // later rows reach the contact-folders or dictionary caches.
          case EventTypeEnum.eGroupModified:
          {
            _UsersAndDepartmentsCache2.ClearCache();
            return;
          }
        }

        OID         t_ModifiedObjectCategoryOID = objectCategoryOIDs[i];
        TPropertyTag[] t_ModifiedTags           = modifiedTags[i];

        // Receives the row's modified tags, which may be null; the contact-folders cache applies
        // its own rules to them.
        _ContactFoldersCache.ClearCache(
          objectOID           : objectOIDs[i],
          objectCategoryOID   : t_ModifiedObjectCategoryOID,
          modifiedTags        : t_ModifiedTags,
          _Event              : t_Event);

        // For each of the three dictionary record kinds, the first monitored tag in the list
        // clears the matching cache and break stops scanning that record's tags; a null tag list
        // skips the record.
        if  (t_ModifiedObjectCategoryOID.IsEquals(Routes.Schema.DepartmentHead.Category.ID))
        {
          if (t_ModifiedTags != null)
          {
            foreach (TPropertyTag t_Tag in t_ModifiedTags)
            {
              if (_MONITORED_TAGS_DEPARTMENT_HEAD_RECORD.Contains(t_Tag))
              {
                _CacheDepartmentsHeads.ClearCache();

                break;
              }
            }
          }
        }

        if (t_ModifiedObjectCategoryOID.IsEquals(Routes.Schema.SpecialExecutor.Category.ID))
        {
          if (t_ModifiedTags != null)
          {
            foreach (TPropertyTag t_Tag in t_ModifiedTags)
            {
              if (_MONITORED_TAGS_SPECIAL_EXECUTOR_RECORD.Contains(t_Tag))
              {
                _CacheSpecialExecutors.ClearCache();

                break;
              }
            }
          }
        }

        if (t_ModifiedObjectCategoryOID.IsEquals(_EDMS_WORKFLOW_LISTS_RECORD_CATEGORY_ID))
        {
          if (t_ModifiedTags != null)
          {
            foreach (TPropertyTag t_Tag in t_ModifiedTags)
            {
              if (_MONITORED_TAGS_EDMS_WORKFLOW_LISTS_RECORD.Contains(t_Tag))
              {
                _CacheEDMSWorkflowLists.ClearCache();

                break;
              }
            }
          }
        }

        // Employee and department objects are checked against the union of both tag sets, so a
        // display-name change on either kind clears the cache.
        if  (t_ModifiedObjectCategoryOID.IsEquals(Schema.Employee.Category.OID) ||
             t_ModifiedObjectCategoryOID.IsEquals(Schema.Department.Category.OID))
        {
          if (t_ModifiedTags != null)
          {
            foreach (TPropertyTag t_Tag in t_ModifiedTags)
            {
              // The match returns at once, so a LoginTime tag listed after a monitored tag is
              // never reached for this row; one listed before it updates the online status first.
              if  (_MONITORED_USER_TAGS.Contains(t_Tag) ||
                   _MONITORED_DEPARTMENT_TAGS.Contains(t_Tag))
              {
                _UsersAndDepartmentsCache2.ClearCache();

                return;
              }

              // A login-time change updates only this user's online flag instead of clearing the
              // whole cache.
              if (t_Tag.IsEquals(ApplicationServer.AccessControl.Schema.PropertyTags.LoginTime))
              {
                if (t_Event.Info.Discriminator == EventTypeEnum.eObjectModified)
                {
                  // The user is online when the event reports properties set; any other
                  // modification kind marks the user offline.
                  bool    t_Online  = t_Event.Info.GetaObjectModified().ModificationInfo == ObjectModificationInfo.ePropertiesSet;
                  
                  _UsersAndDepartmentsCache2.UpdateUserOnlineStatus(objectOIDs[i], t_Online);
                }
              }
            }
          }
        }
      }
    }
  }
}
