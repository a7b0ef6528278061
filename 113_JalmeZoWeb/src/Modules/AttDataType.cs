using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace JalmeZo.Web.Modules
{
    /// <summary>
    /// Field formats that FormManager keeps off web forms (previewer and status-selection fields).
    /// The server's AttributeFormat has no such formats, so these name values that no attribute
    /// carries: every attribute passes that check.
    /// </summary>
    internal static class AttDataType
    {
        public const AttributeFormat ftPreviewer = (AttributeFormat)(-1);
        public const AttributeFormat ftSelectStatus = (AttributeFormat)(-2);
    }
}
