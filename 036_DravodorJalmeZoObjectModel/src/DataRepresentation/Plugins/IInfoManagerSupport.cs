/*
 * Exposes the form and command info managers of the implementing object.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins
{
  public interface IInfoManagerSupport
  {
    Forms.IFormInfoManager FormInfoManager { get; }
    Commands.ICommandsExtInfoManager CommandsInfoManager { get; }
  }
}
