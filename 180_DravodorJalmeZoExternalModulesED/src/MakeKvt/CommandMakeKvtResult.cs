namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeKvt
{
    /// <summary>
    /// Result of the MakeKvt call, read from the JSON response. Code starts at -1.
    /// </summary>
    class CommandMakeKvtResult
    {
        public int Code { get; set; } = -1;

        public string Message { get; set; } = string.Empty;

        public string Body { get; set; } = string.Empty;
    }
}
