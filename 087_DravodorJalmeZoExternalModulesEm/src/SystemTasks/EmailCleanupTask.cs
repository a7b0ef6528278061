/*
 * Deletes the messages in the Sent and Inbox folders of the notification delivery registration
 * record as a time-limited system job. Start lists the messages from both folders in creation-time
 * order. It deletes them in blocks of _BLOCK_SIZE and logs progress through the Main trace source.
 * It stops once _MINUTES_TO_WORK minutes have passed since it began.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema.Library;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.TraceSources;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.SystemTasks
{
    internal class EmailCleanupTask
    {
        #region Private members...

        private const int _MINUTES_TO_WORK = 20; //work time is 20 minutes
        /// <summary>
        /// Number of message IDs passed to a single DeleteObjects call.
        /// </summary>
        private const int _BLOCK_SIZE = 20;

        #endregion

        #region Constructor...

        public EmailCleanupTask(ISession session)
        {
            this._Session = session ?? throw new ArgumentNullException("session");
        }

        #endregion

        #region Methods...

        public void Start()
        {
            // The deadline is fixed once at the start, so time spent listing messages also counts
            // toward the limit.
            DateTime finishTime = DateTime.Now.AddMinutes(_MINUTES_TO_WORK);

            IManager mngMessaging = _Session.MessagingManager;
            IObjectDataManager obj = _Session.ObjectDataManager;
            OID regsitrationRecord = Library.Objects.RegistrationRecordToDeliveryOfNotificationsOID;

            OID folderSent = mngMessaging.GetSpecialMessagingFolder(regsitrationRecord, SpecialMessagingFolder.SentMessages);
            OID folderInbox = mngMessaging.GetSpecialMessagingFolder(regsitrationRecord, SpecialMessagingFolder.Inbox);

            PropertySort sortField = new PropertySort();
            sortField.SetPropertyTag(PropertyTags.ObjectCreationTime);
            // Sorting on ObjectCreationTime decides which messages come first and so get removed
            // before any timeout.
            SortOrderSet sortOrderSet = new SortOrderSet(0, 0, new SortOrder[] { new SortOrder(sortField, 0) });

             OID[] foundedMessages = obj.GetChildren(new OID[] { folderSent, folderInbox }, new TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS }, new TableRestriction(), sortOrderSet);
            if(foundedMessages == null || foundedMessages.Length == 0)
                return;

            Main.Instance.TraceInformation(string.Format("EmailCleanupTask: found {0} emails to remove...", foundedMessages.Length));

            List<OID> blockToRemove = new List<OID>();
            int countRemoved = 0;
            int displayCount = 0;
            bool forceFinish = false;

            foreach(OID messageID in foundedMessages)
            {
                // Checked before each message is added, so a run that times out has deleted only
                // the whole blocks already flushed.
                if(DateTime.Now >= finishTime)
                {
                    Main.Instance.TraceInformation("EmailCleanupTask: Task work time is over, stop");
                    forceFinish = true;
                    break; //Never work longer than _MINUTES_TO_WORK
                }

                blockToRemove.Add(messageID);
                // Example: with 45 messages, blocks of 20 and 20 are deleted here and the last 5
                // after the loop.
                if(blockToRemove.Count == _BLOCK_SIZE)
                {
                    _RemoveObjects(blockToRemove);
                    countRemoved += blockToRemove.Count;
                    blockToRemove.Clear();
                }

                displayCount++;
                // Progress is logged every 100 messages visited and reports the count deleted so
                // far, which can trail the visited count by up to one partial block.
                if(displayCount == 100)
                {
                    Main.Instance.TraceInformation(string.Format("EmailCleanupTask: {0} emails removed...", countRemoved));
                    displayCount = 0;
                }
            }

            // After a timeout the partly filled block is not deleted, so those messages remain for
            // a later run.
            if(blockToRemove.Count > 0 && !forceFinish)
            {
                _RemoveObjects(blockToRemove);
                countRemoved += blockToRemove.Count;
            }

            Main.Instance.TraceInformation(string.Format("EmailCleanupTask: {0} emails removed. Finished", countRemoved));
        }

        private void _RemoveObjects(List<OID> listIDs)
        {
            // Each block is deleted in one call; an exception here ends Start with the earlier
            // blocks already removed.
            this._Session.ObjectDataManager.DeleteObjects(listIDs.ToArray());
        }
        #endregion

        #region Private members...

        private ISession _Session;

        #endregion
    }
}
