using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

namespace Dravodor.JalmeZo.VelveLin.Events
{
    /// <summary>
    /// The events publisher and subscribers manager for this module
    /// </summary>
    internal class Manager : ApplicationServer.Utilities.Events.Manager, System.IDisposable
    {
        /// <summary>
        /// Passes the module's display name and shared trace source to the base events manager.
        /// </summary>
        internal Manager(SessionHolder serverSessionHolder)
            : base(serverSessionHolder, "GalviNor transport", TraceSources.Main.Instance)
        {
        }
    }
}
