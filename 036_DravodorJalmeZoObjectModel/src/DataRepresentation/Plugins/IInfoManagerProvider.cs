/*
 * A factory that makes form and command info managers bound to a given category description
 * holder.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins
{
  public interface IInfoManagerProvider
  {
    Forms.IFormInfoManager CreateFormInfoManager(Data.ICategoryDescriptionHolder categoryDescriptionHolder);
    Commands.ICommandsExtInfoManager CreateCommandsInfoManager(Data.ICategoryDescriptionHolder categoryDescriptionHolder);
  }
}
