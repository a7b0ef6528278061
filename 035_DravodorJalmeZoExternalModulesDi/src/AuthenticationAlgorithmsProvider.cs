/*
 * Supplies the server's authentication algorithms. Each read of ServerAlgorithms builds a fresh
 * one-element array holding a new Windows directory algorithm.
 */
using FDA = Dravodor.JalmeZo.ApplicationServer;
using FDAA = Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
using FDAI = Dravodor.JalmeZo.ApplicationServer.Implementation;


namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration
{
	internal class AuthenticationAlgorithmsProvider : FDAI.XInterface, FDAA.IServerAlgorithmsProvider
	{
		public FDAA.IServerAlgorithm[] ServerAlgorithms
		{
			get
			{
				return new FDAA.IServerAlgorithm[] {
					new WindowsActiveDirectory.Authentication.Algorithm()
				};
			}
		}
	}
}
