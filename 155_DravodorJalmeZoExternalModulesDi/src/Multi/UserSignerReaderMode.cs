namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi
{
	/// <summary>
	/// Режим считывания информации о подписывателе
	/// </summary>
	public enum UserSignerReaderMode
	{
		/// <summary>
		/// Person requires SurName and CommonName. Organization requires only CommonName.
		/// </summary>
		Person,
		Organization
	}
}
