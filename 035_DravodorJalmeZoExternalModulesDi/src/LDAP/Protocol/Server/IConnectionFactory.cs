/*
 * Factory whose CreateConnection returns a new IConnection for handling an LDAP client.
 */
namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Server
{
    /// <summary>
    /// LDAP-connections factory.
    /// </summary>
	public interface IConnectionFactory
	{
		IConnection CreateConnection();
	}
}
