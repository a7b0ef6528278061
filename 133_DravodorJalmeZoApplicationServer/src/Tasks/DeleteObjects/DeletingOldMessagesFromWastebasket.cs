/*
 * Scheduled task that cleans up old mail for every user. Messages created more than DAYS ago are
 * removed from each user's drafts and wastebasket folders. Old unsent drafts created from the
 * mailing tab are deleted outright. After that, system e-mails are cleaned by DeleteSystemEmails.
 * Each user is handled in a cloned session acting as that user. One start time is shared by all
 * the checks that stop the work once MAX_WORK_TIME_MINUTES have passed. Per-user errors are
 * traced, and the loop moves on to the next user.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ApplicationServer.Tasks.DeleteObjects
{
    class DeletingOldMessagesFromWastebasket : ITaskExecutor2
    {
        /// <summary>
        /// Must be assigned before Execute runs; it is used without a null check and is cloned once
        /// for each cleanup step of each user.
        /// </summary>
        public ISession Session { get; set; }

        /// <summary>
        /// Age limit in days: a message counts as old when its creation time is earlier than the
        /// current server time minus this span.
        /// </summary>
        public const int DAYS = 30;
        /// <summary>
        /// Work budget counted from the start of Execute. It is checked only after each user and
        /// after each full batch of 50 removals, so a run can last somewhat longer than the budget.
        /// </summary>
        public const int MAX_WORK_TIME_MINUTES = 30;

        #region ITaskExecutor Members
        /// <summary>
        /// Processes users in the order returned and stops after the user during which the budget
        /// ran out. With no users it returns before system e-mails are cleaned, but a timeout break
        /// still lets DeleteSystemEmails run.
        /// </summary>
        public void Execute(OID taskOID)
        {
            if (taskOID.IsEquals(ObjectDataManagment.Schema.Tasks.DeletingOldMessagesFromWastebasketOID) == false)
                throw new TaskNotSupportedException(taskOID);

            // Captured once and passed down, so every time check measures from the start of the
            // whole run and not from the current user.
            DateTime startTime = DateTime.Now;

            OID[] users = Session.AccessControlManager.UserManagment.Users;
            if (users == null || users.Length == 0)
                return;

            //удалить старые письма в корзине у каждого пользователя
            foreach (OID userID in users)
            {
                try
                {
                    _RemoveOldUserMail(userID, startTime);
                    _DeleteOldUserMailInDraft(userID, startTime);
                    //elapsed time
                    TimeSpan elapsed = (DateTime.Now - startTime);
                    // This check sits inside the try, so when a user's cleanup throws, the check
                    // for that user is skipped and the next user is processed.
                    if (elapsed.TotalMinutes > MAX_WORK_TIME_MINUTES)
                    {
                        TraceSourceTasks.Instance.TraceError("DeletingOldMessagesFromWastebasket: stopping, working time elapsed");
                        break;
                    }
                }
                catch (Exception ex)
                {
                    TraceSourceTasks.Instance.TraceError("_RemoveOldUserMail: " + ex.ToString());
                }
            }

            //удаление системных писем
            new DeleteSystemEmails(this.Session, TraceSourceTasks.Instance).Start();
        }
        /// <summary>
        /// Removes messages older than the cutoff from the user's drafts folder, then from the
        /// wastebasket that the user's mail root points to.
        /// </summary>
        private void _RemoveOldUserMail(OID userID, DateTime startTime)
        {
            // The cutoff is worked out again for each user from the current server time, converted
            // to local time and shifted back by DAYS.
            DateTime dateTime = Session.UTCTime.ToLocalTime() - new TimeSpan(DAYS, 0, 0, 0);
            using (ISession userSession = Session.Clone())
            {
                // The matching EndActAs in finally ends the impersonation even when a step throws;
                // the cloned session is disposed after that.
                userSession.AccessControlManager.RoleManager.BeginActAs(userID);
                try
                {
                    IObjectDataManager objectDataManager = userSession.ObjectDataManager;

                    //получить папку временные письма
                    OID tempMailBoxOID = Converters.OID.Unspecified;
                    // The drafts folder is skipped later when the returned OID is empty or
                    // unspecified.
                    userSession.MessagingManager.TryGetSpecialMessagingFolder(SpecialMessagingFolder.Drafts, out tempMailBoxOID);
                    //удалить письма в папке временные
                    _RemoveMessagesFromFolder(objectDataManager, tempMailBoxOID, dateTime, startTime);

                    //взять корзину пользователя
                    OID userMessagesRoot = Converters.OID.Unspecified;
                    //получить ссылку на Хранилище почтовых сообщений
                    ObjectProperty[] props = Session.ObjectDataManager.GetProperties(userID, new TPropertyTag[] { AccessControl.Schema.PropertyTags.UserEntryPoint });
                    // The tag of the first returned property is checked before its value is read,
                    // so a missing entry point leaves the root unspecified and the wastebasket
                    // step is skipped.
                    if (props != null && props.Length > 0 && props[0].PropertyTag.IsEquals(AccessControl.Schema.PropertyTags.UserEntryPoint))
                        userMessagesRoot = props[0].Value.GetoidVal();

                    if (userMessagesRoot.IsEmptyOrUnspecified() == false)
                    {
                        OID userWasteBasket = Converters.OID.Unspecified;
                        //получить ссылку на коллекцию писем
                        props = Session.ObjectDataManager.GetProperties(userMessagesRoot, new TPropertyTag[] { RootMessagesFolder.PR_IPM_WASTEBASKET_OID });
                        if (props != null && props.Length > 0 && props[0].PropertyTag.IsEquals(RootMessagesFolder.PR_IPM_WASTEBASKET_OID))
                            userWasteBasket = props[0].Value.GetoidVal();

                        //удалить письма в папке Корзина
                        _RemoveMessagesFromFolder(objectDataManager, userWasteBasket, dateTime, startTime);
                    }
                }
                finally
                {
                    userSession.AccessControlManager.RoleManager.EndActAs();
                }
            }
        }
        /// <summary>
        /// Queries the folder's contents for messages whose creation time is strictly earlier than
        /// lowDate and removes them in batches. The query runs through the task's own session,
        /// while removal uses the manager passed in.
        /// </summary>
        private void _RemoveMessagesFromFolder(IObjectDataManager obj, OID folderOID, DateTime lowDate, DateTime startTime)
        {
            if (folderOID.IsEmptyOrUnspecified() == false)
            {
                PropertyRestrictionHelper
                    propRes = new PropertyRestrictionHelper(ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime, lowDate, (int)DS.relopLT.ConstVal);

                TableRestrictionHelper contentsRes = new TableRestrictionHelper((int)DS.resProperty.ConstVal, new IRestrictionHelper[] { propRes });

                OID[] emailMessages = this.Session.ObjectDataManager.GetChildren(
                                        new OID[] { folderOID },
                                        new TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS },
                                        contentsRes, true, true);

                if (emailMessages != null && emailMessages.Length > 0)
                {
                    _RemoveMessages(obj, folderOID, emailMessages, startTime);
                    // The logged count is the number of messages the query found.
                    ApplicationServer.Managment.TaskManager.TraceSourceTasks.Instance.TraceInformation(
                            String.Format("Remove old Emails: folder {0}, {1} messages removed", folderOID.ToStringRepresentation(), emailMessages.Length));
                }
            }
        }
        /// <summary>
        /// Removes messages from the folder's contents 50 at a time and checks the time budget
        /// after each full batch. For example, 120 messages go out as 50, 50 and a final 20, and no
        /// check follows the final partial batch.
        /// </summary>
        private void _RemoveMessages(IObjectDataManager obj, OID folderID, OID[] emailMessages, DateTime startTime)
        {
            if (emailMessages == null || emailMessages.Length == 0)
                return;

            try
            {
                List<OID> removeList = new List<OID>();
                for (int i = 0; i < emailMessages.Length; i++)
                {
                    removeList.Add(emailMessages[i]);

                    if (removeList.Count >= 50)
                    {
                        obj.RemoveChildren(folderID, MessagesFolder.PR_CONTAINER_CONTENTS, removeList.ToArray());
                        removeList.Clear();

                        //elapsed time
                        TimeSpan elapsed = (DateTime.Now - startTime);
                        if (elapsed.TotalMinutes > MAX_WORK_TIME_MINUTES)
                        {
                            TraceSourceTasks.Instance.TraceError("DeletingOldMessagesFromWastebasket: stopping, working time elapsed");
                            // Returning here leaves the rest of this folder untouched; the caller
                            // moves on to its next folder, which can still remove one batch before
                            // its own check.
                            return;
                        }
                    }
                }

                if (removeList.Count > 0)
                {
                    obj.RemoveChildren(folderID, MessagesFolder.PR_CONTAINER_CONTENTS, removeList.ToArray());
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining batches for this folder only; it is traced and
                // not rethrown.
                TraceSourceTasks.Instance.TraceError("_RemoveMessages: " + ex.ToString());
            }
        }

        /// <summary>
        /// Runs after _RemoveOldUserMail for the same user, in a separate cloned session acting as
        /// that user, and deletes the drafts that qualify.
        /// </summary>
        private void _DeleteOldUserMailInDraft(OID userID, DateTime startTime)
        {
            DateTime dateTime = Session.UTCTime.ToLocalTime() - new TimeSpan(DAYS, 0, 0, 0);
            using (ISession userSession = Session.Clone())
            {
                userSession.AccessControlManager.RoleManager.BeginActAs(userID);
                try
                {
                    IObjectDataManager objectDataManager = userSession.ObjectDataManager;
                    //получить папку черновики
                    OID tempMailBoxOID = Converters.OID.Unspecified;
                    userSession.MessagingManager.TryGetSpecialMessagingFolder(SpecialMessagingFolder.Drafts, out tempMailBoxOID);

                    //удалить письма в папке черновики
                    _DeleteMessagesFromDraftsFolder(objectDataManager, tempMailBoxOID, dateTime, startTime);
                }
                finally
                {
                    userSession.AccessControlManager.RoleManager.EndActAs();
                }
            }
        }
        /// <summary>
        /// Selects drafts that meet all five conditions: outbound-message category, created before
        /// lowDate, CreatedFromMailingTab equal to true, and neither a client nor a provider submit
        /// time present.
        /// </summary>
        private void _DeleteMessagesFromDraftsFolder(IObjectDataManager obj, OID folderOID, DateTime lowDate, DateTime startTime)
        {
            if (folderOID.IsEmptyOrUnspecified() == false)
            {
                PropertyRestrictionHelper
                    propResCategory = new PropertyRestrictionHelper(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, OutboundMessage.CategoryOID, (int)DS.relopEQ.ConstVal);
                TableRestrictionHelper tableResCategory = new TableRestrictionHelper((int)DS.resProperty.ConstVal, new IRestrictionHelper[] { propResCategory });

                PropertyRestrictionHelper
                    propRes = new PropertyRestrictionHelper(ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime, lowDate, (int)DS.relopLT.ConstVal);
                TableRestrictionHelper tableRes = new TableRestrictionHelper((int)DS.resProperty.ConstVal, new IRestrictionHelper[] { propRes });

                //какие-либо выражения вида "PR_CLIENT_SUBMIT_TIME = ZERO", не работают
                PropertyRestrictionHelper
                    sendPropRes = new PropertyRestrictionHelper(OutboundMessage.CreatedFromMailingTab, true, (int)DS.relopEQ.ConstVal);
                TableRestrictionHelper sendTableRes = new TableRestrictionHelper((int)DS.resProperty.ConstVal, new IRestrictionHelper[] { sendPropRes });

                // A draft counts as unsent when the submit-time properties are absent, tested with
                // NOT around an existence check.
                TableRestrictionHelper isNotSendClientTableRes = new TableRestrictionHelper(
                    (int)DS.resNOT.ConstVal,
                    new IRestrictionHelper[] { new ExistRestrictionHelper(Message.PR_CLIENT_SUBMIT_TIME) });

                TableRestrictionHelper isNotSendTableRes = new TableRestrictionHelper((int)DS.resNOT.ConstVal, new IRestrictionHelper[] {
                        new ExistRestrictionHelper(OutboundMessage.PR_PROVIDER_SUBMIT_TIME)});

                TableRestrictionHelper contentsRes = new TableRestrictionHelper((int)DS.resAND.ConstVal, new IRestrictionHelper[] {
                        tableResCategory,
                        tableRes,
                        sendTableRes,
                        isNotSendClientTableRes,
                        isNotSendTableRes
                });

                OID[] emailMessages = this.Session.ObjectDataManager.GetChildren(
                                        new OID[] { folderOID },
                                        new TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS },
                                        contentsRes, true, true);


                if (emailMessages != null && emailMessages.Length > 0)
                {
                    // Unlike the removals above, the matches are deleted as objects in a single
                    // call, with no batching and no time check.
                    _DeleteMessages(obj, emailMessages);
                    ApplicationServer.Managment.TaskManager.TraceSourceTasks.Instance.TraceInformation(
                            String.Format("Delete old Emails (Created from Mailing tab): drafts folder {0}, {1} messages deleted", folderOID.ToStringRepresentation(), emailMessages.Length));
                }
            }
        }
        /// <summary>
        /// Failures are traced and swallowed, so the caller still logs the found count.
        /// </summary>
        private void _DeleteMessages(IObjectDataManager obj, OID[] emailMessages)
        {
            if (emailMessages == null || emailMessages.Length == 0)
                return;

            try
            {
                obj.DeleteObjects(emailMessages);
            }
            catch (Exception ex)
            {
                TraceSourceTasks.Instance.TraceError("_DeleteMessages: " + ex.ToString());
            }
        }
        #endregion

        #region Создание/закрытие
        /// <summary>
        /// Nothing to release; the session is assigned from outside and is not disposed here.
        /// </summary>
        public void Dispose()
        { }
        #endregion
    }
}
