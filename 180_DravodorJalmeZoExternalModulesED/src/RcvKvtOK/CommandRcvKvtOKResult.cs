namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.RcvKvtOK
{
    /// <summary>
    /// Result of the RcvKvtOK call, read from the JSON response. Code starts at -1.
    /// </summary>
    class CommandRcvKvtOKResult
    {
        public int Code { get; set; } = -1;

        public string Message { get; set; } = string.Empty;

        public long? DocVer { get; set; }
    }
}
