/*
 * Registers MobileID as a server authentication algorithm. It reports its method identity and
 * creates a new Context bound to the given server site for each authentication.
 */
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
using System;

namespace Dravodor.JalmeZo.ExternalModules.MobileID.Authentication
{
    class Algorithm : MarshalByRefObject, IServerAlgorithm
    {
        public const string MobileID = "MobileID";

        #region IServerAlgorithm Members

        public DSA.AuthMethod AuthMethod
        {
            get
            {
                // Both arguments carry the same MobileID constant.
                return new DSA.AuthMethod(Algorithm.MobileID, Algorithm.MobileID);
            }
        }

        public DSA.IContext CreateContext(IServerAlgorithmSite serverSite)
        {
            return new Context(serverSite);
        }

        #endregion
    }
}
