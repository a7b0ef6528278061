/*
 * Holds Code, Message, AnsFileName and nullable DocVer as auto-properties, so Code defaults to 0
 * and the strings to null.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.SendAns
{
    class CommandSendAnsResult
    {
        public CommandSendAnsResult()
        {
        }

        public int Code { get; set; }

        public string Message { get; set; }

        public string AnsFileName { get; set; }

        public long? DocVer { get; set; }
    }
}
