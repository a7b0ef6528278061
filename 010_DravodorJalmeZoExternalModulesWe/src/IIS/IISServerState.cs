/*
 * Lifecycle states of the IIS-hosted server, including two transitional states.
 */
namespace Dravodor.JalmeZo.ExternalModules.WebXsp.IIS
{
    public enum IISServerState
    {
        Started,
        Starting,
        Stopped,
        Stopping
    }
}
