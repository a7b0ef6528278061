/*
 * Subscribers to OriginSupplied receive a single origin string through the OriginSuppliedHandler
 * delegate declared here.
 */
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.ControllableSession
{
    internal delegate void OriginSuppliedHandler(string origin);

    internal interface IOriginSupplier
    {
        event OriginSuppliedHandler OriginSupplied;
    }
}
