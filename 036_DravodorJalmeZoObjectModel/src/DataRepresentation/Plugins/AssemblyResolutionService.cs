/*
 * Keeps a lock-guarded set of probing directories shared by the whole process. Once Activate has
 * run, it answers the AppDomain's AssemblyResolve event by looking in each directory for the
 * requested simple name with a .dll and then an .exe extension, and loading the first file it
 * finds. Each requested full name is cached after its first lookup, whether it was found or not,
 * so the disk is searched at most once per name. Directories can be added before or after
 * activation, because the handler reads whatever set exists when it runs.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins
{
	public static class AssemblyResolutionService
	{
		/// <summary>
		/// Keys are full directory paths compared without regard to case; the values are always
		/// null, so the dictionary serves only as a set.
		/// </summary>
		private static readonly
				System.Collections.Generic.Dictionary
						<System.String, System.Object>
			_AddedProbingPaths
					= new
							System.Collections.Generic.Dictionary
									<System.String, System.Object>
							(
							System.StringComparer.OrdinalIgnoreCase
							)
			;

		
		/// <summary>
		/// Keyed by the exact name string from the event, so names that differ only in version or
		/// culture text get separate entries.
		/// </summary>
		private static readonly
				System.Collections.Generic.Dictionary
						<System.String, System.Reflection.Assembly>
			_ResolvedAssembliesMap
					= new
							System.Collections.Generic.Dictionary
									<System.String, System.Reflection.Assembly>
							(
							System.StringComparer.Ordinal
							)
			;

		/// <summary>
		/// Names already probed without a match; a later request for one returns null at once.
		/// </summary>
		private static readonly
				System.Collections.Generic.HashSet<System.String>
			_NotFoundAssembliesMap
					= new
							System.Collections.Generic.HashSet<System.String>
							(
							System.StringComparer.Ordinal
							)
			;

		private static System.Boolean _Activated;

		public static void
		AddProbingDirectoryPath
		(
			System.String directoryPath
		)
		{
			if ( directoryPath == null )
			{
				throw new System.ArgumentNullException( "directoryPath" );
			}

			if ( directoryPath.Length == 0 )
			{
				throw new System.ArgumentException
						(
						"Path can not be empty."
						,	"directoryPath"
						);
			}

			// Normalising to a full path makes relative and absolute spellings of one directory
			// share a single key.
			directoryPath = System.IO.Path.GetFullPath( directoryPath );

			lock ( typeof( AssemblyResolutionService ) )
			{
				if ( _AddedProbingPaths.ContainsKey( directoryPath ) )
				{
					return;
				}

				_AddedProbingPaths.Add( directoryPath, null );
			}
		}

		public static void
		AddProbingDirectoryPath
		(
			System.Reflection.Assembly assembly
		)
		{
			if ( assembly == null )
			{
				throw new System.ArgumentNullException( "assembly" );
			}

			// EscapedCodeBase is a URI; LocalPath turns it into a file path, and the assembly's
			// containing directory is what gets registered.
			AddProbingDirectoryPath
			(
				System.IO.Path.GetDirectoryName
				(
				new System.Uri( assembly.EscapedCodeBase ).LocalPath
				)
			);
		}

		public static void
		Activate()
		{
			// Without this check, each further call would subscribe the handler again.
			if ( _Activated == true )
			{
				return;
			}

			System.AppDomain.CurrentDomain.AssemblyResolve
					+=	new
							System.ResolveEventHandler
							(
							CurrentDomain_AssemblyResolve
							)
					;
			_Activated = true;
		}

		private static System.Reflection.Assembly
		CurrentDomain_AssemblyResolve
		(
			System.Object					sender
		,	System.ResolveEventArgs args
		)
		{
			lock ( typeof( AssemblyResolutionService ) )
			{
				if ( _NotFoundAssembliesMap.Contains( args.Name ) )
				{
					return null;
				}

				System.Reflection.Assembly resolvedAssembly;

				if
				(
					_ResolvedAssembliesMap.TryGetValue
					(
						args.Name
					,	out resolvedAssembly
					)
				)
				{
					return resolvedAssembly;
				}

				System.Reflection.AssemblyName assemblyName
						= new System.Reflection.AssemblyName( args.Name );

				System.String libraryName
						= assemblyName.Name + ".dll";

				System.String executableName
						= assemblyName.Name + ".exe";

				System.Boolean assemblyFound = false;

				System.String assemblyPath = System.String.Empty;

				// In each directory the .dll is tried before the .exe, and the first directory
				// holding either file wins.
				foreach ( var item in _AddedProbingPaths )
				{
					assemblyPath = System.IO.Path.Combine
							(
							item.Key
						,	libraryName
							);

					if ( System.IO.File.Exists( assemblyPath ) == true )
					{
						assemblyFound = true;
						break;
					}

					assemblyPath = System.IO.Path.Combine
							(
							item.Key
						,	executableName
							);

					if ( System.IO.File.Exists( assemblyPath ) == true )
					{
						assemblyFound = true;
						break;
					}
				}

				if ( assemblyFound == false )
				{
					_NotFoundAssembliesMap.Add( args.Name );
					return null;
				}

				// If LoadFrom throws, the exception leaves the handler and no cache entry is made
				// for the name.
				resolvedAssembly = System.Reflection.Assembly.LoadFrom
						(
						assemblyPath
						);

				_ResolvedAssembliesMap.Add
				(
					args.Name
				,	resolvedAssembly
				);

				return resolvedAssembly;
			}
		}
	}
}
