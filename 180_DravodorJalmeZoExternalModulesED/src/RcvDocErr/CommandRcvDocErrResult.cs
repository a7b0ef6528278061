namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.RcvDocErr
{
    /// <summary>
    /// Result of the RcvDocErr call, read from the JSON response. Code starts at -1.
    /// </summary>
    class CommandRcvDocErrResult
    {
        public int Code { get; set; } = -1;

        public string Message { get; set; } = string.Empty;

        public long? DocVer { get; set; }
    }
}
