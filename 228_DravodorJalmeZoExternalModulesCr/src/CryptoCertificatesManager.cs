/*
 * Per-session front end handed to callers. It keeps the requesting session and forwards lookup and
 * registration to the single module-wide internal manager, so every session shares one certificate
 * cache and one revocation state.
 */
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter
{
    class CryptoCertificatesManager : Dravodor.TemplateLibrary.DisposableMarshalByRefObject, ICryptoCertificatesManager
    {
        ISession _UserSession;
        CryptoCertificatesManagerSyderio _InternalManager;
        
        public CryptoCertificatesManager(CryptoCertificatesManagerSyderio internalManager, ISession userSession)
        {
            _UserSession = userSession;
            _InternalManager = internalManager;
        }

        public void FindCertificates(string[] addresses, out byte[][][] sertificates)
        {
            _InternalManager.FindCertificates(addresses,out sertificates);
        }

        public bool RegisterCertificate(byte[] sertificate, bool overwriteExisting)
        {
            return _InternalManager.RegisterCertificate(sertificate, overwriteExisting);
        }
    }
}
