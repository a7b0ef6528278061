/*
 * Results of checking the HTTPS certificate: usable, missing, wrong password, otherwise faulty.
 */
namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Xsp
{
    public enum HTTPSCertificateState
    {
        OK,
        FileNotExist,
        InvalidPassword,
        CertificateError
    }
}
