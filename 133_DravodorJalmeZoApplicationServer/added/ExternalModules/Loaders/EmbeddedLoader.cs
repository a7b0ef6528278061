using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Loaders
{
	/// <summary>
	/// Runs a module inside the server process: "embedded:Module.dll?type=Namespace.Type" loads
	/// the assembly and creates the type (or, without a type parameter, the only public class of
	/// the assembly that is an EXT.IExternalModule) through its parameterless constructor.
	/// </summary>
	class EmbeddedLoader : ILoader
	{
		internal const string Scheme = "embedded";

		Dictionary<object, EXT.IExternalModule> _LoadedModules;

		public EmbeddedLoader(IEqualityComparer<object> equalityComparer)
		{
			_LoadedModules = new Dictionary<object, EXT.IExternalModule>(equalityComparer);
		}

		void _ValidateNotDisposed()
		{
			if (_LoadedModules == null)
				throw new ObjectDisposedException(typeof(EmbeddedLoader).Name);
		}

		public int Priority
		{
			get { return 10; }
		}

		public bool IsURLValid(string url)
		{
			return LoaderURL.HasScheme(url, Scheme);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void Load(object key, string url)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			_ValidateNotDisposed();
			LoaderURL parsed = LoaderURL.Parse(url, Scheme);
			if (string.IsNullOrEmpty(parsed.Path))
				throw new ArgumentException(string.Format(Resource.URLBuilInServiceFormatInvalid, url), "url");
			if (!File.Exists(parsed.FullPath))
				throw new FileNotFoundException(string.Format(Resource.AssemblyNotFound, parsed.FullPath), parsed.FullPath);

			Assembly assembly = Assembly.LoadFrom(parsed.FullPath);
			Type moduleType = _FindModuleType(assembly, parsed);
			if (moduleType.GetConstructor(Type.EmptyTypes) == null)
				throw new InvalidOperationException(string.Format(Resource.AssemblyTypeWithoutEmptyConstructor, moduleType.FullName));

			_LoadedModules.Add(key, (EXT.IExternalModule)Activator.CreateInstance(moduleType));
		}

		static Type _FindModuleType(Assembly assembly, LoaderURL parsed)
		{
			string typeName;
			if (parsed.Parameters.TryGetValue("type", out typeName))
			{
				Type type = assembly.GetType(typeName, false);
				if (type == null)
					throw new TypeLoadException(string.Format(Resource.AssemblyInvalidPointed, typeName, assembly.FullName));
				if (!typeof(EXT.IExternalModule).IsAssignableFrom(type))
					throw new InvalidCastException(string.Format(Resource.AssemblyTypeMissmatch, typeName));
				return type;
			}
			Type found = null;
			foreach (Type type in assembly.GetExportedTypes())
			{
				if (type.IsClass && !type.IsAbstract && typeof(EXT.IExternalModule).IsAssignableFrom(type))
				{
					if (found != null)
						throw new InvalidOperationException(string.Format(Resource.AssemblyTypeMissmatch, assembly.FullName));
					found = type;
				}
			}
			if (found == null)
				throw new TypeLoadException(string.Format(Resource.AssemblyNotContainTypeExternalModuleInterface, assembly.FullName));
			return found;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void Unload(object key)
		{
			_ValidateNotDisposed();
			EXT.IExternalModule module;
			if (!_LoadedModules.TryGetValue(key, out module))
				throw new ArgumentException("Module was not loaded.");
			_LoadedModules.Remove(key);
			IDisposable disposable = module as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void UnloadAll()
		{
			_ValidateNotDisposed();
			foreach (object key in new List<object>(_LoadedModules.Keys))
				Unload(key);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public EXT.IExternalModule Connect(object key)
		{
			_ValidateNotDisposed();
			return _LoadedModules[key];
		}

		public void Dispose()
		{
			if (_LoadedModules != null)
			{
				UnloadAll();
				_LoadedModules = null;
			}
		}
	}
}
