namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
	/// <summary>
	/// Incompleted Registration Number callback
	/// </summary>
	/// <param name="sender">object-sender</param>
	/// <param name="e">RegistrationEventArgs e</param>
	public delegate void DocumentRegisteredEventHandler(object sender, RegistrationEventArgs e);
}
