using System;
using System.Reflection;
using System.Security;
using System.Security.Policy;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting
{
	/// <summary>
	/// Creates the script domain and its compiler lazily, on first use, under a lock on this
	/// object.
	/// </summary>
	public class AppDomainHolder
		: DisposableMarshalByRefObject
	{
		#region Init
		/// <summary>
		/// application domain in which is the script dll assembly lodaded
		/// </summary>
		private AppDomain _AppDomain;

		private AssemblyCompiler _AssemblyCompiler;
		
		public AssemblyCompiler AssemblyCompiler
		{
			get
			{
				lock (this)
				{
					if (_AssemblyCompiler == null)
					{
						// Reading Domain creates the domain, and that also sets _AssemblyCompiler.
						AppDomain dom = Domain; // this will call load / create assembly compiler object;
					}
					return _AssemblyCompiler;
				}
			}
		}

		/// <summary>
		/// The application domain in which the script are loaded.
		/// </summary>
		public AppDomain Domain
		{
			get
			{
				lock (this)
				{
					if (_AppDomain == null)
					{
						_CreateDomain();
					}

					return _AppDomain;
				}
			}
		}

		private string _Name;

		public AppDomainHolder(string name)
		{
			_Name = name;
		}
		#endregion

		private void _CreateDomain()
		{
			// Create an application domain to contain the scripts.
			AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;

			#region provide script dll assembly with additional data
			// The new domain can probe every subfolder of the application base.
			DomainSetup.SetupDomain(setup);
			#endregion
			// The new domain reuses the current domain's setup and a copy of its evidence.
			_AppDomain = AppDomain.CreateDomain(_Name, new Evidence(AppDomain.CurrentDomain.Evidence), setup);

			// Create an instance of an AssemblyCompiler object within the domain.
			// CreateInstanceAndUnwrap returns a transparent proxy to an
			// AssemblyCompiler object that remains valid until the program finishes
			// or the program releases the proxy.
			_AssemblyCompiler = (AssemblyCompiler) _AppDomain.CreateInstanceAndUnwrap(
				Assembly.GetExecutingAssembly().FullName,
				typeof(AssemblyCompiler).FullName);
		}

		public void TerminateDomain()
		{
			lock (this)
			{
				if (_AppDomain != null)
				{
					try
					{
						// A dispose failure across the boundary is ignored so the domain is still
						// unloaded.
						Disposable.TryDisposeAndClear<AssemblyCompiler>(ref _AssemblyCompiler);
					}
					catch
					{
						_AssemblyCompiler = null;
					}
					AppDomain.Unload(_AppDomain);

					_AppDomain = null;
				}
			}
		}

		#region Disposable members
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				TerminateDomain();
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
