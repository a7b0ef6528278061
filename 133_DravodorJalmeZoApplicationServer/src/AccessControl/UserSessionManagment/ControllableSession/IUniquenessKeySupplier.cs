/*
 * Exposes one read-only string key; nothing here constrains its format or nullness.
 */
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.ControllableSession
{
    internal interface IUniquenessKeySupplier
    {
        string UniquenessKey { get; }
    }
}
