/*
 * Carries the record, document and user OIDs returned by RecordUserAndDocumentLoader.GetRecord. It
 * implements ISendRecordBase and IQueueObject, but only the three ID properties work. Every other
 * member in the region throws NotSupportedException on get, and also on set where a setter exists.
 */
using System;
using Dravodor.TemplateLibrary.Queue;
using DS;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.NotifyByRouteTask
{
    /// <summary>
    /// Вспомогательный класс - результат метода GetRecord
    /// </summary>
    internal class SendRecordPartial : ISendRecordBase, IQueueObject
    {
        /// <summary>
        /// The IDs are fixed here, and their setters are private, so an instance never changes
        /// after construction.
        /// </summary>
        public SendRecordPartial(DS.OID recordID, DS.OID documentID, DS.OID userID)
        {
            this.RecordID = recordID;
            this.DocumentID = documentID;
            this.UserID = userID;
        }

        /// <inheritdoc />
        public OID DocumentID
        {
            get;
            private set;
        }

        /// <inheritdoc />
        public OID RecordID
        {
            get;
            private set;
        }

        /// <inheritdoc />
        public OID UserID
        {
            get;
            private set;
        }
        
        #region Не реализуются            
        // ReSharper disable ValueParameterNotUsed

        public string RcvEdrpou
        {
            // RcvEdrpou and RcvName have only getters, and both getters throw.
            get
            {
                throw new NotSupportedException();
            }
        }

        public string RcvName
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public DateTime LastAttemptProcessingTime
        {
            get
            {
                throw new NotSupportedException();
            }

            // Setters throw too, so assigning the attempt count, error message, time or state
            // fails just as reading them does.
            set
            {
                throw new NotSupportedException();
            }
        }

        public int AttemptCount
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public string ErrorMessage
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        public State ProcessingState
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        // ReSharper restore ValueParameterNotUsed
        #endregion            
    }
}
