namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.Schema
{
	/// <summary>
	/// Crypto certificates center external module description.
	/// </summary>
	public static class ExternalModule
	{
		/// <summary>
		/// Crypto certificates center external module name.
		/// </summary>
		public const string Name = "CryptoCertificatesCenter";
	}
}
