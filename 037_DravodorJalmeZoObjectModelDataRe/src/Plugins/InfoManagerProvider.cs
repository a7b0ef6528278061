using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins
{
	/// <summary>
	/// Hands a session the form and command managers of this assembly for each category
	/// (the client and the administrator wizard set it on every session they open).
	/// </summary>
	public class InfoManagerProvider : IInfoManagerProvider
	{
		public IFormInfoManager CreateFormInfoManager(ICategoryDescriptionHolder categoryDescriptionHolder)
		{
			return new FormInfoManager(categoryDescriptionHolder);
		}

		public ICommandsExtInfoManager CreateCommandsInfoManager(ICategoryDescriptionHolder categoryDescriptionHolder)
		{
			return new CommandsManager(categoryDescriptionHolder);
		}
	}
}
