namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.ParseXMLDoc
{
    /// <summary>
    /// Result of the ParseXMLDoc call, read from the JSON response. Code starts at -1.
    /// </summary>
    class CommandParseXMLDocResult
    {
        public int Code { get; set; } = -1;

        public string Message { get; set; } = string.Empty;

        public ParsedDocument Doc { get; set; }
    }
}
