namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentRegistration
{
	/// <summary>
	/// Raised after a document has been registered.
	/// </summary>
	public delegate void DocumentRegisteredEventHandler( object sender, RegistrationEventArgs e );
}
