/*
 * A base plugin manager contract that exposes the category it works in.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins
{
  public interface IPluginManagerBase
  {
    Data.ICategoryDescriptionHolder CategoryContext { get; }
  }
}
