/*
 * Turns a set of script objects into a compiled assembly inside a given application domain.
 * Compile reads each script's attachments and references through the session and extracts the .cs
 * and .dll attachments into a debug folder named after the first script. It reuses that folder
 * while every extracted file is at least as new as its attachment. It then gathers references,
 * creates an AssemblyCompiler in the target domain, and either loads an existing output assembly
 * or compiles the sources, throwing ScriptCompilationException on errors. Compile must run before
 * AssemblyCompiler or AttachmentsOIDs are read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Linq;
using System.Reflection;
using System.CodeDom.Compiler;
using DS;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting
{
	/// <summary>
	/// Extracts the files attached to the scripts and compiles them
	/// into an assembly loaded in the given application domain
	/// </summary>
	public class ScriptHolder
		: DisposableMarshalByRefObject
	{
		#region Init
		/// <summary>
		/// property type of a property that could not be read
		/// </summary>
		private const int PropertyTypeError = 10;

		/// <summary>
		/// Chunk size in bytes (128 KiB) used for the stream copy when an attachment is extracted
		/// to disk.
		/// </summary>
		private const int CopyBufferSize = 131072;

		/// <summary>
		/// The domain in which the AssemblyCompiler is created, so the compiled assembly is loaded
		/// there rather than in the current domain.
		/// </summary>
		private AppDomain _Domain;

		/// <summary>
		/// A proxy to the compiler object in _Domain. It stays null until Compile gets past its
		/// reference gathering.
		/// </summary>
		private AssemblyCompiler _AssemblyCompiler;

		private string _DebugRootPath;

		/// <summary>
		/// DebugFolderPath uses ScriptOIDs[0], so it throws for an empty array. Compile returns
		/// before touching it in that case.
		/// </summary>
		public ScriptHolder(AppDomain appDomain, ISession session, DS.OID[] scriptOIDs, string debugRootPath)
		{
			_Domain = appDomain;
			Session = session;
			ScriptOIDs = scriptOIDs;
			_DebugRootPath = debugRootPath;
		}
		#endregion

		public AssemblyCompiler AssemblyCompiler
		{
			get
			{
				return _AssemblyCompiler;
			}
		}

		public DS.OID[] ScriptOIDs { get; private set; }

		public ISession Session { get; private set; }

		/// <summary>
		/// Set by Compile. Index n here matches row n of the attachment properties, and extraction
		/// relies on that pairing.
		/// </summary>
		public DS.OID[] AttachmentsOIDs { get; private set; }

		/// <summary>
		/// Folder in which the script files are extracted and the assembly is built
		/// </summary>
		public virtual string DebugFolderPath
		{
			get
			{
				// For example, a root of "D:\Debug" gives "D:\Debug\<first script OID>". All
				// scripts in the holder share this folder.
				return Path.Combine(_DebugRootPath, Converters.OID.ToString(ScriptOIDs[0]));
			}
		}

		public virtual void Compile()
		{
			// With no scripts, no compiler is created and AssemblyCompiler stays null.
			if (ScriptOIDs.Length == 0)
			{
				return;
			}

			// Each returned row follows the tag order: index 0 is Debug, 1 is the attachments and
			// 2 is the references.
			ObjectProperty[][] scriptsProps = Session.ObjectDataManager.GetProperties(
				ScriptOIDs,
				new TPropertyTag[]
				{
					ServerSide.Schema.Script.Attributes.Debug.Tag,
					Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS,
					ServerSide.Schema.Script.Attributes.References.Tag
				});

			// attachments holding the script files
			HashSet<DS.OID> attachments = new HashSet<DS.OID>(Converters.OID.EqualityComparer.Instance);
			// referenced assemblies by their file names
			Dictionary<string, string> references = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);

			for (int n = 0; n < ScriptOIDs.Length; n++)
			{
				ObjectProperty[] props = scriptsProps[n];
				// When the returned tag differs from the requested one, the script is skipped,
				// together with its references.
				if (!props[1].PropertyTag.IsEquals(Messaging.Schema.Message.PR_MESSAGE_ATTACHMENTS))
				{
					continue;
				}

				// The set drops an attachment shared by several scripts, so each file is extracted
				// once.
				foreach (DS.OID attachmentOID in props[1].Value.GetMVoidVal())
				{
					attachments.Add(attachmentOID);
				}

				if (props[2].PropertyTag.IsEquals(ServerSide.Schema.Script.Attributes.References.Tag))
				{
					foreach (string reference in props[2].Value.GetMVstrVal())
					{
						string path = reference;
						string fileName = Path.GetFileName(path);
						// A relative reference that is not found from the working directory is
						// retried under "EM". For example, ".\\Lib.dll" becomes "EM\\.\\Lib.dll".
						if (!File.Exists(path) && path.StartsWith(".\\"))
						{
							path = Path.Combine("EM", path);
						}
						// The first script that names a file wins. Names are compared
						// case-insensitively.
						if (!references.ContainsKey(fileName))
						{
							references[fileName] = path;
						}
					}
				}
			}

			if (attachments.Count == 0)
			{
				throw new FileNotFoundException(String.Format(Resource.ScriptIsEmpty, Converters.OID.ToString(ScriptOIDs[0])));
			}

			AttachmentsOIDs = attachments.ToArray();

			// Row n holds the file name (index 0) and modification time (index 1) of
			// AttachmentsOIDs[n].
			ObjectProperty[][] filesProps = Session.ObjectDataManager.GetProperties(
				AttachmentsOIDs,
				new TPropertyTag[]
				{
					Messaging.Schema.Attachment.PR_ATTACH_FILENAME,
					ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime
				});

			CompilerParameters compilerParameters = new CompilerParameters();
			compilerParameters.WarningLevel = 0;
			compilerParameters.TreatWarningsAsErrors = false;
			compilerParameters.GenerateExecutable = false;
			compilerParameters.GenerateInMemory = false;
			// Debug information makes AssemblyCompiler compile from files, so sources must hold
			// paths on disk.
			compilerParameters.IncludeDebugInformation = true;
			// Writing the dll to disk lets a later Compile load it instead of compiling again.
			compilerParameters.OutputAssembly = Path.Combine(DebugFolderPath, Converters.OID.ToString(ScriptOIDs[0]) + ".dll");

			// These dictionaries are used as sets of file paths. Their values are always null.
			Dictionary<string, object> sources = new Dictionary<string, object>();
			Dictionary<string, object> dlls = new Dictionary<string, object>();

			if (Directory.Exists(DebugFolderPath))
			{
				// reuse the extracted files unless some attachment is newer
				string[] files = Directory.GetFiles(DebugFolderPath);
				Dictionary<string, object> existingSources = new Dictionary<string, object>();
				Dictionary<string, object> existingDlls = new Dictionary<string, object>();
				bool outdated = false;

				// The scan stops at the first attachment found to be outdated.
				for (int n = 0; n < filesProps.Length && !outdated; n++)
				{
					string fileName = _GetAttachmentFileName(filesProps[n]);

					if (filesProps[n][1].PropertyTag.Type == PropertyTypeError)
					{
						throw new JalmeZoException(String.Format(Resource.ScriptFileHasNoDateModification, fileName));
					}

					// Converted to local time so it compares with FileInfo.LastWriteTime, which is
					// local.
					DateTime modified = DateTime.FromFileTime(filesProps[n][1].Value.GettVal()).ToLocalTime();
					bool found = false;

					foreach (string file in files)
					{
						if (String.Compare(fileName, Path.GetFileName(file), true) == 0)
						{
							found = true;
						}
						// Files are classified by extension only: anything not ending in .cs goes
						// into existingDlls.
						bool isSource = String.Compare(Path.GetExtension(file), ".cs", true) == 0;
						if (isSource)
						{
							existingSources[file] = null;
						}
						else
						{
							existingDlls[file] = null;
						}

						if (String.Compare(fileName, Path.GetFileName(file)) == 0
							&& modified > new FileInfo(file).LastWriteTime)
						{
							outdated = true;
							break;
						}
					}

					// An extractable attachment with no extracted file also marks the set as outdated.
					string attachmentExtension = Path.GetExtension(fileName);
					if (!found
						&& (String.Compare(attachmentExtension, ".cs", true) == 0 || String.Compare(attachmentExtension, ".dll", true) == 0)
						&& _IsInsideDebugFolder(Path.Combine(DebugFolderPath, fileName)))
					{
						outdated = true;
					}
				}

				if (outdated)
				{
					// Deletion failures are ignored except for the output assembly; any other files
					// left behind are overwritten when the attachments are extracted again.
					foreach (string file in files)
					{
						try
						{
							File.Delete(file);
						}
						catch
						{
						}
					}

					try
					{
						// Directory.Delete fails on a folder that still holds files. The folder
						// then stays, and extraction reuses it.
						Directory.Delete(DebugFolderPath);
					}
					catch
					{
					}

					// The old output assembly must go, otherwise the existence check before
					// compiling would load the stale build. An error here is not caught.
					if (File.Exists(compilerParameters.OutputAssembly))
						File.Delete(compilerParameters.OutputAssembly);

					_AddScriptsFileInDirectoryScript(filesProps, sources, dlls);
				}
				else
				{
					// The reused sources are all .cs files in the folder, not only those named by
					// attachments.
					sources = existingSources;
					dlls = existingDlls;
				}
			}
			else
			{
				_AddScriptsFileInDirectoryScript(filesProps, sources, dlls);
			}

			// assemblies attached to the scripts
			foreach (KeyValuePair<string, object> dll in dlls)
			{
				string fileName = Path.GetFileName(dll.Key);
				if (!String.IsNullOrEmpty(fileName))
				{
					// Attached dlls replace any same-named reference from the scripts' References
					// property.
					references[fileName] = dll.Key;
				}
			}

			// assemblies loaded in the current domain
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				string location = null;
				try
				{
					location = assembly.Location;
				}
				catch (NotSupportedException)
				{
					// dynamic assemblies have no location
					continue;
				}

				if (!String.IsNullOrEmpty(location))
				{
					string fileName = Path.GetFileName(location);
					if (!references.ContainsKey(fileName))
					{
						// Assemblies of the current domain only fill file names that are not yet
						// referenced.
						references[fileName] = location;
					}
				}
			}

			foreach (KeyValuePair<string, string> reference in references)
			{
				// The dictionary is keyed by file name, so each assembly file name is referenced
				// once.
				compilerParameters.ReferencedAssemblies.Add(reference.Value);
			}

			CompilerErrorCollection errors = null;

			// Each Compile call creates a new compiler object in _Domain and replaces the previous
			// reference.
			_AssemblyCompiler = (AssemblyCompiler) _Domain.CreateInstanceAndUnwrap(
				Assembly.GetExecutingAssembly().FullName,
				typeof(AssemblyCompiler).FullName);

			if (File.Exists(compilerParameters.OutputAssembly))
			{
				// An existing output assembly is loaded without being compiled or checked for
				// errors.
				_AssemblyCompiler.LoadExistingAssembly(compilerParameters.OutputAssembly);
				return;
			}

			// The keys of sources are the extracted file paths.
			_AssemblyCompiler.CompileAndInstallAssembly(Sets.GetKeyArray<string, object>(sources), compilerParameters, out errors);

			if (errors.HasErrors)
			{
				StringBuilder messages = new StringBuilder();
				foreach (CompilerError error in errors)
				{
					// Warnings are listed along with errors, each with its file, line and text.
					// The exception is thrown only when at least one real error exists.
					messages.Append(Environment.NewLine + String.Format(
						error.IsWarning ? Resource.WarningFormat : Resource.ErrorFormat,
						error.FileName,
						error.Line,
						error.ErrorText));
				}

				throw new ScriptCompilationException(String.Format(Resource.CompilationError, Converters.OID.ToString(ScriptOIDs[0]), messages.ToString()));
			}
		}

		private string _GetAttachmentFileName(ObjectProperty[] fileProps)
		{
			// Throws when the file name property could not be read or is empty.
			if (fileProps[0].PropertyTag.Type == PropertyTypeError)
			{
				throw new JalmeZoException(String.Format(Resource.ScriptFilenameIsEmpty, Messaging.Schema.Attachment.PR_ATTACH_FILENAME));
			}

			string fileName = fileProps[0].Value.GetstrVal();
			if (String.IsNullOrEmpty(fileName))
			{
				throw new JalmeZoException(String.Format(Resource.ScriptFilenameIsEmpty, Messaging.Schema.Attachment.PR_ATTACH_FILENAME));
			}

			return fileName;
		}

		/// <summary>
		/// Extracts the attached sources and assemblies into the debug folder
		/// </summary>
		private void _AddScriptsFileInDirectoryScript(ObjectProperty[][] filesProps, Dictionary<string, object> sources, Dictionary<string, object> dlls)
		{
			Directory.CreateDirectory(DebugFolderPath);

			// Index n ties filesProps to AttachmentsOIDs. Attachments other than .cs and .dll are
			// skipped.
			for (int n = 0; n < filesProps.Length; n++)
			{
				string fileName = _GetAttachmentFileName(filesProps[n]);
				string extension = Path.GetExtension(fileName);

				bool isSource;
				if (String.Compare(extension, ".dll", true) == 0)
				{
					isSource = false;
				}
				else if (String.Compare(extension, ".cs", true) == 0)
				{
					isSource = true;
				}
				else
				{
					continue;
				}

				string path = Path.Combine(DebugFolderPath, fileName);
				// Rejects names that would land outside the folder, such as "..\\x.cs".
				if (!_IsInsideDebugFolder(path))
				{
					continue;
				}

				using (Stream input = IO.StreamAccessOptimizer.WrapStream(Session.ObjectDataManager.UpdateBinaryStream(
					AttachmentsOIDs[n],
					Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN,
					ObjectDataManagment.BinaryStreamAccessMode.Read)))
				{
					// File.Create overwrites any file left behind by a failed deletion.
					using (Stream output = File.Create(path))
					{
						Converters.StreamCopy.Perform(input, output, CopyBufferSize);
					}
				}

				if (isSource)
				{
					sources[path] = null;
				}
				else
				{
					dlls[path] = null;
				}
			}
		}

		private bool _IsInsideDebugFolder(string path)
		{
			// The trailing separator stops a sibling folder from matching. For example, with root
			// "D:\Debug\12\", the path "D:\Debug\123\a.cs" is rejected.
			string root = Path.GetFullPath(DebugFolderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		#region Disposable members
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Only the session reference is cleared. The compiler proxy and domain are not
				// touched here.
				Session = null;
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
