/*
 * Loader that accepts any non-empty URL and treats it as a .NET Remoting endpoint. Load only
 * records the URL under the key, and no connection is made until Connect. Connect creates the
 * remoting proxy once per key, caches it next to the URL and calls Ping on it on every call. The
 * synchronized methods and the lock in Connect all lock the instance, so map lookups and changes
 * happen under that one lock.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Loaders {
   class RemoteLoader: ILoader {
      /// <summary>
      /// Entry for one key: the fixed URL plus the proxy, which stays null until the first Connect.
      /// </summary>
      class URLAndExternalModuleInterface {
         public readonly string URL;
         public EXT.IExternalModule ExternalModule;

         public URLAndExternalModuleInterface(string url) {
            this.URL = url;
         }

         /// <summary>
         /// Lets Load store a plain URL string as a new entry.
         /// </summary>
         public static implicit operator URLAndExternalModuleInterface(string url) {
            return new URLAndExternalModuleInterface(url);
         }
      }

      Dictionary<object, URLAndExternalModuleInterface> _LoadedModules;

      public RemoteLoader(IEqualityComparer<object> equalityComparer) {
         this._LoadedModules = new Dictionary<object, URLAndExternalModuleInterface>(
            equalityComparer);
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
      void _ValidateNotDisposed() {
         if(this._LoadedModules == null) {
            throw new ObjectDisposedException(typeof(RemoteLoader).Name);
         }
      }

      static void _ValidateKeyArgument(object key) {
         if (key == null) {
            throw new ArgumentNullException("key");
         }
      }
      
      static void _ValidateURLArgument(string url) {
         if (url == null) {
            throw new ArgumentNullException("url");
         }
      }

      /// <summary>
      /// Manager sorts loaders by ascending Priority, so this loader is asked after any loader with
      /// a smaller value.
      /// </summary>
      public int Priority {
         get {
            return 1000;
         }
      }

      /// <summary>
      /// Only null and empty strings are rejected; the URL syntax is not checked.
      /// </summary>
      public bool IsURLValid(string url) {
         return !string.IsNullOrEmpty(url);
      }

      #region ILoader Members

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      public void Load(object key, string url) {
         _ValidateKeyArgument(key);
         _ValidateURLArgument(url);
         this._ValidateNotDisposed();

         // Dictionary.Add throws ArgumentException when the key is already present.
         this._LoadedModules.Add(key, url);
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      public void Unload(object key) {
         _ValidateKeyArgument(key);
         this._ValidateNotDisposed();

         // Removing the entry also drops its cached proxy.
         if (!this._LoadedModules.Remove(key)) {
            throw new ArgumentException("Module was not loaded.");
         }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      public void UnloadAll() {
         this._ValidateNotDisposed();

         this._LoadedModules.Clear();
      }

      public EXT.IExternalModule Connect(object key) {
         _ValidateKeyArgument(key);
         this._ValidateNotDisposed();

         URLAndExternalModuleInterface loadedModuleInterface;
         lock (this) {
            // The indexer throws KeyNotFoundException for a key that was not loaded.
            loadedModuleInterface = this._LoadedModules[key];
         } 

         EXT.IExternalModule externalModuleRemote;
         // Locking the entry makes concurrent first calls for one key create a single proxy, while
         // calls for other keys do not wait.
         lock (loadedModuleInterface) {
            externalModuleRemote = loadedModuleInterface.ExternalModule
               ?? (loadedModuleInterface.ExternalModule = (EXT.IExternalModule)RemotingServices.Connect(
                     typeof(EXT.IExternalModule),
                     loadedModuleInterface.URL));
         }

         ((FD.IPingable)externalModuleRemote).Ping();

         // An exception from the Ping call propagates before this return. The proxy stays cached
         // for the next Connect either way.
         return externalModuleRemote;
      }

      #endregion

      #region IDisposable Members

      /// <summary>
      /// UnloadAll clears the entries before the map is nulled. After that, every method that
      /// validates throws ObjectDisposedException, and a second Dispose does nothing.
      /// </summary>
      public void Dispose() {
         if (this._LoadedModules != null) {
            this.UnloadAll();
            this._LoadedModules = null;
         }
      }

      #endregion
   }
}
