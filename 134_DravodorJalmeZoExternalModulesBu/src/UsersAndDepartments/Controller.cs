/*
 * Invalidates the users-and-departments cache whenever object-container notifications show that
 * employees, departments or the employee attributes the cache depends on have changed. Each of the
 * three notification methods walks the events of one batch and reads the other arrays at the same
 * index, so all arrays in a call are expected to be parallel and at least as long as events. No
 * method here reads data. Every match just calls ClearCache, so the next cache read reloads from
 * the server. The session holder is only stored, and it is released on Dispose.
 */
using System;

using DS;
using DS.Events;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Schema   = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
  /// <summary>
  /// Контроллер по работе с подразделениями и сотрудниками
  /// </summary>
  public class Controller : IObjectContainerNotifierEx, IObjectContainerNotifierBase, IDisposable
  {
    /// <summary>
    /// Held only so Dispose can drop the reference; none of the notification methods reads it.
    /// </summary>
    private SessionHolder _SessionHolder;

    /// <summary>
    /// Cache cleared by every matching notification; it is supplied by the caller and is not
    /// disposed here.
    /// </summary>
    private IUsersAndDepartmentsCache _UsersAndDepartmentsCache;

    public Controller(SessionHolder sessionHolder, IUsersAndDepartmentsCache usersAndDepartmentsCache)
    {
      _SessionHolder             = sessionHolder;
      _UsersAndDepartmentsCache  = usersAndDepartmentsCache;
    }

    #region IJalmeZo_ObjectContainerNotifier Members

    /// <summary>
    /// A row counts when the added object itself is an employee or a department, or when it lands
    /// in an employee's State or Position container; any other row leaves the cache as it is.
    /// Example: a row with parent category Employee and container tag Position clears the cache,
    /// while the same parent with any other container tag does not.
    /// </summary>
    public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
    {
      for (int i = 0; i < events.Length; i++)
      {
        if (newObjectCategoryOIDs[i].IsEquals(Schema.Employee.Category.OID))
        {
          _UsersAndDepartmentsCache.ClearCache();
        }
        else if (newObjectCategoryOIDs[i].IsEquals(Schema.Department.Category.OID))
        {
          _UsersAndDepartmentsCache.ClearCache();
        }
        else if (parentCategoryOIDs[i].IsEquals(Schema.Employee.Category.OID))
        {
          if (containerTags[i].IsEquals(Schema.Employee.Attributes.State.Tag))
          {
            _UsersAndDepartmentsCache.ClearCache();
          }
          else if (containerTags[i].IsEquals(Schema.Employee.Attributes.Position.Tag))
          {
            _UsersAndDepartmentsCache.ClearCache();
          }
        }
      }
    }

    /// <summary>
    /// Same matching as OnRowsAdded, applied to removed rows: removing an employee or a department,
    /// or removing a value from an employee's State or Position container, clears the cache.
    /// </summary>
    public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
    {
      for (int i = 0; i < events.Length; i++)
      {
        if (objectCategoryOIDs[i].IsEquals(Schema.Employee.Category.OID))
        {
          _UsersAndDepartmentsCache.ClearCache();
        }
        else if (objectCategoryOIDs[i].IsEquals(Schema.Department.Category.OID))
        {
          _UsersAndDepartmentsCache.ClearCache();
        }
        else if (parentCategoryOIDs[i].IsEquals(Schema.Employee.Category.OID))
        {
          if (containerTags[i].IsEquals(Schema.Employee.Attributes.State.Tag))
          {
            _UsersAndDepartmentsCache.ClearCache();
          }
          else if (containerTags[i].IsEquals(Schema.Employee.Attributes.Position.Tag))
          {
            _UsersAndDepartmentsCache.ClearCache();
          }
        }
      }
    }

    public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
    {
      for (int i = 0; i < events.Length; i++)
      {
        // A group change clears the cache regardless of the object's category or its tags.
        if (events[i].Info.Discriminator == EventTypeEnum.eGroupModified)
        {
          _UsersAndDepartmentsCache.ClearCache();
        }
        else if (objectCategoryOIDs[i].IsEquals(Schema.Employee.Category.OID) || objectCategoryOIDs[i].IsEquals(Schema.Department.Category.OID))
        {
          // A null tag list gives no per-tag information, and the object is skipped rather than
          // cleared.
          if (modifiedTags[i] != null)
          {
            // Any of six tags (description, display name, department, organization, state,
            // position) triggers a clear; the loop keeps running after a match, so ClearCache can
            // be called several times for one object.
            for (int m = 0; m < modifiedTags[i].Length; m++)
            {
              if (modifiedTags[i][m].IsEquals(ObjectWithDescription.Attributes.Description.Tag))
              {
                _UsersAndDepartmentsCache.ClearCache();
              }
              else if (modifiedTags[i][m].IsEquals(PropertyTags.DisplayName))
              {
                _UsersAndDepartmentsCache.ClearCache();
              }
              else if (modifiedTags[i][m].IsEquals(Schema.Department.Attributes.Department.Tag))
              {
                _UsersAndDepartmentsCache.ClearCache();
              }
              else if (modifiedTags[i][m].IsEquals(Schema.Department.Attributes.Organization.Tag))
              {
                _UsersAndDepartmentsCache.ClearCache();
              }
              else if (modifiedTags[i][m].IsEquals(Schema.Employee.Attributes.State.Tag))
              {
                _UsersAndDepartmentsCache.ClearCache();
              }
              else if (modifiedTags[i][m].IsEquals(Schema.Employee.Attributes.Position.Tag))
              {
                _UsersAndDepartmentsCache.ClearCache();
              }
            }
          }
        }
      }
    }

    #endregion IJalmeZo_ObjectContainerNotifier Members

    #region IDisposable Members

    public void Dispose()
    {
      // Setting the field to null only releases the reference; the holder itself is not disposed
      // here.
      if (_SessionHolder != null)
      {
        _SessionHolder = null;
      }
    }

    #endregion IDisposable Members
  }
}
