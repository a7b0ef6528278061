namespace Dravodor.DualServiceModel
{
    /// <summary>
    /// An interface for a service supporting additional commands.
    /// </summary>
    public interface ICommandSupplier
    {
        /// <summary>
        /// The commands supported by the service.
        /// </summary>
        ICommand[] Commands
        {
            // Read once, when the controller is built; commands added later are not seen.
            get;
        }
    }
}
