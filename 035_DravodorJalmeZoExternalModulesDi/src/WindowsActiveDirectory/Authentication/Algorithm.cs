/*
 * Windows authentication algorithm for the server. It reports a method named Windows and creates a
 * fresh Context bound to the given server site on each call.
 */
using System;
using FDAA = Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;


namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.WindowsActiveDirectory.Authentication
{
	internal class Algorithm : MarshalByRefObject, FDAA.IServerAlgorithm
	{
		#region IServerAlgorithm implementation
		public DSA.AuthMethod AuthMethod
		{
			get
			{
				return new DSA.AuthMethod("Windows", "Windows");
			}
		}

		public DSA.IContext CreateContext(FDAA.IServerAlgorithmSite serverSite)
		{
			return new Context(serverSite);
		}
		#endregion
	}
}
