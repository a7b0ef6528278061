using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic
{
    using Implementation = ApplicationServer.ExternalModules.Implementation;

    /// <summary>
    /// The constructor is private, so only Main creates an instance.
    /// </summary>
    class Program : Implementation.MainClass
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Program"/>.
        /// </summary>
        private Program()
        {
            // Set in the constructor so the trace source is in place before EntryPoint runs.
            this.TraceSource = (TraceSource)TraceSources.Main.Instance;
        }

        /// <summary>
        /// Создает экземпляр класса <see cref="EXT.IExternalModule"/>.
        /// </summary>
        /// <returns>Созданный экземпляр класса.</returns>
        protected override EXT.IExternalModule CreateExternalModule()
        {
            // Each call builds a new ExternalModule; the base class decides when to call it.
            return new ExternalModule();
        }

        /// <summary>
        /// Main
        /// </summary>
        static int Main(string[] args)
        {
            // The value EntryPoint returns becomes the process exit code.
            return new Program().EntryPoint(args);
        }
    }
}
