/*
 * Carries the outcome of one send: a code, where ObjectProcessor treats zero as success, plus a
 * message, result file name and document version. The constructors set subsets of these; DocVer is
 * only set through its setter and is otherwise null.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender
{
    // Результат отправки
    class EdiSendResult
    {
        public EdiSendResult() { }

        public EdiSendResult(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public EdiSendResult(int code, string message, string resultFileName)
        {
            Code = code;
            Message = message;
            ResultFileName = resultFileName;
        }

        public int Code { get; set; }
        public string Message { get; set; }
        public string ResultFileName { get; set; }
        public long? DocVer { get; set; }
    }
}
