/*
 * Metadata of a plugin extension: icon, unique and display names, description, categories, and the
 * attribute names of a given category.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins
{
  public interface IExtensionContextInfo
  {
    System.Drawing.Image Icon { get; }
    string UniqueName { get; }
    string Name { get; }
    string Description { get; }

    string[] CategoryNames { get; }
    string[] GetCategoryAttributeNames(string categoryName);
  }
}
