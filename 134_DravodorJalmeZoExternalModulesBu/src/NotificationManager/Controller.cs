/*
 * Reacts to rows added to object containers by resetting the notification state of employees whose
 * template container received rows. OnRowsAdded passes the parallel parent, parent category and
 * container tag arrays to ResetUserNotificationProperties, and it traces any exception instead of
 * rethrowing it. The other two notifications do nothing. The reset keeps the parents whose
 * container tag is the Employee template attribute and whose category is the Employee category. It
 * maps each of them to its private entry point, or to the user object itself when that property is
 * absent. It then writes the already-loaded flag as false on those objects and deletes their
 * stored Settings value.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager
{
    using System;
    using System.Collections.Generic;

    using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
    using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
    using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Messaging = Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Utilities = Dravodor.JalmeZo.ApplicationServer.Utilities;

    using Foundation = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
    using Tl = Dravodor.TemplateLibrary;
    using DS;
    public class Controller : Dravodor.JalmeZo.ApplicationServer.Utilities.Events.IObjectContainerNotifierEx, IDisposable
    {
        /// <summary>
        /// Every call goes through this holder's Session.ObjectDataManager; Dispose sets it to
        /// null.
        /// </summary>
        Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder _SessionHolder;
        public Controller(Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder sessionHolder)
        {
            _SessionHolder = sessionHolder;
        }
        #region IObjectContainerNotifierEx Members
        public void OnRowsAdded(
            DS.OID[] parentOIDs,
            DS.OID[] parentCategoryOIDs, 
            DS.TPropertyTag[] containerTags,
            DS.OID[] newObjectOIDs,
            DS.OID[] newObjectCategoryOIDs,
            DS.Events._Event[] events)
        {
            // The exception is traced and not rethrown, so a failure while resetting does not
            // propagate to the code that raised the event.
            try
            {
                ResetUserNotificationProperties(parentOIDs, parentCategoryOIDs, containerTags); 
            }
            catch (Exception e)
            {
                TraceSources.Main.Instance.TraceError("NotificationManager.Controller: " + e.ToString());
            }
        }
        public void OnRowsDeleted(
                DS.OID[] parentOIDs, 
                DS.OID[] parentCategoryOIDs, 
                DS.TPropertyTag[] containerTags, 
                DS.OID[] objectOIDs,
                DS.OID[] objectCategoryOIDs,
                DS.Events._Event[] events)
        {
            //Not Implemented
        }
        public void OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
            //Not Implemented
        }
        #endregion
        #region IDisposable Members
        void ResetUserNotificationProperties(
                    DS.OID[] parentOIDs,
                    DS.OID[] parentCategoryOIDs,
                    DS.TPropertyTag[] containerTags)
        {
            List<DS.OID> usersIDs = new List<DS.OID>();
            // The three arrays are read with the same index, so they must be aligned and at least
            // as long as parentCategoryOIDs. Example: rows added to the template container of two
            // employees and to one folder yield two user IDs.
            for (int i = 0; i < parentCategoryOIDs.Length; i++)
            {
                if (containerTags[i].IsEquals(Foundation.Schema.Employee.Attributes.Template.Tag) &&
                    parentCategoryOIDs[i].IsEquals(Foundation.Schema.Employee.Category.OID))
                {
                    usersIDs.Add(parentOIDs[i]);
                }
            }
            // Returns before any server call when no employee template container was affected.
            if (usersIDs == null || usersIDs.Count == 0)
            {
                return;
            }
            // One batch request for all collected users that asks only for the private entry
            // point; row i of the answer belongs to usersIDs[i].
            DS.ObjectProperty[][] properties = _SessionHolder.Session.ObjectDataManager.GetProperties(usersIDs.ToArray(),
                new DS.TPropertyTag[] { AccessControl.Schema.PropertyTags.UserPrivateEntryPoint });
            if (properties == null || properties.Length == 0)
            {
                return;
            }
            List<DS.OID> userFolders = new List<DS.OID>();
            for (int i = 0; i < usersIDs.Count; i++)
            {
                // A returned tag that differs from the requested one is treated as the property
                // being absent, and in that case the user object itself becomes the target.
                if (properties[i][0].PropertyTag.IsEquals(AccessControl.Schema.PropertyTags.UserPrivateEntryPoint))
                {
                    userFolders.Add(properties[i][0].Value.GetoidVal());
                }
                else
                {
                    userFolders.Add(usersIDs[i]);
                }
            }
            if (userFolders == null || userFolders.Count == 0)
            {
                return;
            }
            // Marks every target as not yet loaded from administrative settings; the stored
            // Settings value is removed only after this write.
            _SessionHolder.Session.ObjectDataManager.SetProperties(
                    userFolders.ToArray(),
                    new DS.ObjectProperty[][]{
                        new DS.ObjectProperty[]{
                            Converters.Properties.ObjectPropertyBuilder.Create(false, Schema.Notification.Attributes.AllReadyLoadedFromAdministrativeSettings.Tag),
                        },
                    });
            _SessionHolder.Session.ObjectDataManager.DeleteProperties(userFolders.ToArray(),
                new DS.TPropertyTag[][]{
                        new DS.TPropertyTag[]{
                            Schema.Notification.Attributes.Settings.Tag,
                }});
        }
        /// <summary>
        /// Only drops the reference; the session holder itself is not disposed here.
        /// </summary>
        public void Dispose()
        {
            if (_SessionHolder != null)
            {
                _SessionHolder = null;
            }
        }
        #endregion
    }
}
