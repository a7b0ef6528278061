/*
 * A plugin manager that lists command extension infos, each able to create its extension, and can
 * widen the listing to parent categories.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands
{
  public interface ICommandsInfo
  {
    IActionInfo[] ActionInfos { get; }
  }

  /// <summary>
  /// Combines extension metadata with action infos and a factory method for the extension itself.
  /// </summary>
  public interface ICommandsExtensionInfo : IExtensionContextInfo, ICommandsInfo
  {
    ICommandsExtension Create();
  }

  public interface ICommandsExtInfoManager : IPluginManagerBase
  {
    /// <summary>
    /// Returns Category Names of the Category Context
    /// </summary>
    string[] GetExtensionsCategoryNames(bool includeParentCategories);
    ICommandsExtensionInfo[] GetCommandsExtensionInfos(bool includeParentCategories);
  }
}
