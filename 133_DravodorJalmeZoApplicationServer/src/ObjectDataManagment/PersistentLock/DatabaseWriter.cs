/*
 * Persists lock changes to the database and raises matching events, while the controller keeps the
 * in-memory state. Each public write wraps its work in a delegate handed to a DefferedInvoker.
 * Each delegate uses the LockInfoHolder instances it was given, so it sees their values when it
 * runs. A lock write adds the objects to the locked-object dictionary and sets LockOwner and
 * UnlockTime. An unlock write removes those references and properties. Both work in transactions,
 * send events before committing, and log exceptions instead of rethrowing them. After Dispose the
 * connection is null, and any write reaching its null check returns without touching the database.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock
{
    internal class DatabaseWriter : IDisposable
    {
        /// <summary>
        /// Argument shapes for AddObjectReferences: one source object (the dictionary) with one
        /// reference property (LockedObjectHierarchy).
        /// </summary>
        private static readonly OID[] _LOCKED_OBJECT_DICTIONARY_ID_ARR = new OID[] { Objects.LockedObjectDictionaryOID };
        private static readonly TPropertyTag[][] _LOCKED_OBJECT_HIER = new TPropertyTag[][] { new TPropertyTag[] { PropertyTags.LockedObjectHierarchy } };

        #region  IUserConnection
        private IUserConnection _UserConnection;
        #endregion

        #region private ISessionFactory SessionFactory // { get; set; } ...
        private ISessionFactory SessionFactory
        {
            get;
            set;
        }
        #endregion

        #region  ISender _EventsQueueManager
        private ISender _EventsQueueManager;
        #endregion

        #region private ILastModificationTimeManager2 _LastModificationTimeManager ...
        private ILastModificationTimeManager2 _LastModificationTimeManager;
        #endregion

        #region  DefferedInvoker _DefferedInvoker
        /// <summary>
        /// Runs the queued write delegates; Dispose releases it through TryDisposeAndClear.
        /// </summary>
        private DefferedInvoker _DefferedInvoker = new DefferedInvoker("Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock.DatabaseWriter");

        #endregion

        #region  DefferedInvoker DefferedInvoker
        private DefferedInvoker DefferedInvoker
        {
            get
            {
                lock (this)
                {
                    return _DefferedInvoker;
                }
            }
        }

        #endregion

        #region  IUserConnection UserConnection
        private IUserConnection UserConnection
        {
            get
            {
                lock (this)
                {
                    return _UserConnection;
                }
            }
        }

        #endregion

        #region  DatabaseWriter (IUserConnection userConnection, ISender eventsQueueManager, ILastModificationTimeManager2 lastModificationTimeManager)
        /// <summary>
        /// A null time manager throws at construction, since lock renewals stamp modification times
        /// through it; the connection and event sender are not checked.
        /// </summary>
        public DatabaseWriter(IUserConnection userConnection, ISender eventsQueueManager, ILastModificationTimeManager2 lastModificationTimeManager)
        {
            _UserConnection = userConnection;
            _EventsQueueManager = eventsQueueManager;
            _LastModificationTimeManager = lastModificationTimeManager ?? throw new ArgumentNullException("lastModificationTimeManager");
        }

        #endregion

        #region  WriteLock
        /// <summary>
        /// Only queues the work, so failures in the write are never reported back to the caller.
        /// </summary>
        public void WriteLock(OID actingUserOID, OID usid, bool managerNeedGenerateEvents, params LockInfoHolder[] lockInfos)
        {
            DefferedInvoker.AddWork(
                delegate ()
                {
                    this._InternalWriteLock(actingUserOID, usid, managerNeedGenerateEvents, lockInfos);
                }
            );
        }

        /// <summary>
        /// Runs in one write transaction in this order: read categories, add dictionary references,
        /// build per-object properties and events, write properties, stamp modification times, send
        /// events, commit. Any exception is traced, and the transaction is never committed.
        /// </summary>
        private void _InternalWriteLock(OID actingUserOID, OID usid, bool managerNeedGenerateEvents, params LockInfoHolder[] lockInfos)
        {
            try
            {
                OID[] objectOIDs = new OID[lockInfos.Length];
                for (int i = 0; i < lockInfos.Length; i++)
                {
                    objectOIDs[i] = lockInfos[i].ObjectOID;
                }
                IUserConnection userConnection = this.UserConnection;
                if (userConnection == null)
                {
                    return;
                }

                using (TransactionLocker tl = new TransactionLocker(userConnection, LockType.Write))
                {
                    IConnection connection = tl.Connection;

                    // Categories are read before any writes, so every event can carry its object's
                    // category.
                    OID[] objectsCategoryOIDArr = this._GetObjectsCategory(connection, objectOIDs);
                    //1
                    connection.AddObjectReferences(_LOCKED_OBJECT_DICTIONARY_ID_ARR, _LOCKED_OBJECT_HIER, new OID[][][] { new OID[][] { objectOIDs } });
                    //2
                    UserProperty[][] propArr = new UserProperty[objectOIDs.Length][];

                    List<_Event> eventsToSend = new List<_Event>();
                    List<_Event> objectsModifiedEvents = new List<_Event>();
                    for (int i = 0; i < objectOIDs.Length; i++)
                    {
                        UserProperty[] props;

                        // A lock with no expiry gets only LockOwner. Otherwise UnlockTime goes at
                        // index 0, and LockOwner always takes the last slot: [UnlockTime,
                        // LockOwner] versus [LockOwner].
                        if (DateTime.MinValue != lockInfos[i].UnlockTime)
                        {
                            props = new UserProperty[2];
                            props[0] = UserPropertyBuilder.Create(lockInfos[i].UnlockTime, PropertyTags.UnlockTime);
                        }
                        else
                        {
                            props = new UserProperty[1];
                        }
                        props[props.Length - 1] = UserPropertyBuilder.Create(lockInfos[i].UserOID, PropertyTags.LockOwner);
                        propArr[i] = props;


                        //событие
                        if (lockInfos[i].ContinueLocking)
                        {
                            // сообщаем базе событий, что мы изменили объекты
                            if (managerNeedGenerateEvents && _EventsQueueManager.NeedGenerateEvents)
                            {
                                _Event modifiedEvent;
                                modifiedEvent = new _Event();
                                modifiedEvent.AuthorInfo.AgentId = lockInfos[i].UserOID;
                                modifiedEvent.ActingAuthorInfo.AgentId = actingUserOID;
                                modifiedEvent.AuthorSessionID = usid;

                                ObjectModified objectModified;
                                objectModified = new ObjectModified();
                                objectModified.ModificationInfo = ObjectModificationInfo.ePropertiesSet;
                                objectModified.ObjectId = objectOIDs[i];
                                objectModified.ObjectPropertyTags = new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.UnlockTime };
                                Converters.OID.SetNullableCategoryOID(ref objectModified.ObjectCategory, objectsCategoryOIDArr[i]);
                                modifiedEvent.Info.SetaObjectModified(objectModified);

                                eventsToSend.Add(modifiedEvent);
                                // Renewal events also go into a second list so that only they get
                                // a modification-time stamp below.
                                objectsModifiedEvents.Add(modifiedEvent);
                            }
                        }
                        else
                        {
                            //2-1 Генерируем событие, что начались изменения
                            if (managerNeedGenerateEvents && _EventsQueueManager.NeedGenerateEvents)
                            {
                                _Event modificationStartedEvent = new _Event();
                                modificationStartedEvent.AuthorInfo.AgentId = lockInfos[i].UserOID;
                                modificationStartedEvent.ActingAuthorInfo.AgentId = actingUserOID;
                                modificationStartedEvent.AuthorSessionID = usid;
                                ObjectModificationStarted evnt = new ObjectModificationStarted();
                                evnt.AffectedObjectId = objectOIDs[i];
                                Converters.OID.SetNullableCategoryOID(ref evnt.AffectedObjectCategory, objectsCategoryOIDArr[i]);
                                modificationStartedEvent.Info.SetaObjectModificationStarted(evnt);

                                eventsToSend.Add(modificationStartedEvent);
                            }
                        }
                    }
                    connection.WriteObjectProperties(objectOIDs, propArr, false);

                    if (objectsModifiedEvents.Count > 0)
                    {
                        // Gets both lists, and runs before Send so that any change it makes
                        // reaches the events that are sent.
                        this._LastModificationTimeManager.StampObjects(connection, objectsModifiedEvents, eventsToSend);
                    }

                    // Sent inside the transaction before commit, so events go out even if the
                    // commit then fails.
                    this._EventsQueueManager.Send(eventsToSend);

                    tl.CommitTransaction();
                }
            }
            catch (Exception ex)
            {
                TraceSource.Instance.TraceError(ex.ToString());
            }
        }
        #endregion

        #region private OID[] _GetObjectsCategory (IConnection iConnection, OID[] objectOIDs)
        /// <summary>
        /// Returns one category OID per input object, index-aligned with objectOIDs; objects with
        /// no properties or no ObjectCategoryOID get Converters.OID.Unspecified.
        /// </summary>
        private OID[] _GetObjectsCategory(IConnection iConnection, OID[] objectOIDs)
        {
            ObjectProperty[][] objectProps = iConnection.GetObjectProperties(objectOIDs, new UserPropertyTag[] { new UserPropertyTag(Schema.PropertyTags.ObjectCategoryOID) });
            OID[] result = new OID[objectOIDs.Length];
            for (int i = 0; i < objectProps.Length; i++)
            {
                if (objectProps[i] != null && objectProps[i][0].PropertyTag.Type == Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID.Type)
                {
                    result[i] = objectProps[i][0].Value.GetoidVal();
                }
                else
                {
                    result[i] = Converters.OID.Unspecified;
                }
            }
            return result;
        }
        #endregion

        #region  WriteUnlock
        /// <summary>
        /// Like WriteLock, only queues the work; userOID here is the user doing the unlock, and it
        /// becomes the event author.
        /// </summary>
        public void WriteUnlock(OID userOID, OID actingUserOID, OID usid, bool managerNeedGenerateEvents, params LockInfoHolder[] lockInfos)
        {
            DefferedInvoker.AddWork(
                delegate ()
                {
                    this._InternalWriteUnlock(userOID, actingUserOID, usid, managerNeedGenerateEvents, lockInfos);
                }
            );
        }

        /// <summary>
        /// Reads categories in a short read transaction, builds one modification-finished event per
        /// object, then in a write transaction removes the objects from the locked-object
        /// dictionary, deletes LockOwner and UnlockTime, sends events and commits. Exceptions are
        /// traced, not rethrown.
        /// </summary>
        private void _InternalWriteUnlock(OID userOID, OID actingUserOID, OID usid, bool managerNeedGenerateEvents, params LockInfoHolder[] lockInfos)
        {
            try
            {
                List<_Event> sentEvents = new List<_Event>();

                //сначала готовим событие, что изменения окончились
                //если транзакция не пройдет - события будут отправлены.
                OID[] objectOIDs = new OID[lockInfos.Length];
                for (int i = 0; i < lockInfos.Length; i++)
                {
                    objectOIDs[i] = lockInfos[i].ObjectOID;
                }
                IUserConnection userConnection = this.UserConnection;
                if (userConnection == null)
                {
                    return;
                }

                OID[] objectsCategoryOIDArr = null;
                using (TransactionLocker tl = new TransactionLocker(userConnection, LockType.Read))
                {
                    objectsCategoryOIDArr = this._GetObjectsCategory(tl.Connection, objectOIDs);
                }


                UserPropertyTag[][] propTagArr = new UserPropertyTag[objectOIDs.Length][];
                for (int i = 0; i < lockInfos.Length; i++)
                {
                    // Both properties are deleted for every object, even locks that never had an
                    // UnlockTime.
                    propTagArr[i] = new UserPropertyTag[] { 
                                            new UserPropertyTag(PropertyTags.LockOwner),
                                            new UserPropertyTag(PropertyTags.UnlockTime)
                                        }; 
                    // The event author is the unlocking user, which can differ from the lock owner
                    // when an admin or the timeout path unlocks.
                    if (managerNeedGenerateEvents && _EventsQueueManager.NeedGenerateEvents)
                    {
                        _Event modificationFinishedEvent = new _Event();
                        modificationFinishedEvent.AuthorInfo.AgentId = userOID;
                        modificationFinishedEvent.ActingAuthorInfo.AgentId = actingUserOID;
                        modificationFinishedEvent.AuthorSessionID = usid;
                        ObjectModificationFinished evnt = new ObjectModificationFinished();
                        evnt.AffectedObjectId = objectOIDs[i];
                        Converters.OID.SetNullableCategoryOID(ref evnt.AffectedObjectCategory, objectsCategoryOIDArr[i]);
                        modificationFinishedEvent.Info.SetaObjectModificationFinished(evnt);

                        sentEvents.Add(modificationFinishedEvent);
                    }
                }

                using (TransactionLocker tl = new TransactionLocker(UserConnection, LockType.Write))
                {
                    //1 удаляем ссылку на объект из каталога отблокированных объектов
                    tl.Connection.RemoveObjectReferences(new OID[] { Objects.LockedObjectDictionaryOID }, new TPropertyTag[][] { new TPropertyTag[] { PropertyTags.LockedObjectHierarchy } }, new OID[][][] { new OID[][] { objectOIDs } });
                    //2 удаляем старые свойства
                    tl.Connection.DeleteObjectProperties(objectOIDs, propTagArr);

                    // сначала отправляем события. Если возникнет ошибка в момент записи - она все равно будет в логах
                    this._EventsQueueManager.Send(sentEvents);
                    tl.CommitTransaction();

                }
            }
            catch (Exception ex)
            {
                TraceSource.Instance.TraceError(ex.ToString());
            }
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Releases the invoker first, then clears the connection under the same lock the
        /// UserConnection getter uses.
        /// </summary>
        public void Dispose()
        {
            Disposable.TryDisposeAndClear(ref _DefferedInvoker);

            lock (this)
            {
                this._UserConnection = null;
            }
        }

        #endregion
    }
}
