namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentRegistration
{
	/// <summary>
	/// The registration-record form that DocumentRegistrationContainerForm opens; the container
	/// passes its DocumentRegistered subscribers on to it.
	/// </summary>
	public interface IDocumentRegistrationForm
	{
		/// <summary>
		/// Raised after the registration record has been saved.
		/// </summary>
		event DocumentRegisteredEventHandler DocumentRegistered;
	}
}
