namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.RcvKvtErr
{
    /// <summary>
    /// Result of the RcvKvtErr call, read from the JSON response. Code starts at -1.
    /// </summary>
    class CommandRcvKvtErrResult
    {
        public int Code { get; set; } = -1;

        public string Message { get; set; } = string.Empty;

        public long? DocVer { get; set; }
    }
}
