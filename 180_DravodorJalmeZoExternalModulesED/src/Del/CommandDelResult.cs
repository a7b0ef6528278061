namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.Del
{
    /// <summary>
    /// Result of the Del call, read from the JSON response. Code starts at -1.
    /// </summary>
    class CommandDelResult
    {
        public int Code { get; set; } = -1;

        public string Message { get; set; } = string.Empty;
    }
}
