using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.Modules.DocumentCard
{
    /// <summary>
    /// A partial form of the document card: the object page's ViewManager and RenderFormInfo skip it,
    /// the document card renders it itself.
    /// </summary>
    public interface IPartialDocumentCardInfo : IPartialFormInfo
    {
    }
}
