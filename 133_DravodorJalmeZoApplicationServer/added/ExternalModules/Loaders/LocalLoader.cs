using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Loaders
{
	/// <summary>
	/// Runs a module as a process of its own on the server machine:
	/// "local:Module\Module.exe?url=tcp://localhost:9010/Module" starts the executable (which
	/// publishes the module at the url, see ExternalModules.Implementation.MainClass) and connects to
	/// it there. Unloading writes a line to the process's input, which ends MainClass, and kills
	/// the process if it has not ended in time.
	/// </summary>
	class LocalLoader : ILoader
	{
		internal const string Scheme = "local";

		static readonly TimeSpan _StartTimeout = TimeSpan.FromSeconds(60);
		static readonly TimeSpan _StopTimeout = TimeSpan.FromSeconds(30);

		class LocalModule
		{
			public string URL;
			public Process Process;
			public EXT.IExternalModule ExternalModule;
		}

		Dictionary<object, LocalModule> _LoadedModules;

		/// <summary>
		/// The updater of stored module locations is not needed here: the url a module listens at
		/// is part of its connection string.
		/// </summary>
		public LocalLoader(IEqualityComparer<object> equalityComparer, ILocalModulesURLUpdater localModulesURLUpdater)
		{
			_LoadedModules = new Dictionary<object, LocalModule>(equalityComparer);
		}

		void _ValidateNotDisposed()
		{
			if (_LoadedModules == null)
				throw new ObjectDisposedException(typeof(LocalLoader).Name);
		}

		public int Priority
		{
			get { return 20; }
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
			string remotingURL;
			if (string.IsNullOrEmpty(parsed.Path) || !parsed.Parameters.TryGetValue("url", out remotingURL) || string.IsNullOrEmpty(remotingURL))
				throw new ArgumentException(string.Format(Resource.URLLocalServiceFormatInvalid, url), "url");
			if (!File.Exists(parsed.FullPath))
				throw new FileNotFoundException(string.Format(Resource.LocalExternalModuleStartError, parsed.FullPath), parsed.FullPath);

			TraceSource.Instance.TraceInformation(string.Format(Resource.ExternalModuleLaunching, parsed.FullPath));
			var startInfo = new ProcessStartInfo(parsed.FullPath)
			{
				WorkingDirectory = Path.GetDirectoryName(parsed.FullPath),
				UseShellExecute = false,
				RedirectStandardInput = true,
				CreateNoWindow = true
			};
			_LoadedModules.Add(key, new LocalModule { URL = remotingURL, Process = Process.Start(startInfo) });
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void Unload(object key)
		{
			_ValidateNotDisposed();
			LocalModule module;
			if (!_LoadedModules.TryGetValue(key, out module))
				throw new ArgumentException("Module was not loaded.");
			_LoadedModules.Remove(key);
			_StopProcess(module.Process);
		}

		static void _StopProcess(Process process)
		{
			using (process)
			{
				if (process.HasExited)
					return;
				try
				{
					process.StandardInput.WriteLine();
					process.StandardInput.Flush();
				}
				catch (IOException)
				{
					// The process has closed its input; it is killed below if still running.
				}
				if (!process.WaitForExit((int)_StopTimeout.TotalMilliseconds))
				{
					process.Kill();
					process.WaitForExit();
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void UnloadAll()
		{
			_ValidateNotDisposed();
			foreach (object key in new List<object>(_LoadedModules.Keys))
				Unload(key);
		}

		/// <summary>
		/// The process needs some time to publish the module, so the ping is repeated until it
		/// answers, the process ends or the start timeout passes.
		/// </summary>
		public EXT.IExternalModule Connect(object key)
		{
			LocalModule module;
			lock (this)
			{
				_ValidateNotDisposed();
				module = _LoadedModules[key];
			}

			lock (module)
			{
				if (module.ExternalModule == null)
					module.ExternalModule = (EXT.IExternalModule)RemotingServices.Connect(typeof(EXT.IExternalModule), module.URL);
			}

			DateTime deadline = DateTime.Now + _StartTimeout;
			while (true)
			{
				try
				{
					module.ExternalModule.Ping();
					return module.ExternalModule;
				}
				catch (Exception)
				{
					if (module.Process.HasExited || DateTime.Now > deadline)
						throw;
					Thread.Sleep(500);
				}
			}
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
