/*
 * Declares the contracts for keeping .NET assemblies as stored objects and running them. An
 * assembly record carries an OID, a strong name, and body and information streams. Execution info
 * ties an executable assembly to its referenced assemblies, order and executable types, and a
 * reference manager links assemblies to a parent object. Client-side and server-side managers
 * handle downloading, uploading and caching. Long operations report through IActionCallback, which
 * can also supply assemblies by strong name and answer conflicts.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Dravodor.JalmeZo.ApplicationServer.StoredLogic.DotNet
{
	public interface IActionCallback
	{
		string RequestAssembly(string strongName);
		void ResolveAssemblyReferencesFinished(System.Collections.Generic.Dictionary<string, string> assembliesCollection);

		void StartAction();
		// progressPersents: 0.0 - 100.0
		void ActionProgress(float progressPersents, bool bCurrentProgressValue);
		void ActionDescription(string description);
		void FinishAction();
		void ActionError(string asctionName, string errorDescription);

		bool ResolveConflict(string name, string conflictDescription);
		bool RequiredProgressInfo { get; set; }
	}

	public interface IAssembly 
	{
		string StrongName { get; }

		DS.OID OID { get; }
		IO.StreamEx Body { get; }
		IO.StreamEx Information { get; }
	}

	public interface IAssemblyExecutionInfo
	{
		// Assembly, contained execution logic 
		IAssembly ExecutableAssembly { get; set; }
		
		// Other assemblies that referenced from this assembly
		IAssembly[] ReferencedAssemblies { get; }
		// Executable referenced assemblies
		System.Collections.Generic.List<IAssemblyExecutionInfo> ReferencedExecAssemblies { get; }

		// -1 for non-executable assemblies
		int ExecutionOrder { get; }

		// exec assembly Strong name
		string StrongName { get; }
		// exec assembly Simple name
		string Name { get; set; }
		// exec assembly location on disk
		string AssemblyLocation { get; }

		// types executable in this assembly
		string[] ExecutableTypes { get; }

		/// <summary>
		/// Returns the strong name and the executable types together as one
		/// StrongNameAndExecutableTypes value.
		/// </summary>
		StrongNameAndExecutableTypes StrongNameAndExecutableTypes { get; }
	}

	public interface IAssemblyReferenceManager
	{
		/// <summary>
		/// Takes the parent object, the source assembly and the OIDs of its references, plus an
		/// execution order and executable type names, and returns an IAssembly.
		/// RemoveAssemblyReference is keyed by the same parent and source pair.
		/// </summary>
		IAssembly AddAssemblyReference(
			DS.OID objParentOID, 
			DS.OID srcAssemblyOID, 
			DS.OID[] refAssembliesOIDs,
			int execOrder,
			string[] executableTypes
			);
		void RemoveAssemblyReference(DS.OID objParentOID, DS.OID srcAssemblyOID);

		/// <summary>
		/// Returns execution info for one parent object. Each entry has its own ExecutionOrder and
		/// its own list of referenced executable assemblies.
		/// </summary>
		IAssemblyExecutionInfo[] GetExecutableAssemblies(DS.OID objParentOID);
	}

	public interface IClientSideAssemblyManager
	{
		/// <summary>
		/// Each overload returns the loaded Assembly and passes back a file path through
		/// assemblyFilePath. The shorter forms leave out the callback, the target AppDomain, or
		/// both.
		/// </summary>
		Assembly DownloadAssembly(string strongName, IActionCallback callback, out string assemblyFilePath);
		Assembly DownloadAssembly(string strongName, out string assemblyFilePath);

		Assembly DownloadAssembly(string strongName, System.AppDomain destDomain, IActionCallback callback, out string assemblyFilePath);
		Assembly DownloadAssembly(string strongName, System.AppDomain destDomain, out string assemblyFilePath);

		void ResolveAssemblyReferences(string[] fileNames, IActionCallback callback);

		/// <summary>
		/// Takes no file list, unlike ResolveAssemblyReferences, and returns its execution info as
		/// a mutable list.
		/// </summary>
		System.Collections.Generic.List<IAssemblyExecutionInfo> UploadAssembly(IActionCallback callback);
		System.Collections.Generic.List<IAssemblyExecutionInfo> UploadAssembly();
		
		bool SearchInAssemblyCache { get; set; }

		/// <summary>
		/// Dispose is declared here as an ordinary member, not through IDisposable, so a using
		/// statement cannot call it on a variable of this interface type.
		/// </summary>
		void Dispose();
	}

	public interface IServerSideAssemblyManager
	{
		/// <summary>
		/// Looks up by strong name. AddAssembly uses the same key, together with the body and
		/// information streams.
		/// </summary>
		IAssembly GetAssembly(string strongName);

		// get assemliby is in cache or Add new assembly record to Cache 
		IAssembly AddAssembly(string strongName, System.IO.Stream body, System.IO.Stream asmInformation, IActionCallback callback);

		// Removes assembly by StrongName
		void Remove(string strongName);

		// Removes assembly by obj ID
		void Remove(DS.OID assemblyOID);
	}
}
