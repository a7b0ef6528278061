namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentRegistration
{
	/// <summary>
	/// Raised before a registration is saved; a handler sets e.Cancel to reject the number.
	/// </summary>
	public delegate void ValidateRegNumberEventHandler( object sender, RegistrationEventArgs e );
}
