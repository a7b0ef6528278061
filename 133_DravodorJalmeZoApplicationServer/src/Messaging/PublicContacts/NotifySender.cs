/*
 * Sends one notification message to a list of users in batches of five. For each batch the
 * template message is copied into the outbox, the optional extra properties are set on the copy,
 * each user in the batch is added as a To recipient, and the copy is submitted. The thread then
 * sleeps one second before the next batch, so each batch has its own message copy.
 */
#region

using System;
using System.Threading;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;

#endregion

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.PublicContacts
{
    internal class NotifySender
    {
        private IObjectDataManager _Obj;
        private Dravodor.JalmeZo.ApplicationServer.Messaging.IManager _Msg;

        public NotifySender(IObjectDataManager obj, Dravodor.JalmeZo.ApplicationServer.Messaging.IManager msg)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            _Obj = obj;

            if (msg == null)
                throw new ArgumentNullException("msg");

            _Msg = msg;
        }

        /// <summary>
        /// Рассылка уведомлений.
        /// </summary>
        /// <param name="notificationMessageOID">OID сообщения.</param>
        /// <param name="userOIDs">OID-ы пользователей.</param>
        /// <param name="props">Дополнительные свойства.</param>
        public void SendNotification(OID notificationMessageOID, ObjectProperty[] props, params OID[] userOIDs)
        {
            // The outbox is looked up once and receives every copy.
            OID outBoxOID = _Msg.GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox);

            OID[] partUserOIDs = null;

            // отправка делается по пачкам из 5-и для избежания блокировки доступа к папкам на час.
            int start = 0;
            while (true)
            {
                // Example: 12 users give batches [0,5), [5,10) and [10,12); with start 12 the
                // count is 0 and the loop ends. Empty userOIDs create no copy at all.
                int end = start + 5;
                if (end > userOIDs.Length)
                    end = userOIDs.Length;

                int count = end - start;
                if (count == 0)
                    break;

                partUserOIDs = new OID[count];

                Array.Copy(userOIDs, start, partUserOIDs, 0, count);

                OID copyMessageOID = _Obj.CopyObject(notificationMessageOID, outBoxOID, Schema.MessagesFolder.PR_CONTAINER_CONTENTS, null);

                if (props != null && props.Length > 0)
                    _Obj.SetProperties(copyMessageOID, props);

                for (int j = 0; j < partUserOIDs.Length; j++)
                {
                    // The progress counter uses the overall position, e.g. the second user of the
                    // second batch logs 7/12.
                    TraceSource.Instance.TraceInformation("Sending 'Public contacts notification' to {0} ({1})",
                                                          partUserOIDs[j].ToStringRepresentation(),
                                                          (start + j + 1).ToString() + "/" +
                                                          userOIDs.Length.ToString());
                    _Msg.AddJalmeZoMessageRecipient(copyMessageOID, partUserOIDs[j], RecipientType.To);
                }

                _Msg.SubmitMessage(copyMessageOID);

                start = end;
                // The pause also follows the last batch, because the loop only ends on the next
                // pass.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Рассылка уведомлений.
        /// </summary>
        /// <param name="notificationMessageOID">OID сообщения.</param>
        /// <param name="userOIDs">OID-ы пользователей.</param>
        public void SendNotification(OID notificationMessageOID, params OID[] userOIDs)
        {
            // Passing null for props means no extra properties are set on the copies.
            SendNotification(notificationMessageOID, null, userOIDs);
        }
    }
}
