/*
 * Bind authentication codes: Simple is 0 and SASL is 3, matching LDAP's tags.
 */
namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol
{
	public static class AuthenticationMethods
	{
		#region Constants

		public const int Simple = 0;

		public const int SASL = 3;

		#endregion
	}
}
