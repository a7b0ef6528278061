/*
 * Counts, per client connection, how many times each object OID has been subscribed to in the
 * tree, and turns object-store row events into notifications sent only to connections watching the
 * affected OID. Subscribe, unsubscribe and correction calls change the counts while holding a lock
 * on _SubscribersOIDsCount, then rebuild the flat set of watched OIDs. The row add, delete and
 * modify callbacks map container tags and modified property tags onto named notifications
 * ("Modify", "CreateSubNode", "RemoveSubNode", "RemoveNode"). Each notification goes through
 * _OnNotifyOIDEvent, which filters the active connections before handing it to the notify object
 * manager. The instance registers with the session event manager when constructed and unregisters
 * in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DS;
using DS.Events;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Logs;
using JalmeZo.Web.Notify.Models.NotifyObject;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Tree;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using System.Web.Script.Serialization;
using System.Drawing;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace JalmeZo.Web.Tree.Models.Tree
{
   internal class TreeNotifyObject : global::JalmeZo.Web.Notify.Models.NotifyObject.BaseNotifyObject, IEventSubscriber, IObjectContainerNotifierEx
   {

      #region =================== FIELDS =======================
      /// <summary>
      /// number of each connectionId in ObjectContainer
      /// </summary>
      private readonly Dictionary<string, Dictionary<OID, int>> _SubscribersOIDsCount =
                        new Dictionary<string, Dictionary<OID, int>>(StringComparer.CurrentCultureIgnoreCase);
      /// <summary>
      /// collection of tree nodes in the ObjectContainer
      /// </summary>
      private readonly HashSet<OID> _TreeNodeOIDs =
                        new HashSet<OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
      #endregion
      #region =================== CONSTRUCTORS =================
      public TreeNotifyObject(JalmeZo.Web.Notify.Models.NotifyObject.INotifyObjectManager notifyObjectManager, NotifyObjectInfo notifyObjectInfo)
         : base(notifyObjectManager, notifyObjectInfo)
      {
         _UniqueName = "Tree";
         // Registers with the session event manager; Dispose makes the matching RemoveSubscriber
         // call.
         notifyObjectManager.JalmeZoSession.EventManager.AddSubscriber(this);
      }
      #endregion
      #region =================== IMPLEMENTATION OF BaseNotifyObject ===================
      /// <summary>
      /// A null info returns false without reaching the base class; otherwise the count is raised
      /// first, the watched set is rebuilt, and then the base registration runs.
      /// </summary>
      public override bool AddSubscriber(NotifyObjectInfo notifyObjectInfo)
      {
         if (notifyObjectInfo == null)
         {
            return false;
         }

         lock (_SubscribersOIDsCount)
         {
            _AddSubscribersOID(notifyObjectInfo);
         }
         // Runs after the first lock is released and takes the same lock itself.
         _ReloadTreeNodeOIDs();

         return base.AddSubscriber(notifyObjectInfo);
      }
      public override void RemoveSubscriber(NotifyObjectInfo notifyObjectInfo)
      {
         if (notifyObjectInfo == null)
         {
            return;
         }

         lock (_SubscribersOIDsCount)
         {
            _RemoveSubscribersOID(notifyObjectInfo);
         }
         _ReloadTreeNodeOIDs();
         
         base.RemoveSubscriber(notifyObjectInfo);
      }
      /// <summary>
      /// Drops every count held for connectionId and re-adds one count per given info, so a
      /// duplicate info gives a count of 2. Entries are keyed by each info's own ConnectionId, not
      /// by the argument. A null or empty array returns before anything changes and skips the base
      /// call.
      /// </summary>
      public override void SubscriberCorrection(string connectionId, NotifyObjectInfo[] notifyObjectInfos)
      {
         if (notifyObjectInfos == null || notifyObjectInfos.Length == 0)
         {
            return;
         }
         lock (_SubscribersOIDsCount)
         {
            _SubscribersOIDsCount.Remove(connectionId);
            foreach (NotifyObjectInfo noi in notifyObjectInfos)
            {
               _AddSubscribersOID(noi);
            }
         }
         _ReloadTreeNodeOIDs();
         base.SubscriberCorrection(connectionId, notifyObjectInfos);
      }
      #endregion
      #region =================== PRIVATE METHODS ==============
      /// <summary>
      /// The caller must hold the lock on _SubscribersOIDsCount. Example: the first add of OID X
      /// for connection "c1" creates the inner map and stores 1, and a second add of X stores 2.
      /// </summary>
      private void _AddSubscribersOID(NotifyObjectInfo notifyObjectInfo)
      {
         if (notifyObjectInfo == null)
         {
            return;
         }
         Dictionary<OID, int> oids;
         if (!_SubscribersOIDsCount.TryGetValue(notifyObjectInfo.ConnectionId, out oids))
         {
            oids = new Dictionary<OID, int>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            _SubscribersOIDsCount[notifyObjectInfo.ConnectionId] = oids;
         }
         OID oid = notifyObjectInfo.OID.ToOID();

         int count;
         // When the OID is missing, TryGetValue leaves count at 0, so the increment stores 1.
         oids.TryGetValue(oid, out count);
         count++;
         oids[oid] = count;

         Logger.Debug("TreeNotifyObject._AddSubscribersOID, NOI: " + notifyObjectInfo.ToString() + ", count: " + count);
         _ShowSubscribers();
      }
      /// <summary>
      /// An unknown connection or OID is ignored. A count of 2 becomes 1 and stays in the map,
      /// while a count of 1 drops to 0 and the key is removed. An inner map that becomes empty
      /// stays in place under its connection.
      /// </summary>
      private void _RemoveSubscribersOID(NotifyObjectInfo notifyObjectInfo)
      {
         if (notifyObjectInfo == null)
         {
            return;
         }
         Dictionary<OID, int> oids;
         if (!_SubscribersOIDsCount.TryGetValue(notifyObjectInfo.ConnectionId, out oids))
         {
            return;
         }
         int count;
         if (!oids.TryGetValue(notifyObjectInfo.OID.ToOID(), out count))
         {
            return;
         }
         OID oid = notifyObjectInfo.OID.ToOID();

         count--;
         if(count < 1)
         {
            oids.Remove(oid);
         }
         else
         {
            oids[oid] = count;
         }
         Logger.Debug("TreeNotifyObject._RemoveSubscribersOID, NOI: " + notifyObjectInfo.ToString() + ", count: " + count);
         _ShowSubscribers();
      }
      /// <summary>
      /// Enumerates the live dictionaries, so it must run under the lock; every caller shown here
      /// holds it.
      /// </summary>
      private void _ShowSubscribers()
      {
         StringBuilder subscribers = new StringBuilder();
         foreach (var subscriber in _SubscribersOIDsCount)
         {
            subscribers.Append("Key: " + subscriber.Key);
            if(subscriber.Value == null)
            {
               subscribers.AppendLine(string.Empty);
            }
            else
            {
               subscribers.Append(", value: [");
               foreach (var v in subscriber.Value)
               {
                  subscribers.Append("OID: " + v.Key.ToStringRepresentation() + ", count: " + v.Value + ", ");
               }
               subscribers.AppendLine("]");
            }
         }
         Logger.Debug("TreeNotifyObject._ShowSubscribers: " + subscribers);
      }
      /// <summary>
      /// to je collection OID koje su vidljive u stablu.
      /// </summary>
      private void _ReloadTreeNodeOIDs()
      {
         Logger.Debug("_ReloadTreeNodeOIDs");
         // Clear and refill happen under one lock, so readers that take the same lock never see a
         // half-built set.
         lock (_SubscribersOIDsCount)
         {
            _TreeNodeOIDs.Clear();
            foreach (var subscriber in _SubscribersOIDsCount)
            {
               if (subscriber.Value == null)
               {
                  continue;
               }
               foreach (var v in subscriber.Value)
               {
                  _TreeNodeOIDs.Add(v.Key);
               }
            }
         }
      }

      #endregion
      /// <summary>
      /// Removes the whole count map of each inactive connection before the base class handles the
      /// same list; a null or empty list returns without calling the base.
      /// </summary>
      protected override void _RemovedInactiveConnections(List<string> inactiveConnection)
      {
         if (inactiveConnection == null || inactiveConnection.Count == 0)
         {
            return;
         }

         lock (_SubscribersOIDsCount)
         {
            foreach (string connectionId in inactiveConnection)
            {
               _SubscribersOIDsCount.Remove(connectionId);
            }
         }
         
         base._RemovedInactiveConnections(inactiveConnection);
      }

      public override void OnEvent()
      {
      }

      private void _OnNotifyOIDEvent(OID oid, NotifyObjectEventData notifyObjectEventData)
      {
         // The active connection ids come from the base class and are then narrowed to those that
         // subscribed to this OID; when nothing remains, no notification is sent.
         string[] ids = base._GetActiveConnectionsOrDisposeObject();
         ids = _FilterSubscribeConnection(ids, oid);
         if (ids == null || ids.Length == 0)
         {
            return;
         }

         // The object's own info is cloned and only its OID is replaced, so the shared
         // _NotifyObjectInfo is not changed and the client learns which node the event concerns.
         NotifyObjectInfo noi = _NotifyObjectInfo.Clone();
         noi.OID = oid.ToStringRepresentation();

         lock (_SubscribersOIDsCount)
         {
            _ShowSubscribers();
         }

         Logger.Debug("TreeNotifyObject._OnNotifyOIDEvent, CID: "+string.Join(", ", ids)+", ONI: "+ noi.ToString()+", NOED:"+notifyObjectEventData.ToString());
         _NotifyObjectManager.OnNotifyEvent(ids, noi, notifyObjectEventData);
      }
      /// <summary>
      /// Returns null for null or empty input, and otherwise an array that may be empty. A
      /// connection is kept only if its map has an entry for the OID, which always means a count of
      /// at least 1.
      /// </summary>
      private string[] _FilterSubscribeConnection(string[] connectionsIds, OID oid)
      {
         if (connectionsIds == null || connectionsIds.Length == 0)
         {
            return null;
         }
         List<string> notifyConnection = new List<string>();
         lock (_SubscribersOIDsCount)
         {
            foreach (string connectionId in connectionsIds)
            {
               Dictionary<OID, int> oids;
               if (_SubscribersOIDsCount.TryGetValue(connectionId, out oids) &&
                  oids.ContainsKey(oid))
               {
                  notifyConnection.Add(connectionId);
               }
            }
         }
         
         return notifyConnection.ToArray();
      }

      #region =================== IMPLEMENTATION OF IObjectContainerNotifierEx ===================
      /// <summary>
      /// Passes the raw events to EventTranslator along with this object.
      /// </summary>
      public void OnEvent(_Event[] events)
      {
         EventTranslator.Translate(events, this);
      }
      /// <summary>
      /// The arrays are read by the same index and the loop runs to parentOIDs.Length, so
      /// containerTags and newObjectOIDs must be at least that long. A document added to a folder
      /// sends "Modify" to the folder's subscribers. A subfolder added sends "CreateSubNode" with a
      /// JSON tree node. Any other container tag is ignored.
      /// </summary>
      public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
      {
         for (int i = 0; i < parentOIDs.Length; i++)
         {
            if (containerTags[i].IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag))
            {
               _OnNotifyOIDEvent(parentOIDs[i], new NotifyObjectEventData { Name = "Modify", Data = "" });
            }
            else if (containerTags[i].IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag))
            {
               JsTree jsTree = null;
               using (IObjectHolder folder = _NotifyObjectManager.JalmeZoSession.OpenObject(newObjectOIDs[i]))
               {
                  // The number of child folders sets the node's state: any non-zero count gives
                  // "closed" so the client can expand it, and zero gives an empty state.
                  int countCsh = _NotifyObjectManager.JalmeZoSession.ObjectDataManager.GetChildrenCount(newObjectOIDs[i], Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag, default(TableRestriction));
                  bool isShorcut = false;
                  // The new folder counts as a shortcut when its stored parent differs from the
                  // folder it was added under; a folder with no ParentObjectOID property gets the
                  // plain category icon.
                  if (folder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID].Exists)
                  {
                     OID parentOid = folder[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID].OID;
                     isShorcut = !parentOid.Equals(parentOIDs[i]);
                  }

                  // Trim('~') strips tilde characters from both ends of the image URL.
                  jsTree = new JsTree()
                  {
                     attr = new JsTreeAttribute() { oid = newObjectOIDs[i].ToStringRepresentation() },
                     data = new JsTreeData()
                     {
                        title = folder.DisplayName,
                        icon = ImageManagerHelper.GetImageURL(folder.Category, (isShorcut ? IconManager.IconTypes.CategoryObjectReference : IconManager.IconTypes.CategoryObject), new Size(16, 16)).Trim('~')
                     },
                     state = (countCsh != 0) ? "closed" : ""
                  };
               }

               // Sent to subscribers of the parent, because the parent is the node that gains a
               // child.
               _OnNotifyOIDEvent(parentOIDs[i], new NotifyObjectEventData
               {
                  Name = "CreateSubNode",
                  Data = new JavaScriptSerializer().Serialize(jsTree)
               });

            }
         }
      }
      /// <summary>
      /// Uses parallel arrays indexed like OnRowsAdded; events must also be at least
      /// parentOIDs.Length long, since it is read in the last branch.
      /// </summary>
      public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
      {
         for (int i = 0; i < parentOIDs.Length; i++)
         {
            if (containerTags[i].IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag))
            {
               // Removing a document sends "Modify" to the folder and to each virtual folder that
               // TreeHelper reports for it; a null result skips the virtual folders.
               _OnNotifyOIDEvent(parentOIDs[i], new NotifyObjectEventData { Name = "Modify", Data = "" });


               OID[] virtualFolders = TreeHelper.GetAllVirtualFolders(this._NotifyObjectManager.JalmeZoSession, parentOIDs[i]);
               if (virtualFolders != null)
               {
                  foreach (OID oid in virtualFolders)
                  {
                     _OnNotifyOIDEvent(oid, new NotifyObjectEventData { Name = "Modify", Data = "" });
                  }
               }
            }
            else if (containerTags[i].IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag))
            {
               // Sent to subscribers of the removed folder itself, with the parent's OID as data
               // so the client can find where to detach the node.
               _OnNotifyOIDEvent(objectOIDs[i], new NotifyObjectEventData
               {
                  Name = "RemoveSubNode",
                  Data = parentOIDs[i].ToStringRepresentation()
               });
            }
            else if (events[i].Info.Discriminator == EventTypeEnum.eChildRemoved)
            {
               // The set lookup skips the call early when no connection shows this OID;
               // _OnNotifyOIDEvent still filters by connection afterwards.
               bool objectInContainer = false;
               lock (_SubscribersOIDsCount)
               {
                  objectInContainer = _TreeNodeOIDs.Contains(objectOIDs[i]);
               }
               if (objectInContainer)
               {
                  _OnNotifyOIDEvent(objectOIDs[i], new NotifyObjectEventData { Name = "RemoveNode", Data = "" });
               }
            }
         }
      }
      /// <summary>
      /// Each modified tag is tested separately, so a row that changes both the display name and
      /// the extended folder flags sends two "Modify" notifications.
      /// </summary>
      public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
      {
         for (int i = 0; i < objectOIDs.Length; i++)
         {
            for (int j = 0; j < modifiedTags[i].Length; j++)
            {
               if (modifiedTags[i][j].Id == PropertyTags.DisplayName.Id)
               {
                  _OnNotifyOIDEvent(objectOIDs[i], new NotifyObjectEventData { Name = "Modify", Data = "" });
               }

               if (modifiedTags[i][j].Id == MessagesFolder.PR_EXTENDED_FOLDER_FLAGS.Id)
               {
                  _OnNotifyOIDEvent(objectOIDs[i], new NotifyObjectEventData { Name = "Modify", Data = "" });
               }

               // A change to the read marker sends "Modify" to the parent folders that TreeHelper
               // returns when filtered by the Documents container tag.
               if (modifiedTags[i][j].Id == PropertyTags.ObjectReaded.Id)
               {
                  OID[] oids = TreeHelper.GetParentsWithFilterParents(_NotifyObjectManager.JalmeZoSession, objectOIDs[i],
                     Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag);
                  if (oids == null || oids.Length == 0)
                  {
                     // Skips only to the next tag of the same object, not to the next object.
                     continue;
                  }
                  foreach (OID oid in oids)
                  {
                     _OnNotifyOIDEvent(oid, new NotifyObjectEventData { Name = "Modify", Data = "" });
                  }
               }
            }
         }
      }
      #endregion


      #region =================== IMPLEMENTATION OF IDisposable ===================
      public override void Dispose()
      {
         // The base disposal runs first. The unregistration then runs only if the manager, its
         // session and the event manager are all present.
         base.Dispose();
         if (_NotifyObjectManager != null &&
            _NotifyObjectManager.JalmeZoSession != null &&
            _NotifyObjectManager.JalmeZoSession.EventManager != null)
         {
            _NotifyObjectManager.JalmeZoSession.EventManager.RemoveSubscriber(this);
         }
      }
      #endregion
   }
}
