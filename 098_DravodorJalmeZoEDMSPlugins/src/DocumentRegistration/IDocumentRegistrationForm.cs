namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
	/// <summary>
	/// Interface of registration form
	/// </summary>
	public interface IDocumentRegistrationForm
    {
		/// <summary>
		/// Occures when an existence of registration number condition is satisfied ...
		/// </summary>
		event DocumentRegisteredEventHandler DocumentRegistered;
    	
		/// <summary>
		/// Indicates what numerator alreadu chosen
		/// </summary>
		bool EnableNumerator
		{ set; }
	}
}
