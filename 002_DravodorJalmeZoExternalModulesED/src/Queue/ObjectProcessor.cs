/*
 * Processes one queued send record. It looks up the department of the record's user and builds a
 * request to that department's URL on the shared HttpClient. Records that implement the
 * client-signature interface go to the signature sender; any other record type throws
 * NotSupportedException before anything is sent. A result code of zero is stored as a send status
 * with the current time, result file name and document version. Any other code is stored as an
 * error status, logged and rethrown as ApplicationException, so the queue sees the attempt as
 * failed.
 */
using System;
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Ack;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.SenderClientSign;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue
{
    // Обработчик очереди
    class ObjectProcessor : IQueueObjectProcessor
    {
        private ITrace _Log;
        private IDepartmentFactory _DepartmentFactory;
        private IAckManager _AckManager;
        private IDateSupplier _DateSupplier;
        private IEdiSenderClientSignature _EdiSenderClientSignature;

        // Периодически переиспользованию будет подвергаться одно и то же HttpClient для увеличения скорости обработки http запросов
        private System.Net.Http.HttpClient _HttpClient;

        /// <summary>
        /// Every dependency is required: a null argument throws ArgumentNullException, so
        /// ProcessObject never has to check its fields.
        /// </summary>
        public ObjectProcessor(
            IDepartmentFactory departmentFactory,
            IEdiSenderClientSignature ediSenderClientSignature,
            IAckManager ackManager,
            IDateSupplier dateSupplier,
            ITrace log,
            System.Net.Http.HttpClient httpClient)
        {
            _DepartmentFactory = departmentFactory ?? throw new ArgumentNullException(nameof(departmentFactory));
            _EdiSenderClientSignature = ediSenderClientSignature ?? throw new ArgumentNullException(nameof(ediSenderClientSignature));
            _AckManager = ackManager ?? throw new ArgumentNullException(nameof(ackManager));
            _DateSupplier = dateSupplier ?? throw new ArgumentNullException(nameof(dateSupplier));
            _Log = log ?? throw new ArgumentNullException(nameof(log));
            _HttpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        }

        public void ProcessObject(IQueueObject objectToProcess)
        {
            // Direct cast: a queue object that is not an ISendRecordBase fails here with
            // InvalidCastException before the department lookup.
            var sendRecord = (ISendRecordBase)objectToProcess;
            DS.OID user = sendRecord.UserID;

            IDepartmentInfo department = _DepartmentFactory.GetDepartment(user);

            // A new request object is made for each record, but all of them reuse the one
            // HttpClient passed to the constructor.
            var request = new Core.Request(department.URL, _HttpClient);
            
            Sender.EdiSendResult sendStatus;

            if (sendRecord is Sender.SenderClientSign.ISendRecordClientSignature dd)
            {
                sendStatus = _EdiSenderClientSignature.Send(department, request, dd);
            }
            else
            {
                throw new NotSupportedException("ProcessObject: record " + sendRecord.RecordID.ToStringRepresentation() + " unsupported send interface");
            }

            // Zero is the only code treated as success; negative and positive codes both take the
            // error branch.
            if (sendStatus.Code == 0)
            {
                _AckManager.ApplyRecordSendStatus(sendRecord.RecordID, _DateSupplier.Now, sendStatus.ResultFileName, sendStatus.DocVer);
                _Log.Verbose("Document sent: " + sendRecord.DocumentID.ToStringRepresentation());
            }
            else
            {
                // The error status is written before the exception is thrown, so the record keeps
                // the message and code even though the processing call fails.
                _AckManager.ApplyRecordErrorStatus(sendRecord.RecordID, sendStatus.Message, sendStatus.Code);
                var message = $"Document send error: {sendRecord.DocumentID.ToStringRepresentation()} - {sendStatus.Message} (code: {sendStatus.Code})";
                _Log.Verbose(message);
                throw new ApplicationException(message);
            }
        }
    }
}
