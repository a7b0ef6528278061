using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature
{
    /// <summary>
    /// Main class.
    /// </summary>
    sealed class Program : ApplicationServer.ExternalModules.Implementation.MainClass
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        private Program()
        {
            // The trace source must be set before EntryPoint runs, so that the base class logs
            // through the module's own source.
            TraceSource = TraceSources.Main.Instance;
        }

        /// <summary>
        /// This adds nothing yet. It is the hook for start-up work that must follow the base
        /// initialisation.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static int Main(string[] args)
        {
            // The process exit code is whatever the base EntryPoint returns for these arguments.
            return (new Program().EntryPoint(args));
        }

        /// <summary>
        /// Implementation of <see cref="ApplicationServer.ExternalModules.Implementation.MainClass.CreateExternalModule">MainClass.CreateExternalModule</see> abstract method.
        /// </summary>
        /// <returns>newly created external module object in the form of the <see cref="EXT.IExternalModule">EXT.IExternalModule</see> interface.</returns>
        protected override EXT.IExternalModule CreateExternalModule()
        {
            // A new module is built per call. The ExternalModule constructor sets the culture and
            // writes the start-up trace.
            return new ExternalModule();
        }
    }
}
