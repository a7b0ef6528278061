using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Policy;
using System.CodeDom.Compiler;
using System.Reflection;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting
{
	/// <summary>
	/// Lives inside the script domain, so the compiled assembly is loaded there and not in the
	/// caller's domain.
	/// </summary>
	public class AssemblyCompiler
		: DisposableMarshalByRefObject
	{
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		public Assembly Assembly { get; private set; }
		/// <summary>
		/// Create instance of all classes assignable to the given tyep 
		/// Function will not process two and moreinstances of the same type
		/// If some of the classes is subclass found, the subclass will be instantiated
		/// </summary>
		/// <param name="interfaceType">type to match in loaded assembly classes</param>
		/// <returns>all instances found</returns>
		public object[] CreateInstancesOfInterface(Type interfaceType)
		{
			if (Assembly == null)
			{
				throw new InvalidOperationException("Assembly was not compiled");
			}

			Type[] types = Assembly.GetTypes();
			Dictionary<Type, object> classess = new Dictionary<Type, object>();

			for (int n = 0; n < types.Length; n++)
			{
				// Interfaces are matched by short name only, so a namespace that differs on either
				// side still matches.
				if (types[n].GetInterface(interfaceType.Name) != null && !types[n].IsAbstract)
				{   /* namespace could be different on both sides */
					// Type is assignable to interfaceType
					List<Type> toRemove = new List<Type>();
					bool hasSubclass = false;
					foreach (KeyValuePair<Type, object> i in classess)
					{
						// A subclass replaces its base class already collected, and a base type
						// found after its subclass is not added.
						if (i.Key.IsSubclassOf(types[n]))
						{
							hasSubclass = true;
						}
						if (types[n].IsSubclassOf(i.Key))
						{
							// This implementation will be instantiated, the 
							// previous one will not
							toRemove.Add(i.Key);
						}
					}

					// Remove generic implementation
					for (int i = 0; i < toRemove.Count; i++)
					{
						classess.Remove(toRemove[i]);
					}

					if (!hasSubclass)
					{
						classess[types[n]] = null;
					}
				}
			}

			// Instantiate types
			List<object> ret = new List<object>();

			foreach (KeyValuePair<Type, object> k in classess)
			{
				// Create instance of class
				object obj = Activator.CreateInstance(k.Key);
				ret.Add(obj);
			}

			return ret.ToArray();
		}

		public void CompileAndInstallAssembly(
			string[] sources,
			CompilerParameters compilerParameters,
			out CompilerErrorCollection errors)
		{
			// Obtain a C# code compiler
			using (Microsoft.CSharp.CSharpCodeProvider compiler = new Microsoft.CSharp.CSharpCodeProvider())
			{
				CompilerResults results;
				// With debug information on, the sources are file paths, so the debugger can map
				// back to them; otherwise they are treated as source text.
				if (compilerParameters.IncludeDebugInformation)
					results = compiler.CompileAssemblyFromFile(compilerParameters, sources);
				else
					results = compiler.CompileAssemblyFromSource(compilerParameters, sources);

				errors = results.Errors;
				// On failure Assembly keeps its previous value.
				if (errors.HasErrors)
				{
					return;
				}

				Assembly = results.CompiledAssembly;
				errors = results.Errors;
			}
		}

		public void LoadExistingAssembly(string assemblyPath)
		{
			// LoadFile loads from that exact path, without probing.
			Assembly a = Assembly.LoadFile(assemblyPath);
			Assembly = a;
		}

		/// <summary>
		/// This function must be implemented when class is through AppDomain boundaries
		/// </summary>
		/// <returns>null as lifetime service for current app domain</returns>
		public override object InitializeLifetimeService()
		{
			// A null lease keeps the proxy alive until the domain unloads.
			return null;
		}
	}
}
