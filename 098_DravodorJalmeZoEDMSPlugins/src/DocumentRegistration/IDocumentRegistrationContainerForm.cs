using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
	/// <summary>
	/// Container-form interface for document registration
	/// </summary>
	public interface IDocumentRegistrationContainerForm
	{
		/// <summary>
		/// Register document which opened in current container-form
		/// </summary>
        RegistrationInfo RegisterDocument();
	}
}
