namespace Dravodor.DualServiceModel
{
    /// <summary>
    /// Console texts of the controller (the part came without its resource file; written from the callers).
    /// </summary>
    internal static class Resource
    {
        internal static string ServicesWillBeStartedInConsoleMode { get { return "The services are started in console mode."; } }

        internal static string ForStopCommand { get { return "Press ENTER on an empty line to stop the services."; } }

        internal static string ForGCCommand { get { return "Type GC and press ENTER to run the garbage collector."; } }

        /// <summary>Format: {0} the command name, {1} its title.</summary>
        internal static string ForExternalCommand { get { return "Type {0} and press ENTER: {1}"; } }

        internal static string StopCommandAcquired { get { return "Stop command received, stopping the services..."; } }

        internal static string GCCommandAcquired { get { return "GC command received, collecting garbage..."; } }

        internal static string UnableToStartProcessDueBadServices { get { return "Unable to start the process: every service must derive from ControllableService."; } }
    }
}
