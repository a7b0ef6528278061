/*
 * Exposes the MobileID algorithm to the application server, which obtains this provider through
 * ServerSession.GetInterface.
 */
namespace Dravodor.JalmeZo.ExternalModules.MobileID
{
    class AuthenticationAlgorithmsProvider : 
        Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface,
        Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.IServerAlgorithmsProvider
    {
        #region IServerAlgorithmsProvider Members

        public Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.IServerAlgorithm[] ServerAlgorithms
        {
            get
            {
                // A new array holding a new Algorithm is built on every read, so two reads never
                // return the same instances.
                return new Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.IServerAlgorithm[]
                {
                    new Authentication.Algorithm()
                };
            }
        }

        #endregion
    }
}
