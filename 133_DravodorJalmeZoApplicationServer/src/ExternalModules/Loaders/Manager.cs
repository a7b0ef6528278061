/*
 * Keeps a list of module loaders and a map from each loaded module's key to the loader that loaded
 * it. The constructor builds a remote, a local and an embedded loader and sorts them by Priority.
 * A URL therefore goes to the first loader, in ascending priority order, that accepts it. Load
 * records the key only after the chosen loader succeeds, and Unload and Connect look the loader up
 * by key and delegate to it. Dispose disposes every loader and nulls the array, which is what
 * marks the manager as disposed.
 */
using System;
using System.Collections.Generic;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Loaders {
   class Manager: IDisposable {
      ILoader[] _Loaders;

      /// <summary>
      /// Keys are compared with Converters.OID.EqualityComparer rather than default equality.
      /// </summary>
      readonly Dictionary<DS.OID, ILoader> _LoadedModules = new Dictionary<DS.OID, ILoader>(Converters.OID.EqualityComparer.Instance);

      public Manager(
         IEqualityComparer<object> equalityComparer,
         ILocalModulesURLUpdater localModulesURLUpdater)
      {
         this._Loaders = new ILoader[] {
            new RemoteLoader(equalityComparer),
            new LocalLoader(equalityComparer, localModulesURLUpdater),
            new EmbeddedLoader(equalityComparer)};

         this._SortLoaders();
      }

      void _SortLoaders() {
         Array.Sort(
            this._Loaders,
            delegate(ILoader a, ILoader b) {
               // Ascending order: a loader with a smaller Priority value is asked first.
               // RemoteLoader returns 1000 and accepts any non-empty URL.
               return a.Priority - b.Priority;
            });
      }

      void _ValidateNotDisposed() {
         if (this._Loaders == null) {
            throw new ObjectDisposedException(typeof(Manager).Name);
         }
      }

      static void _ValidateURLArgument(string url) {
         if (url == null) {
            throw new ArgumentNullException("url");
         }
      }

      public void UnloadAll() {
         this._ValidateNotDisposed();

         // Every loader unloads before the map is cleared, so the keys stay mapped if a loader
         // throws.
         lock (this._Loaders) {
            foreach (ILoader loader in this._Loaders) {
               loader.UnloadAll();
            }
         }

         lock (this._LoadedModules) {
            this._LoadedModules.Clear();
         }
      }

      public ILoader FindLoaderForURL(string url) {
         _ValidateURLArgument(url);
         this._ValidateNotDisposed();

         foreach (ILoader loader in this._Loaders) {
            if (loader.IsURLValid(url)) {
               return loader;
            }
         }

         // Reached only when no loader accepts the URL.
         throw new ApplicationException(string.Format(Resource.UnavailableFindLoader, url));
      }

      public void Load(DS.OID key, string url) {
         _ValidateURLArgument(url);
         this._ValidateNotDisposed();

         lock (this._LoadedModules) {
            // A key can be loaded only once. A second Load with an equal key throws before any
            // loader is asked.
            if (this._LoadedModules.ContainsKey(key)) {
               throw new InvalidOperationException(Resource.ExternalModuleStartedAlready);
            }
         }

         ILoader loader = this.FindLoaderForURL(url);

         try {
            loader.Load(key, url);
         } catch (Exception ex) {
            // Wraps the loader's failure with the URL and message. The key is not recorded, so
            // Load can be tried again.
            throw new ApplicationException(string.Format(Resource.ExtermoduleStartError, url, ex.Message), ex);
         }

         lock (this._LoadedModules) {
            this._LoadedModules.Add(key, loader);
         }
      }

      public void Unload(DS.OID key) {
         ILoader loader;

         lock (this._LoadedModules) {
            // The indexer throws KeyNotFoundException for a key never loaded or already unloaded.
            // The key is removed only after the loader's Unload returns, so a failing Unload
            // leaves it mapped.
            loader = this._LoadedModules[key];
         }

         loader.Unload(key);

         lock (this._LoadedModules) {
            this._LoadedModules.Remove(key);
         }
      }

      public EXT.IExternalModule Connect(DS.OID key) {
         ILoader loader;

         lock (this._LoadedModules) {
            // Same lookup as in Unload. The connection comes from the loader that loaded the key.
            loader = this._LoadedModules[key];
         }

         return loader.Connect(key);
      }

      public bool IsURLValid(string url) {
         foreach (ILoader loader in this._Loaders) {
            if (loader.IsURLValid(url)) {
               return true;
            }
         }

         return false;
      }

      public void Dispose() {
         if (this._Loaders != null) {
            foreach (ILoader loader in this._Loaders) {
               loader.Dispose();
            }

            // With the array null, later calls that run _ValidateNotDisposed throw
            // ObjectDisposedException, and a second Dispose does nothing.
            this._Loaders = null;
         }
      }
   }
}
