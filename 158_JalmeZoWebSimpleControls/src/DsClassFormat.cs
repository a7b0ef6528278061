using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace JalmeZo.Web.SimpleControls
{
    /// <summary>The attribute formats (AttributeFormat values) the simple controls tell apart.</summary>
    internal static class DsClassFormat
    {
        public const int MULTI_STRING = (int)AttributeFormat.MultiString;
        public const int DICTIONARY_CONTAINER = (int)AttributeFormat.ObjectContainer;
    }
}
