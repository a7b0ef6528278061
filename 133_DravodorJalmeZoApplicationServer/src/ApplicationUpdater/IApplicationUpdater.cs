/*
 * Pairs a factory property with an internal updater that is disposable and must be initialized
 * with folder names.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater
{
    internal interface IApplicationUpdaterFactory
    {
        IApplicationUpdaterInternal ApplicationUpdater { get; }
    }

    internal interface IApplicationUpdaterInternal : IApplicationUpdater, IDisposable
    {
        /// <summary>
        /// The folder names arrive as a string array.
        /// </summary>
        void Initialize(string[] additComponentsFolderNames);
    }
}
