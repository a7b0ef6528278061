namespace JalmeZo.Web.Modules.DocumentCard
{
    /// <summary>
    /// A document card partial shown in the card's lite (preview bar) area: DocumentCardHelper keeps it out
    /// of the top/center/bottom lists and the card renders it before or after itself, as the web client's
    /// LiteModePosition setting says.
    /// </summary>
    public interface ILiteViewPartialDocumentCardInfo : IPartialDocumentCardInfo
    {
    }
}
