/*
 * Pluggable external-module loader with a priority. It validates URLs, loads or unloads modules
 * under a caller-chosen key, and connects to a module by that same key.
 */
using System;


namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Loaders
{
    internal interface ILoader : IDisposable
    {
        int Priority { get; }
        bool IsURLValid( string url );
        void Load( object key, string url );
        void Unload( object key );
        void UnloadAll();

        EXT.IExternalModule Connect( object key );
    }
}
