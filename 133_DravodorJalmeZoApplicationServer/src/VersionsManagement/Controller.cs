/*
 * Creates object versions and reacts to object events: CreateVersion copies a versioned object
 * under the acting user's lock, raises its version counter and stamps author, time and
 * description, while CreateFirstVersion records version 1 without copying. The constructor opens
 * an internal administrative session and subscribes to its events; OnEvent hands them to
 * EventTranslator, and the OnRowsAdded and OnRowsModified handlers start a first version, acting
 * as the event's author, for objects of the versioned category with TrackVersions set. Dispose
 * must be called to unsubscribe and release that session.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema;
using static Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object;
using static Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Attributes;
using Dravodor.TemplateLibrary;
using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ApplicationServer.VersionsManagement
{
    internal class Controller : IVersionController, IEventSubscriber, IObjectContainerNotifierEx
    {
        #region Fields

        private ISessionFactory _SessionFactory;
        /// <summary>
        /// Administrative session owned by this controller; it reads properties, deletes the
        /// modification history and is cloned for each first-version job started from an event.
        /// </summary>
        private ISession _Session;

        /// <summary>
        /// Property deleted from the object after each committed CreateVersion.
        /// </summary>
        private TPropertyTag _ModificationsHistoryTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x55550F00);
            
        #endregion Fields

        #region Constructor

        public Controller(ISessionFactory sessionFactory)
        {
            _SessionFactory = sessionFactory;
            // The session is created and subscribed here, so events start arriving once the
            // constructor returns and keep arriving until Dispose.
            _Session = sessionFactory.CreateInternalAdministrativeSession();
            _Session.EventsManagerSimple.AddSubscriber(this);
        }

        #endregion Constructor

        #region IVersionController Members
        
        /// <summary>
        /// Создаёт новую версию объекта.
        /// </summary>
        /// <returns>OID копии объекта на момент создания версии.</returns>
        public OID CreateVersion(ISession userSession, OID objectID, string versionDescription)
        {
            OID versionVoidOID = Converters.OID.Unspecified;
            // tran may be null, which using tolerates; only a non-null transaction is committed
            // below.
            using (ITransaction tran = userSession.TransactionManager.BeginTransactionIfNotExist())
            {
                #region -- Блокируем документ --
                OID oidLockAuthor = Converters.OID.Unspecified;
                // wasLocked is true only when this call took the lock. If locking failed but the
                // acting user already holds the lock, versioning goes ahead under that existing
                // lock, and the lock is left in place afterwards.
                bool wasLocked = userSession.ObjectDataManager.TryLockObject(objectID, out oidLockAuthor);
                if (!wasLocked && !Converters.OID.Equals(userSession.AccessControlManager.RoleManager.ActAsUserOID, oidLockAuthor))
                {
                    // The lock belongs to another user, whose name and OID are looked up for the
                    // exception.
                    UserInfo blockedUser = userSession.AccessControlManager.UserManagment.GetUserInfos(new OID[] { oidLockAuthor })[0];

                    throw new ObjectLockedException(blockedUser.FullName, blockedUser.UserOID,
                        string.Format(Resource.DocumentIsLocked, blockedUser.FullName));
                }
                #endregion -- Блокируем документ --

                try
                {
                    // копируем объект для создания нового внешнего вида
                    versionVoidOID = userSession.ObjectDataManager.CopyObject(objectID, objectID, Schema.Object.Attributes.VersionsJournal.Tag, new TPropertyTag[] { Schema.Object.Attributes.VersionsJournal.Tag });
                    
                    // Read through the administrative session after the copy; a property whose
                    // type does not match its tag is treated as absent.
                    ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(objectID, new TPropertyTag[] { Schema.Object.Attributes.Version.Tag, VersionsJournal.Tag });
                    OID[] childrenOIDs = null;
                    // *** Update VersionsJournal ***                    
                    if (properties[1].PropertyTag.Type == VersionsJournal.Tag.Type)
                    {
                        // The journal entries, read as a multi-valued OID list.
                        childrenOIDs = properties[1].Value.GetMVoidVal();
                    }
                    if (childrenOIDs != null)
                    {
                        List<OID> parentOIDs = new List<OID>();
                        List<TPropertyTag[]> containerTags = new List<TPropertyTag[]>();
                        List<OID[][]> childrenOIDs1 = new List<OID[][]>();
                        // Each journal entry becomes a parent whose VersionsJournal container
                        // receives the whole journal list: with entries A, B and C, three rows are
                        // built, each adding A, B and C.
                        for (int i = 0; i < childrenOIDs.Length; i++)
                        {
                            parentOIDs.Add(childrenOIDs[i]);
                            containerTags.Add(new TPropertyTag[] { VersionsJournal.Tag });
                            childrenOIDs1.Add(new OID[][] { childrenOIDs });
                        }
                        // The count is zero only for an empty journal, in which case AddChildren
                        // is not called.
                        if (parentOIDs.Count != 0)
                        {
                            userSession.ObjectDataManager.AddChildren(parentOIDs.ToArray(), containerTags.ToArray(), childrenOIDs1.ToArray());
                        }
                    }
                    // ***                    
                    
                    // *** properties Version, CreationTime and VersionAuthor ***                        
                    int version = 0;
                    // A missing Version counts as 0, so the pre-increment below writes 1; a stored
                    // 3 becomes 4.
                    if (properties[0].PropertyTag.Type == Schema.Object.Attributes.Version.Tag.Type)
                        version = properties[0].Value.GetlVal();
                    // All changes are buffered in the holder and written together by
                    // SetProperties.
                    using (ObjectPropertiesHolder holder = new ObjectPropertiesHolder(userSession))
                    {
                        holder.AddProperties(objectID, 
                            ObjectPropertyBuilder.Create(userSession.AccessControlManager.RoleManager.ActAsUserOID, VersionAuthor.Tag),
                            ObjectPropertyBuilder.Create(++version, Schema.Object.Attributes.Version.Tag), 
                            ObjectPropertyBuilder.Create(Time.ContinualTimeSource.GetTime(), CreationTime.Tag));

                        holder.AddProperties(objectID,
                            ObjectPropertyBuilder.Create(!string.IsNullOrEmpty(versionDescription) ? versionDescription : string.Empty, Description.Tag));

                        // The copy gets TrackVersions false, which the notification handlers treat
                        // as an object not to be versioned.
                        holder.AddProperties(versionVoidOID,
                            ObjectPropertyBuilder.Create(false, Schema.Object.Attributes.TrackVersions.Tag));

                        holder.SetProperties();
                    }
                    // ***
                }
                finally
                {
                    // Only a lock taken by this call is released, and the release runs even when
                    // copying or writing fails.
                    if (wasLocked)
                    {
                        userSession.ObjectDataManager.UnlockObject(objectID);
                    }
                }

                if (tran != null)
                {
                    tran.Commit();
                }
                // Runs after the commit and after the object has been unlocked, with locks ignored
                // for this delete; it is skipped when any earlier step throws.
                using (_Session.ObjectDataManager.BeginIgnoreObjectLocks())
                {
                    _Session.ObjectDataManager.DeleteProperties(new OID[] { objectID }, new TPropertyTag[][] { new TPropertyTag[] { _ModificationsHistoryTag } });
                }
                return versionVoidOID;
            }
        }

        /// <summary>
        /// Создаёт первую версию. Копирование не происходит, журнал изменений - тоже только один элемент.
        /// </summary>        
        public void CreateFirstVersion(ISession userSession, OID objectID)
        {
            using (ITransaction tran = userSession.TransactionManager.BeginTransactionIfNotExist())
            {
                // The object is added to its own VersionsJournal, so the journal's single entry is
                // the object itself.
                userSession.ObjectDataManager.AddChild(objectID, Schema.Object.Attributes.VersionsJournal.Tag, objectID);
                
                ObjectProperty[] userProperties = userSession.ObjectDataManager.GetProperties(userSession.AccessControlManager.RoleManager.ActAsUserOID, new TPropertyTag[] { ObjectDataManagment.Schema.PropertyTags.DisplayName });
                ObjectProperty[] objectProperties = userSession.ObjectDataManager.GetProperties(objectID, new TPropertyTag[] { ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime });
                // The stored creation time is read as a Windows file time and converted to local
                // time by DateTime.FromFileTime; it becomes the first version's CreationTime.
                DateTime objectCreationTime = DateTime.FromFileTime(objectProperties[0].Value.GettVal());
                // A null result or a type mismatch yields an empty name, which suppresses the
                // description below.
                string userDisplayName = (userProperties != null && userProperties[0].PropertyTag.Type == ObjectDataManagment.Schema.PropertyTags.DisplayName.Type) ? userProperties[0].Value.GetstrVal() : string.Empty;
                using (ObjectPropertiesHolder holder = new ObjectPropertiesHolder(userSession))
                {
                    // The version number written is always 1, whatever Version held before.
                    holder.AddProperties(objectID, 
                        ObjectPropertyBuilder.Create(userSession.AccessControlManager.RoleManager.ActAsUserOID, VersionAuthor.Tag), 
                        ObjectPropertyBuilder.Create(1, Schema.Object.Attributes.Version.Tag), 
                        ObjectPropertyBuilder.Create(objectCreationTime, Schema.Object.Attributes.CreationTime.Tag));

                    // Without a display name no Description is written at all.
                    if (!string.IsNullOrEmpty(userDisplayName))
                    {
                        holder.AddProperties(objectID, 
                            ObjectPropertyBuilder.Create(string.Format(Resource.FirstVersionDescription, userDisplayName), Description.Tag));
                    }
                    holder.SetProperties();
                }

                if (tran != null)
                {
                    tran.Commit();
                }
            }
        }

        #endregion IVersionController Members

        #region IDisposable Members

        public void Dispose()
        {
            if (_Session != null)
            {
                // Unsubscribes while the session is still alive, before it is disposed on the next
                // line.
                _Session.EventsManagerSimple.RemoveSubscriber(this);
            }
            Disposable.TryDisposeAndClear(ref _Session);
            _SessionFactory = null;
        }

        #endregion IDisposable Members

        #region Notifications

        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
        {
            // events is indexed in parallel with newObjectOIDs and newObjectCategoryOIDs, one
            // event per new row.
            for (int i = 0; i < events.Length; i++)
            {
                if (events[i].Info.Discriminator == EventTypeEnum.eChildCreated)
                {
                    // Objects outside the versioned category and the categories inherited from it
                    // are skipped.
                    if (!_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(newObjectCategoryOIDs[i], Dravodor.JalmeZo.ApplicationServer.VersionsManagement.Schema.Object.Category.OID))
                    {
                        continue;
                    }

                    ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(newObjectOIDs[i], new TPropertyTag[] { Schema.Object.Attributes.TrackVersions.Tag });
                    // A first version is created only when TrackVersions is present with its
                    // expected type and is true.
                    if (properties != null && 
                        properties[0].PropertyTag.Type == Schema.Object.Attributes.TrackVersions.Tag.Type &&
                        properties[0].Value.GetbVal())
                    {
                        // The event's author becomes the acting user, so VersionAuthor and the
                        // description name that user rather than the administrative session.
                        _CreateFirstVersionFromUser(newObjectOIDs[i], events[i].AuthorInfo.AgentId);
                    }        
                }                
            }
        }

        private void _CreateFirstVersionFromUser(OID objectOID, OID userOID)
        {
            // Acting as the user and ignoring locks are applied to a clone of the administrative
            // session; the using blocks end both scopes before the clone is disposed.
            using (ISession session = _Session.Clone())
            {
                using (session.ObjectDataManager.BeginIgnoreObjectLocks())
                {
                    session.AccessControlManager.RoleManager.BeginActAs(userOID);
                    try
                    {
                        CreateFirstVersion(session, objectOID);
                    }
                    finally
                    {
                        // EndActAs in finally restores the identity even when CreateFirstVersion
                        // throws.
                        session.AccessControlManager.RoleManager.EndActAs();
                    }
                }
            }
        }

        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
        {

        }

        public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                // Each object's tags are scanned for TrackVersions; once it is found, the inner
                // loop breaks whatever the outcome, so one object starts at most one first version
                // per notification.
                for (int j = 0; j < modifiedTags[i].Length; j++)
                {
                    if (Converters.PropertyTag.Equals(modifiedTags[i][j],Schema.Object.Attributes.TrackVersions.Tag))
                    {
                        if (!_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectCategoryOIDs[i], Schema.Object.Category.OID))
                        {
                            break;
                        }

                        ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(objectOIDs[i], new TPropertyTag[] { Schema.Object.Attributes.TrackVersions.Tag, Schema.Object.Attributes.Version.Tag});
                        // A first version is created only if tracking is now on and Version is
                        // missing, so an object that already has versions is not reset to 1 when
                        // tracking is switched back on.
                        if ((properties != null) &&
                            (properties[0].PropertyTag.Type == Schema.Object.Attributes.TrackVersions.Tag.Type) &&
                            (properties[0].Value.GetbVal()) &&
                            (properties[1].PropertyTag.Type != Schema.Object.Attributes.Version.Tag.Type))
                        {                            
                            _CreateFirstVersionFromUser(objectOIDs[i], events[i].AuthorInfo.AgentId);
                        }                        
                        break;
                    }
                }
            }
        }
        
        #endregion

        #region IEventSubscriber Members

        public void OnEvent(_Event[] events)
        {
            try
            {
                // The translator receives this object as its notifier, so the OnRows handlers run
                // inside this try block.
                EventTranslator.Translate(events, this);
            }
            catch (Exception ex)
            {
                // Errors are traced and swallowed, so a failing first version does not propagate
                // back to the event source.
                TraceSource.Instance.TraceError(Resource.EventHandlingError, ex.ToString());
            }
        }

        #endregion IEventSubscriber Members
    }
}
