/*
 * Hosts the History external module and gathers event analyzer plugins for it. The constructor
 * activates assembly version inheritance, logs the start and then scans a Plugins folder next to
 * this assembly. Each `IEventAnalyzerProvider` it can create is added to one static list, which
 * all instances share and which `EventAnalyzerProviders` exposes as a copy. For each user session
 * the module builds a `ServerSession` and runs a license check. It advertises `IModuleLicensing`
 * as its only supported interface name, the same name that `ServerSession.GetInterface` answers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using EXT;


using MarshalByRefObject = System.MarshalByRefObject;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ExternalModules.History.Interfaces;

namespace Dravodor.JalmeZo.ExternalModules.History
{
	/// <summary>
	/// Реализация <see cref="IExternalModule"/>.
	/// В основном функциональность обеспечивает базовый класс <see cref="ExternalModuleBase"/>.
	/// </summary>
	public class ExternalModule : ExternalModuleBase, ISupportedInterfaceNamesProvider
	{
		internal const string Name = "History";

		/// <summary>
		/// Returns a fresh array from `ToArray`, so callers cannot change the shared static list;
		/// only `_LoadPlugins` adds to it.
		/// </summary>
		public static IEventAnalyzerProvider[] EventAnalyzerProviders
		{
			get { return _EventAnalyzerProviders.ToArray(); }
		}

		public ExternalModule()
			: base(TraceSources.History.Instance, "JalmeZo/History")
		{
			AssembliesVersionInheritance.Activate();

			TraceSources.History.Instance.TraceInformation(Dravodor.JalmeZo.ExternalModules.History.Properties.Resource.HistoryStarted, EventFormatter.Time);

			// Plugins are loaded inside the constructor, so the provider list is filled once the
			// first module instance exists.
			_LoadPlugins();

            TraceSources.History.Instance.TraceInformation("_LoadPlugins done");
		}

		/// <summary>
		/// Освобождение ресурсов внешнего модуля.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The base class is disposed first; the finish message is logged only after that
			// returns.
			base.Dispose( disposing );

			TraceSources.History.Instance.TraceInformation(Properties.Resource.HistoryFinished, EventFormatter.Time);
		}

		/// <summary>
		/// Создать серверную сессию.
		/// </summary>
		/// <param name="internalSession">Серверная сессия.</param>
		/// <param name="locationString">Строка, адресующая серверный модуль.</param>
		/// <returns>Серверная сессия.</returns>
		protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
		{
			// The `as` cast gives the validator null when the session does not implement
			// `ISession`. `Check` runs after the `ServerSession` constructor has finished, and if
			// it throws, no session is returned.
			LicenseValidator v = new LicenseValidator(internalSession as ISession);
			ServerSession ss = new ServerSession( internalSession, locationString );
			v.Check();

			return ss;
		}

		#region ISupportedInterfaceNamesProvider Members

		/// <summary>
		/// Exactly one name is returned, and `ServerSession.GetInterface` compares against that
		/// same full name.
		/// </summary>
		public string[] SupportedInterfaceNames
		{
			get
			{
				return new string[] { typeof ( IModuleLicensing ).FullName };
			}
		}

		#endregion

		private void _LoadPlugins()
		{
			// The folder is resolved from the file location of this module's own assembly, not
			// from the current directory.
			string plugins = Path.Combine( Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ), "Plugins" );
			if ( !Directory.Exists( plugins ) )
			{
				return;
			}


			// `AllDirectories` makes the search include every subfolder of Plugins.
			string[] assembliesToLoad = Directory.GetFiles( plugins, "*.dll", SearchOption.AllDirectories );
			if ( assembliesToLoad == null || assembliesToLoad.Length == 0 )
			{
				return;
			}

		    // The dictionary acts as a set of simple names of assemblies already in the AppDomain;
		    // its values are always null.
		    Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            Dictionary<string, object> AssembliesAsDictionary = new Dictionary<string, object>();

            foreach (Assembly assembly in loadedAssemblies)
            {
                AssembliesAsDictionary[assembly.GetName().Name] = null;
            }

			for ( int i = 0; i < assembliesToLoad.Length; i++ )
			{
				// The third argument makes the comparison ignore case, so "FOO.DLL" also passes.
				if ( String.Compare( Path.GetExtension( assembliesToLoad[i] ), ".dll", true ) == 0)
				{
					string strCurrentPath = assembliesToLoad[i];

					// The substring may appear anywhere in the full path. For example,
					// Plugins\x64\Foo.dll or Plugins\FooAnyCPU.dll is only logged as client-side
					// and is never loaded.
					if ( strCurrentPath.Contains( "AnyCPU" ) || strCurrentPath.Contains( "x86" ) || strCurrentPath.Contains( "x64" ) )
					{
						string strMsg = String.Format( "History plugin: {0} is a client-side part, and will be used by client", strCurrentPath );

						TraceSources.History.Instance.TraceInformation(strMsg);
					}
					else
					{
						Assembly assembly = null;

						try
						{
							// The file name without extension is compared with assembly simple
							// names using the default case-sensitive comparer. For example,
							// Foo.dll is skipped when an assembly named "Foo" is already loaded.
							if(AssembliesAsDictionary.ContainsKey(Path.GetFileNameWithoutExtension(assembliesToLoad[i])))
							{
								continue;
							}
							else
							{
								assembly = Assembly.LoadFrom( assembliesToLoad[i] );
                                // Recording the loaded assembly's actual name stops a later file
                                // with that name, found in another subfolder, from being loaded
                                // again.
                                AssembliesAsDictionary[assembly.GetName().Name] = null;
							}
						}
						catch
						{
							// если не считали, придётся забить...
							continue;
						}

						try
						{
							Type[] types = assembly.GetExportedTypes();

							for ( int j = 0; j < types.Length; j++ )
							{
								// The interface is looked up by its short name, so any interface
								// named IEventAnalyzerProvider matches whatever its namespace. The
								// `as` cast below then drops instances that are not this module's
								// type.
								if ( types[j].GetInterface( "IEventAnalyzerProvider" ) != null )
								{
									try
									{
										// A type without a usable parameterless constructor raises
										// `MissingMethodException`, which is swallowed; scanning
										// then continues with the next type.
										IEventAnalyzerProvider obj = assembly.CreateInstance( types[j].FullName, true ) as IEventAnalyzerProvider;

										if ( obj == null )
											continue;

										_EventAnalyzerProviders.Add( obj );
									}
									catch ( MissingMethodException )
									{}
								}
							}
						}
						catch ( Exception ex )
						{
							// Any other failure ends the scan of this assembly, but providers
							// already added from it stay in the list. The failure goes to
							// `System.Diagnostics.Trace`, not to the History trace source.
							System.Diagnostics.Trace.WriteLine( String.Format( "Failed to load assembly. {0}" + Environment.NewLine + "Error: {1}", assembly.Location, ex.ToString() ) );
						}
					}
				}
			}
		}

		private static List<IEventAnalyzerProvider> _EventAnalyzerProviders = new List<IEventAnalyzerProvider>();
	}
}
