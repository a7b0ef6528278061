/*
 * Deletes reminder objects when they are taken out of a document's reminders container or out of a
 * folder's documents container. The constructor subscribes the controller to the persistent events
 * manager obtained from the "Business logic" module, and Dispose removes that subscription. Of the
 * callbacks, only OnRowsDeleted acts. It keeps moved-from, reference-deleted and removed events,
 * then sorts them by container tag into two lists. Reminders-container entries go straight to
 * _ProcessSecond. Folder entries first pass through _ProcessFirst, which keeps only objects whose
 * category is the reminder category or inherits from it. _ProcessReminderRemove then checks the
 * link or the ownership for each object before deleting it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema;
using SchemaReminder = Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.Schema.Reminder;
using System.Linq;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using PropertiesRequest = Dravodor.JalmeZo.ExternalModules.EDMS.Components.PropertiesRequest;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks
{
    /// <summary>
    /// Passed by reference to the events manager, which calls its IObjectContainerNotifierEx2
    /// methods for container changes.
    /// </summary>
    class RecurrentController : TemplateLibrary.DisposableMarshalByRefObject, IObjectContainerNotifierEx2
    {
        ISession _Session;
        IPersistentEventsManager _PersistentEventsManager;
        /// <summary>
        /// Captured at construction so that callback threads can be switched to the solution
        /// culture before they do any work.
        /// </summary>
        CultureInfo _ServerCulture;

        public RecurrentController(ISession session)
        {
            _Session = session;
            _ServerCulture = _Session.LocalizationManager.SolutionCultureInfo;

            _SubscribeEvents();
        }

        /// <summary>
        /// A null lease is the remoting convention for an unlimited lifetime, so the subscribed
        /// object is not collected between callbacks.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// Callbacks can arrive on threads with another culture. OnRowsDeleted calls this method
        /// first.
        /// </summary>
        void _SetupThreadCulture()
        {
            Thread.CurrentThread.CurrentCulture = _ServerCulture;
            Thread.CurrentThread.CurrentUICulture = _ServerCulture;
        }

        protected void _SubscribeEvents()
        {
            // The interface is looked up by its full type name on the module named "Business
            // logic"; the result is cast without a check.
            _PersistentEventsManager = (IPersistentEventsManager)_Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IPersistentEventsManager).FullName);

            _PersistentEventsManager.AddSubscriber(this);
        }

        protected void _UnSubscribeEvents()
        {
            // Any exception from removal is swallowed, so Dispose still clears the fields and
            // reaches base.Dispose.
            try
            {
                if (_PersistentEventsManager != null)
                {
                    _PersistentEventsManager.RemoveSubscriber(this);
                }
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _UnSubscribeEvents();

                // Clearing the manager makes a second Dispose skip RemoveSubscriber.
                _PersistentEventsManager = null;
                _Session = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Decides from the container whether a removed reminder must be deleted, and deletes it if
        /// so. The object may already be gone, for example when an earlier event in the same batch
        /// deleted it. In that case the method returns.
        /// </summary>
        private void _ProcessReminderRemove(DS.OID reminderObject, DS.OID userWhoRemoved, DS.OID parentWhereRemoved, DS.TPropertyTag containerTag)
        {
            if (!_Session.ObjectDataManager.GetExistance(reminderObject))
            {
                return;
            }

            bool shouldRemove = false;

            // For a document's reminders list, deletion happens only if the reminder's
            // LinkedDocument is that document. For example, a reminder linked to document A that
            // is removed from A's list is deleted, but one removed from document B's list is kept.
            if (containerTag.IsEquals(Reminder.Document.Attribute.Reminders.Tag))
            {
                DS.ObjectProperty prop;
                if (new PropertiesRequest(reminderObject, _Session.ObjectDataManager, Reminder.Attributes.LinkedDocument.Tag).TryGetPropertyValue(Reminder.Attributes.LinkedDocument.Tag, out prop)
                    && prop.Value.GetoidVal().IsEquals(parentWhereRemoved))
                {
                    shouldRemove = true;
                }
            }
            else if (containerTag.IsEquals(Folder.Attributes.Documents.Tag)
                && _Session.ObjectDataManager.AccessControlManager.GetOwner(reminderObject).IsEquals(userWhoRemoved)
                )
            {
                shouldRemove = true;
            }

            if (shouldRemove)
            {
                _Session.ObjectDataManager.DeleteObjects(reminderObject);
                string msg = string.Format("RecurrentController.reminderObject:{0} deleted, parentWhereRemoved:{1}", reminderObject.ToStringRepresentation(), parentWhereRemoved.ToStringRepresentation());
                TraceSources.Main.Instance.TraceInformation(msg);
            }
        }

        public void OnNonContainerEvents(DS.Events._Event[] events)
        {
        }

        public void OnRowsAdded(
            DS.OID[] parentOIDs,
            DS.OID[] parentCategoryOIDs,
            DS.TPropertyTag[] containerTags,
            DS.OID[] newObjectOIDs,
            DS.OID[] newObjectCategoryOIDs,
            DS.Events._Event[] events
            )
        {
        }

        /// <summary>
        /// Only moved, unlinked and deleted events are used. The parallel arrays are read by the same
        /// index i, so events must be at least as long as objectOIDs.
        /// </summary>
        public void OnRowsDeleted(
            DS.OID[] parentOIDs,
            DS.OID[] parentCategoryOIDs,
            DS.TPropertyTag[] containerTags,
            DS.OID[] objectOIDs,
            DS.OID[] objectCategoryOIDs,
            DS.Events._Event[] events
            )
        {
            // Sets the thread to the server culture before any processing or message formatting in
            // this callback.
            _SetupThreadCulture();

            try
            {
                List<EventHolder> eventHoldersSecond = new List<EventHolder>();
                List<EventHolder> eventHoldersFirst = new List<EventHolder>();

                // The arrays are indexed in parallel, so entry i of every array describes the same
                // removed row.
                for (int i = 0; i < objectOIDs.Length; i++)
                {
                    var sEvent = events[i];
                    var evType = sEvent.Info.Discriminator;
                    // Events of any other type are skipped without being recorded.
                    if (evType == DS.Events.EventTypeEnum.eChildMovedFrom
                        || evType == DS.Events.EventTypeEnum.eChildRefDeleted
                        || evType == DS.Events.EventTypeEnum.eChildRemoved
                        )
                    {
                        var containerTag = containerTags[i];

                        // A row whose container is a document's reminders list is collected for
                        // direct processing.
                        if (containerTag.IsEquals(Schema.Reminder.Document.Attribute.Reminders.Tag))
                        {
                            EventHolder eventHolder = new EventHolder(
                                parentOIDs[i],
                                parentCategoryOIDs[i],
                                containerTag,
                                objectOIDs[i],
                                objectCategoryOIDs[i],
                                events[i]
                                );

                            eventHoldersSecond.Add(eventHolder);
                        }

                        // A row from a folder's documents list is collected separately, because it
                        // may hold objects that are not reminders.
                        if (containerTag.IsEquals(BusinessLogic.Schema.Folder.Attributes.Documents.Tag))
                        {
                            EventHolder eventHolder = new EventHolder(
                                parentOIDs[i],
                                parentCategoryOIDs[i],
                                containerTag,
                                objectOIDs[i],
                                objectCategoryOIDs[i],
                                events[i]
                                );

                            eventHoldersFirst.Add(eventHolder);
                        }
                    }
                }

                // Reminders-container rows are processed before folder rows.
                if (eventHoldersSecond.Count > 0)
                {
                    _ProcessSecond(eventHoldersSecond.ToArray());
                }

                if (eventHoldersFirst.Count > 0)
                {
                    _ProcessFirst(eventHoldersFirst.ToArray());
                }
            }
            catch (Exception exc)
            {
                // Exceptions from collecting rows or from the folder category check are logged and
                // not passed back to the events manager; the remaining rows of the batch are then
                // skipped.
                TraceSources.Main.Instance.TraceError("RecurrentController.OnRowsDeleted failed: " + exc.ToString());
            }
        }

        public void OnRowsModified(
            DS.OID[] objectOIDs,
            DS.OID[] objectCategoryOIDs,
            DS.TPropertyTag[][] modifiedTags,
            DS.Events._Event[] events
            )
        {
        }

        /// <summary>
        /// Keeps only folder rows whose object category is the reminder category or inherits from
        /// it, then passes those rows to _ProcessSecond.
        /// </summary>
        private void _ProcessFirst(EventHolder[] eventHolders)
        {
            List<EventHolder> categoryHolders = new List<EventHolder>();
            List<EventHolder> notCategoryHolders = new List<EventHolder>();

            for (int i = 0; i < eventHolders.Length; i++)
            {
                var eventHolder = eventHolders[i];

                // Exact category matches are taken directly, without the inheritance query.
                if (eventHolder.ObjectCategoryID.IsEquals(SchemaReminder.Category.OID))
                {
                    categoryHolders.Add(eventHolder);
                }
                else
                {
                    notCategoryHolders.Add(eventHolder);
                }
            }

            if (notCategoryHolders.Count > 0)
            {
                var notCategoryHoldersArray = notCategoryHolders.ToArray();
                // A single batch query returns one flag per holder, in the same order as
                // notCategoryHoldersArray.
                bool[] isReminders = EventHolderBase.IsObjectCategoryInheritedFrom(_Session, notCategoryHoldersArray, SchemaReminder.Category.OID);
                for (int i = 0; i < notCategoryHoldersArray.Length; i++)
                {
                    if(isReminders[i])
                    {
                        categoryHolders.Add(notCategoryHoldersArray[i]);
                    }
                }
            }

            if (categoryHolders.Count > 0)
            {
                _ProcessSecond(categoryHolders.ToArray());
            }
        }

        /// <summary>
        /// Runs _ProcessReminderRemove for each holder, passing the agent who authored the event as
        /// the remover. Each holder has its own try/catch, so one failure is logged and the rest
        /// still run.
        /// </summary>
        private void _ProcessSecond(EventHolder[] eventHolders)
        {
            if (eventHolders == null || eventHolders.Length == 0)
            {
                return;
            }


            foreach (var eventHolder in eventHolders)
            {
                try
                {
                    _ProcessReminderRemove(eventHolder.ObjectID, eventHolder.ServerEvent.AuthorInfo.AgentId, eventHolder.ParentID, eventHolder.ContainerTag);
                }
                catch (Exception exc)
                {
                    TraceSources.Main.Instance.TraceError("RecurrentController._ProcessReminderRemove ObjectID={0}, ParentID={1}, ContainerTag={2} failed: {3} "
                        , eventHolder.ObjectID.ToStringRepresentation()
                        , eventHolder.ParentID.ToStringRepresentation()
                        , eventHolder.ContainerTag.ToStringRepresentation()
                        , exc.ToString()
                        );
                }
            }
        }
    }
}
