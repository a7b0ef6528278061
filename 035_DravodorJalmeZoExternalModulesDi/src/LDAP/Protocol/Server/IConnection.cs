using System;
using System.Net.Sockets;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Server
{
	/// <summary>
	/// Describes connection with the client.
	/// </summary>
	public interface IConnection : ILogic, IDisposable
	{
		#region Methods

		/// <summary>
		/// Establishes connection with LDAP-client and links with object implementing <see cref="ILogic"/> interface.
		/// </summary>
		/// <param name="tcpClient">TCP-client.</param>
		void Handle(TcpClient tcpClient);

		#endregion
	}
}
