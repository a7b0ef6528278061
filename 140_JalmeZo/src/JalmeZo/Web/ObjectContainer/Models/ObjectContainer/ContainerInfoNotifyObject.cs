/*
 * Turns row events from one object container, and object events from the session, into named
 * client notifications sent through _OnNotifyEvent: "Initialized", "Added", "Deleted", "Modify"
 * and "Reload". The constructor builds and initializes an ObjectContainerHelper for the OID and
 * Tag in NotifyObjectInfo, registers this instance with that container and with the session's
 * event manager, and Dispose removes both registrations. OnEvent passes session events to
 * EventTranslator. The six- and four-argument handlers filter them through _GetContainerObjects,
 * so only objects whose parent and container tag match this container are reported. For virtual
 * containers, added OIDs are kept in _NewObjectsOIDs so that later modifications of those objects
 * are reported too.
 */
#region Using Directives

using DS;
using DS.Events;

using JalmeZo.Web.Extenders;
using JalmeZo.Web.Notify.Models.NotifyObject;

using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ObjectModel.Data.Tree;
using Dravodor.TemplateLibrary;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

#endregion

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer
{
    public class ContainerInfoNotifyObject : Notify.Models.NotifyObject.BaseNotifyObject, IContainerTableEvents, IEventSubscriber, IObjectContainerNotifierEx
    {
        public ContainerInfoNotifyObject(INotifyObjectManager notifyObjectManager, NotifyObjectInfo notifyObjectInfo) : base(notifyObjectManager, notifyObjectInfo)
        {
            // On this early return no helper is built and nothing is registered, so
            // _ObjectContainerHelper stays null; Dispose checks for that null before using it.
            if (notifyObjectInfo == null || notifyObjectInfo.OID == null || notifyObjectInfo.Tag == null)
            {
                return;
            }

            _ObjectContainerHelper = new ObjectContainerHelper(notifyObjectManager.JalmeZoSession, new ObjectContainerSettings
                                                                                                   {
                                                                                                       ObjectOID = notifyObjectInfo.OID,
                                                                                                       Tag       = notifyObjectInfo.Tag
                                                                                                   }, notifyObjectManager.WebClientSettings);

            // The helper is initialized, then this instance is registered for container row events
            // and session events, and only then is "Initialized" sent, so the client hears of it
            // once both registrations are in place.
            _ObjectContainerHelper.Initialize();
            _ObjectContainerHelper.ObjectContainer.Advise(this);
            notifyObjectManager.JalmeZoSession.EventManager.AddSubscriber(this);

            _OnNotifyEvent(new NotifyObjectEventData
            {
                Name = "Initialized",
                Data = string.Empty
            });
        }

        public static readonly string Name = "Container";

        private ObjectContainerHelper _ObjectContainerHelper;

        public ObjectContainerHelper ObjectContainerHelper
        {
            get { return _ObjectContainerHelper; }
        }

        public void OnRowsAdded(OID[] rowOIDs, TPropertyTag[] containerTags)
        {
            int containerCount = ObjectContainerHelper.ObjectContainer.Count;
        }

        public void OnRowsDeleted(OID[] rowOIDs, TPropertyTag[] containerTags)
        {
        }

        /// <summary>
        /// Sends "Modify" with JSON of the form {"OIDs":[...],"Tags":[[...],...]}, where Tags[i]
        /// lists the changed tags of OIDs[i]. A null tag array becomes an empty array so the two
        /// lists stay index-aligned; for example, rows A and B with tags [[t1], null] give
        /// {"OIDs":["A","B"],"Tags":[["t1"],[]]}.
        /// </summary>
        public void OnRowsModified(OID[] rowOIDs, TPropertyTag[][] modifiedTags)
        {
            _OnNotifyEvent(new NotifyObjectEventData
            {
                Name = "Modify",
                Data = new JavaScriptSerializer().Serialize(new
                                                            {
                                                                OIDs = rowOIDs.Select(item => item.ToStringRepresentation())
                                                                       .ToArray(),
                                                                Tags = modifiedTags.Select(subArray =>
                                                                            {
                                                                                return subArray != null ? subArray.Select(item => item.ToStringRepresentation()).ToArray() : new string[0];
                                                                            })
                                                                            .ToArray()
                                                            })
            });
        }

        /// <summary>
        /// Sends "Reload" with an empty Data string; the client gets no row list.
        /// </summary>
        public void OnTableReload()
        {
            int containerCount = ObjectContainerHelper.ObjectContainer.Count;
            _OnNotifyEvent(new NotifyObjectEventData
            {
                Name = "Reload",
                Data = string.Empty
            });
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Each step is guarded against nulls, so Dispose also works on an instance whose
        /// constructor returned early. Both registrations are removed before the helper is passed
        /// by ref for release.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (_ObjectContainerHelper != null && _ObjectContainerHelper.ObjectContainer != null)
            {
                _ObjectContainerHelper.ObjectContainer.Unadvise(this);
            }

            if (_NotifyObjectManager != null && _NotifyObjectManager.JalmeZoSession != null && _NotifyObjectManager.JalmeZoSession.EventManager != null)
            {
                _NotifyObjectManager.JalmeZoSession.EventManager.RemoveSubscriber(this);
            }

            Disposable.TryDisposeAndClear(ref _ObjectContainerHelper);
        }

        #endregion

        #region Implementation of IObjectContainerNotifier

        public void OnEvent(_Event[] events)
        {
            EventTranslator.Translate(events, this);
        }

        /// <summary>
        /// parentOIDs, containerTags and newObjectOIDs are parallel arrays read at the same index
        /// i, so the last two must be at least as long as parentOIDs. newObjectOIDs[i] is kept when
        /// containerTags[i] equals this container's tag and either parentOIDs[i] is this object or,
        /// for a virtual container, one of the parent's virtual folders is this object. For
        /// example, with tags [T,T,U], parents [X,Y,X] and a plain container on X, only index 0 is
        /// kept.
        /// </summary>
        private OID[] _GetContainerObjects(OID[] parentOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs)
        {
            TPropertyTag containerTag = _NotifyObjectInfo.Tag.ToPropertyTag();
            OID objectOID = _NotifyObjectInfo.OID.ToOID();

            var result = new List<OID>();

            for (int i = 0; i < parentOIDs.Length; i++)
            {
                if (containerTags[i].IsEquals(containerTag))
                {
                    // deepParent only marks a match; if it is still Unspecified after the checks,
                    // the row is dropped.
                    OID deepParent = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

                    if (parentOIDs[i].IsEquals(objectOID))
                    {
                        deepParent = parentOIDs[i];
                    }
                    else if (_ObjectContainerHelper.IsVirtualContainer)
                    {
                        // The virtual folder lookup runs once for each matching-tag row whose
                        // direct parent is not this object.
                        OID[] deepParents = TreeHelper.GetAllVirtualFolders(_NotifyObjectManager.JalmeZoSession, parentOIDs[i]);
                        foreach (OID oid in deepParents)
                        {
                            if (oid.IsEquals(objectOID))
                            {
                                deepParent = parentOIDs[i];
                                break;
                            }
                        }
                    }

                    if(!deepParent.IsEmptyOrUnspecified())
                    {
                        result.Add(newObjectOIDs[i]);
                    }
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Returns without notifying when no added object belongs to this container. Otherwise it
        /// sends "Added" with the matching OIDs joined by ToSplitString.
        /// </summary>
        public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs,
            _Event[] events)
        {
            OID[] createdOIDs = _GetContainerObjects(parentOIDs, containerTags, newObjectOIDs);
            if (createdOIDs.Length == 0)
            {
                return;
            }

            // Only virtual containers remember added objects; the HashSet ignores an OID that is
            // already present.
            if(_ObjectContainerHelper.IsVirtualContainer)
            {
                foreach (OID oid in createdOIDs)
                {
                    _NewObjectsOIDs.Add(oid);
                }
            }

            // Получим количество записей в таблице.
            int containerCount = ObjectContainerHelper.ObjectContainer.Count;
            _OnNotifyEvent(new NotifyObjectEventData
                           {
                               Name = "Added",
                               Data = createdOIDs.ToSplitString()
                           });
        }

        /// <summary>
        /// Mirrors OnRowsAdded. Objects that match this container are dropped from _NewObjectsOIDs
        /// for virtual containers and reported as "Deleted"; when none match, nothing is sent.
        /// </summary>
        public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs,
            _Event[] events)
        {
            OID[] deletedOIDs = _GetContainerObjects(parentOIDs, containerTags, objectOIDs);
            if(deletedOIDs.Length == 0)
            {
                return;
            }

            if (_ObjectContainerHelper.IsVirtualContainer)
            {
                foreach (OID oid in deletedOIDs)
                {
                    if (_NewObjectsOIDs.Contains(oid))
                    {
                        _NewObjectsOIDs.Remove(oid);
                    }
                }
            }

            _OnNotifyEvent(new NotifyObjectEventData
                           {
                               Name = "Deleted",
                               Data = deletedOIDs.ToSplitString()
                           });
        }

        /// <summary>
        /// Membership is decided by the OID EqualityComparer, not by reference. The set is filled
        /// only for virtual containers, and entries are removed only when they are deleted from
        /// this container.
        /// </summary>
        private readonly HashSet<OID> _NewObjectsOIDs = new HashSet<OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// For virtual containers only, reports modifications of objects added while this instance
        /// was subscribed, meaning those in _NewObjectsOIDs. Other objects are ignored, and nothing
        /// is sent when none match. The payload has the same "Modify" JSON shape as the
        /// container-table handler.
        /// </summary>
        public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
        {
            if(!_ObjectContainerHelper.IsVirtualContainer)
            {
                return;
            }

            var modifiedOIDs = new List<OID>();
            var modifiedTag = new List<TPropertyTag[]>();
            // objectOIDs and modifiedTags are read at the same index, and the two lists are filled
            // together so that the output stays aligned.
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                if (_NewObjectsOIDs.Contains(objectOIDs[i]))
                {
                    modifiedOIDs.Add(objectOIDs[i]);
                    modifiedTag.Add(modifiedTags[i]);
                }
            }

            if(modifiedOIDs.Count == 0)
            {
                return;
            }

            _OnNotifyEvent(new NotifyObjectEventData
                           {
                               Name = "Modify",
                               Data = new JavaScriptSerializer().Serialize(new
                                                                           {
                                                                               OIDs = modifiedOIDs.Select(item => item.ToStringRepresentation())
                                                                                           .ToArray(),
                                                                               Tags = modifiedTag.Select(subArray =>
                                                                                          {
                                                                                              return subArray != null
                                                                                                         ? subArray.Select(item => item.ToStringRepresentation())
                                                                                                                   .ToArray()
                                                                                                         : new string[0];
                                                                                          })
                                                                                          .ToArray()
                                                                           })
                           });
        }

        #endregion
    }
}
