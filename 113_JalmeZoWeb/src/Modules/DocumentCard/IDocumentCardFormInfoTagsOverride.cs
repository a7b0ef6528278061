namespace JalmeZo.Web.Modules.DocumentCard
{
    /// <summary>
    /// Defines tags that will by hidden in a form
    /// </summary>
    public interface IDocumentCardFormInfoTagsOverride 
    {
        /// <summary>
        /// List of tags that will not be shown in Document Card form and its subforms
        /// </summary>
        string[] PropertyTagsToHide { get; }
    }
}
