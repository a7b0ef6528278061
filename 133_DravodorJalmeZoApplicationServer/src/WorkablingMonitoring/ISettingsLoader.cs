/*
 * Disposable loader that returns settings and is told when they change.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    internal interface ISettingsLoader : IDisposable
    {
        ISettings Load();
        void SettingsChanged();
    }
}
