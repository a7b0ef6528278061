using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas;
using System.Diagnostics;
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Tasks
{
    /// <summary>
    /// Удаляет email сообщения пользователей. Входящие и исхдящие.
    /// </summary>
    internal class RemoveEmailsByQuota
    {
        /// <summary>
        /// Users, settings and managers are fixed for the object's lifetime. Perform can be stopped
        /// only through StopRequested.
        /// </summary>
        private readonly IRemoveEmailsByQuotaSettings _Settings;
        private readonly IObjectDataManager _Obj;
        private readonly UserInfo[] _Users;
        private readonly IManager _MsgMngr;
        private readonly System.Diagnostics.TraceSource _Trace;
        /// <summary>
        /// Объекты блоками по этому количеству удаляются.
        /// </summary>
        private const int REMOVE_BLOCK = 50;

        /// <summary>
        /// volatile because Stop() sets this from another thread while Perform runs. It is checked
        /// between users, between the two folders, and after each block.
        /// </summary>
        public volatile bool StopRequested;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="settings">Настройки удаления.</param>
        /// <param name="obj">ObjectDataManager.</param>
        /// <param name="usersToProcess">Пользователи, для которых необходимо необходимо удаляить.</param>
        /// <param name="msgMngr">MessagingManager.</param>
        public RemoveEmailsByQuota(IRemoveEmailsByQuotaSettings settings, IObjectDataManager obj,
            UserInfo[] usersToProcess, IManager msgMngr, System.Diagnostics.TraceSource trace)
        {
            if (settings == null) throw new ArgumentNullException("_Settings");
            if (obj == null) throw new ArgumentNullException("obj");
            if (usersToProcess == null) throw new ArgumentNullException("usersToProcess");
            if (msgMngr == null) throw new ArgumentNullException("msgMngr");
            _Settings = settings;
            _Obj = obj;
            _Users = usersToProcess;
            _MsgMngr = msgMngr;
            _Trace = trace;
        }

        /// <summary>
        /// Выполняет удаление.
        /// </summary>
        public void Perform()
        {
            // если разрешены все удаления
            if (_Settings.InboxFolderMaximumMessages <= 0 && _Settings.SentFolderMaximumMessages <= 0) return;

            // Index 0 of the returned folders is the inbox and index 1 is the sent folder, in the
            // order the kinds are requested.
            foreach (UserInfo u in _Users)
            {
                // запри остановку
                if (StopRequested) return;

                OID[] folders = _MsgMngr.GetSpecialMessagingFolders(u.UserOID, new SpecialMessagingFolder[]
                {
                    SpecialMessagingFolder.Inbox, SpecialMessagingFolder.SentMessages
                });

                // количество
                int removedInbox = 0, removedSent = 0;

                // удаляем из входящих
                if (_Settings.InboxFolderMaximumMessages > 0)
                {
                    // A limit of zero or less means no limit, so that folder is left as is.
                    removedInbox = _RemoveMessagesInFolder(folders[0], 
                        _Settings.InboxFolderMaximumMessages, InboundMessage.PR_MESSAGE_DELIVERY_TIME);
                }

                // запри остановку
                if (StopRequested) return;

                // удаляем из отправленных
                if (_Settings.SentFolderMaximumMessages > 0)
                {
                    removedSent = _RemoveMessagesInFolder(folders[1],
                        _Settings.SentFolderMaximumMessages, Message.PR_CLIENT_SUBMIT_TIME);
                }

                // запри остановку
                if (StopRequested) return;

                if (removedInbox > 0 || removedSent > 0)
                {
                    if (_Trace != null)
                    {
                        _Trace.TraceInformation("Remove emails by quota for user:{0} - removed from 'Inbox':{1}, removed from 'Sent':{2}",
                            u.Login, removedInbox, removedSent);
                    }
                }
            }
        }

        /// <summary>
        /// В указанной папке удаляет количество старых писем, которые превышают максимально разрешенные в этой папке.
        /// </summary>
        /// <param name="folderID">ID папки, где необходимо удалить.</param>
        /// <param name="maximumAllowedMessages">Максимально разрешенное количество сообщений в папке.</param>
        /// <param name="sortTag">Свойство по которому производить сортировку.</param>
        private int _RemoveMessagesInFolder(OID folderID, int maximumAllowedMessages, TPropertyTag sortTag)
        {
            // сортируем по дате получения или отправки
            // по сообщениям
            SortOrderSet soS = new SortOrderSet();
            // Ascending order by time puts the oldest messages first, so the first toRemoveCount
            // entries are the ones deleted.
            soS.SortOrders = new SortOrder[1];
            soS.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
            soS.SortOrders[0].SortProperty.SetPropertyTag(sortTag);

            // получаем количество сообщений в папке
            OID[] messages = _Obj.GetChildren(
                new OID[] { folderID }, new TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS }, 
                default(TableRestriction), soS, true);

            // A folder with 120 messages and a limit of 100 has 20 removed. With 180 messages, 80
            // are removed as blocks of 50 and 30.
            if (messages.Length > maximumAllowedMessages)
            {
                // столько лишних
                int toRemoveCount = messages.Length - maximumAllowedMessages;

                // видаляем, но не больше максимального значения

                // сколько удалили всего
                int allremoved = 0;

                // временный список для удаления
                List<OID> removeTmp = new List<OID>();

                // начинаем с первых, так как старые
                for (int i  = 0; i < toRemoveCount; i++)
                {
                    removeTmp.Add(messages[i]);

                    // удалим блоком по REMOVE_BLOCK объектов
                    if (removeTmp.Count >= REMOVE_BLOCK)
                    {
                        _RemoveInternal(folderID, removeTmp.ToArray());
                        allremoved += removeTmp.Count;

                        // A stop inside a folder returns only the count of blocks already removed.
                        if (StopRequested) return allremoved;

                        removeTmp.Clear();
                    }
                }

                // удаляем остаток
                if (removeTmp.Count > 0)
                {
                    _RemoveInternal(folderID, removeTmp.ToArray());
                    removeTmp.Clear();
                }

                // After a full pass, every surplus message has been deleted, so toRemoveCount
                // equals the number removed.
                return toRemoveCount;
            }
            else
            {
                return 0;
            }
        }

        private void _RemoveInternal(OID folderID, OID[] messagesToRemove)
        {
            _Obj.RemoveChildren(folderID, MessagesFolder.PR_CONTAINER_CONTENTS, messagesToRemove);
        }
    }
}
