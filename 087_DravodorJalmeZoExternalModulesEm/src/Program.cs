using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications
{
    /// <summary>
    /// This is the process entry point that hosts the module through MainClass.
    /// </summary>
    class Program : MainClass
    {
        //
        //	Конструктор
        //
        private Program()
        {
            // The trace source is set before EntryPoint runs, so start-up is logged to the
            // module's source.
            base.TraceSource = TraceSources.Main.Instance;
        }

		//
		//	Создание объекта внешнего модуля
		//
        protected override EXT.IExternalModule CreateExternalModule()
        {
            return new ExternalModule();
        }

		//
		//	Точка входа
		//
        static int Main(string[] args)
        {
            // The return value of EntryPoint becomes the process exit code.
            return new Program().EntryPoint(args);
        }
    }
}
