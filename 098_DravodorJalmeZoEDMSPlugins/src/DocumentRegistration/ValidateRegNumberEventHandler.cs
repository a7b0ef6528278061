namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
	/// <summary>
	/// Callback by the validation of registration number.
	/// </summary>
	/// <param name="sender">Parent object</param>
	/// <param name="e">Validation parameter</param>
	public delegate void ValidateRegNumberEventHandler(object sender, RegistrationEventArgs e);
}
