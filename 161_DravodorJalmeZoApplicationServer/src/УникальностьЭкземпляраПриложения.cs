using System;
using System.Threading;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
    // ReSharper disable once InconsistentNaming
    internal static class УникальностьЭкземпляраПриложения
    {
        private static Mutex _Mutex;
        public static void Убедиться()
        {
			// ReSharper disable once InvertIf
			// ReSharper disable once JoinDeclarationAndInitializer
			if (_Mutex == null)
			{
				bool создан;
				// A named mutex is shared across processes; when it already exists another wizard
				// is running and start is refused. The handle is kept in a static field so it
				// lives until СнятьБлокировку.
				_Mutex = new Mutex(false, "{D0BEC262-C804-423d-A6D7-6EA385F0528D}", out создан);
				if (!создан)
                    throw new ApplicationException(Resource.String1);
            }
        }
		// ReSharper disable once InconsistentNaming
		public static void СнятьБлокировку()
		{
			Disposable.TryDisposeAndClear(ref _Mutex);
		}
    }
}
