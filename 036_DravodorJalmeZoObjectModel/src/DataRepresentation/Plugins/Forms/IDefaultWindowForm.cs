/*
 * A window form that also exposes its inplace form collection container.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
  public interface IDefaultWindowForm : IWindowForm
  {
    IInplaceFormCollectionContainer InplaceFormCollectionContainer { get; }
  }
}
