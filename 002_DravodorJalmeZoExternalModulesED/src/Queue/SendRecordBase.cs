/*
 * Adds to the base processing state what a send needs: the queue record ID, sending user,
 * document, and receiver code and name. All five are set once in the constructor, have private
 * setters and are not validated.
 */
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue
{
    // Элемент очереди приложения отправки
    abstract class SendRecordBase : QueueRecordBase, ISendRecordBase
    {
        public string RcvName { get; private set; }
        public string RcvEdrpou { get; private set; }
        public DS.OID DocumentID { get; private set; }
        public DS.OID RecordID { get; private set; }
        public DS.OID UserID { get; private set; }

        /// <summary>
        /// The constructor takes the receiver code before the receiver name, the reverse of the
        /// property declaration order, so positional calls must follow this parameter list.
        /// </summary>
        public SendRecordBase(
            DS.OID queueRecordID,
            DS.OID userID,
            DS.OID documentID,
            string rcvEdrpou,
            string rcvName)            
        {
            RecordID = queueRecordID;
            UserID = userID;
            DocumentID = documentID;
            RcvEdrpou = rcvEdrpou;
            RcvName = rcvName;
        }
    }
}
