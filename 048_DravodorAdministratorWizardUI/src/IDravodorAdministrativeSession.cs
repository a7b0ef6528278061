using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.BusinessLogic;

namespace Dravodor.AdministratorWizard
{
	/// <summary>
	/// The administrator's session as the console's pages use it (DravodorAdministrativeSessionHolder):
	/// the object-model session, the business-logic module and a form manager.
	/// </summary>
	public interface IDravodorAdministrativeSession
	{
		IJalmeZoSession JalmeZoSession { get; }

		IBusinessLogic2 BusinessLogic { get; }

		IFormManager FormManager { get; }
	}
}
