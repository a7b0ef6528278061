/*
 * Holds Code, Message, FileName and nullable DocVer as auto-properties, so Code defaults to 0 and
 * the strings to null.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.Send
{
    class CommandSendResult
    {
        public CommandSendResult()
        {
        }

        public int Code { get; set; }

        public string Message { get; set; }

        public string FileName { get; set; }

        public long? DocVer { get; set; }
    }
}
