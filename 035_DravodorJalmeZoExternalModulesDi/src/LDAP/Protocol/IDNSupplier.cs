namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol
{
	/// <summary>
	/// Entry that have the distinguished name can be described distinguished names providers.
	/// </summary>
	public interface IDNSupplier
	{
		#region Properties

		/// <summary>
		/// Distinguished name of the entry.
		/// </summary>
		LDAPDN DN { get; }

		#endregion
	}
}
