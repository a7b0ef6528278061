/*
 * Finds plugin types and indexes them for lookup by category and attribute name. The static
 * constructor sets the plugins path to a Plugins folder next to this assembly. The setter then
 * scans the DLLs there and in the executable's folder, loads each one not already loaded, and
 * creates an instance of each public concrete type that implements the form-info or
 * commands-extension interface. The Append methods file each instance in a two-level dictionary
 * keyed first by category name and then by attribute name. The Get methods walk those
 * dictionaries, and GetFormInfo also filters on form context. The dictionaries are static and
 * shared by all callers.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Properties;
using System.IO;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins
{
	public static class PluginManagment
	{
		static string _PluginsPath;

		/// <summary>
		/// Maps category name, then attribute name, to the infos filed under that pair; null names
		/// are stored as empty strings, and one info can sit in many lists.
		/// </summary>
		static Dictionary<string, Dictionary<string, List<IFormInfo>>> _FormInfos = new Dictionary<string, Dictionary<string, List<IFormInfo>>>();
		static Dictionary<string, Dictionary<string, List<ICommandsExtensionInfo>>> _CommandsExtensionInfo = new Dictionary<string, Dictionary<string, List<ICommandsExtensionInfo>>>();

		static PluginManagment()
		{
			if (_PluginsPath == null)
				PluginsPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location ), "Plugins");

		}

		public static string PluginsPath
		{
			get { return _PluginsPath; }
			// Each assignment runs a new scan. The dictionaries are not cleared and assemblies
			// already in the domain are skipped by name, so only newly found plugins are added.
			set { _PluginsPath = value; _LoadPlugins(); }
		}

		private static void _LoadPlugins()
		{
			string[] pluginsFilesPaths = null;
			try
			{
				// Libraries in the executable's own folder are scanned along with all plugin
				// subfolders; a missing or unreadable plugins folder leaves only the executable's
				// folder, and any other I/O failure here aborts the whole scan silently.
				try
				{
					pluginsFilesPaths = Directory.GetFiles(_PluginsPath, "*.dll", SearchOption.AllDirectories);
				}
				catch
				{
					pluginsFilesPaths = new string[0];
				}

				string[] currentFilesPaths = Directory.GetFiles(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "*.dll", SearchOption.TopDirectoryOnly);
				string[] tmp = new string[currentFilesPaths.Length + pluginsFilesPaths.Length];
				Array.Copy(currentFilesPaths, tmp, currentFilesPaths.Length);
				Array.Copy(pluginsFilesPaths, 0, tmp, currentFilesPaths.Length, pluginsFilesPaths.Length);
				pluginsFilesPaths = tmp;
			}
			catch
			{
				return;
			}

			if (pluginsFilesPaths == null || pluginsFilesPaths.Length == 0)
				return;

			// Simple names of the assemblies already in the domain; a file whose name without
			// extension matches one of them is not loaded again.
			Assembly[] loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

			Dictionary<string, object> loadedAssemblies_byAssemblyName = new Dictionary<string, object>();
			foreach (Assembly loadedAssembly in loadedAssemblies)
				loadedAssemblies_byAssemblyName[loadedAssembly.GetName().Name] = null;

			// The directory of every candidate DLL is registered with the resolution service
			// before the first plugin is loaded.
			AssemblyResolutionService.Activate();
			for (int i = 0; i < pluginsFilesPaths.Length; i++)
			{
				string path = Path.GetDirectoryName(pluginsFilesPaths[i]);
				AssemblyResolutionService.AddProbingDirectoryPath(path);
			}

			for (int i = 0; i < pluginsFilesPaths.Length; i++)
			{
				if (string.Compare(Path.GetExtension(pluginsFilesPaths[i]), @".dll", true) == 0)
				{
					Assembly assembly = null;
					try
					{
						if (loadedAssemblies_byAssemblyName.ContainsKey(Path.GetFileNameWithoutExtension(pluginsFilesPaths[i])) == false)
						{
							assembly = Assembly.LoadFrom(pluginsFilesPaths[i]);
							loadedAssemblies_byAssemblyName[assembly.GetName().Name] = null;
							AssemblyResolutionService.AddProbingDirectoryPath(assembly);
						}
						else
							continue;
					}
					catch
					{
						// A file that fails to load is skipped without any report.
						continue;
					}

					try
					{
						Type[] exportedTypes = assembly.GetExportedTypes();
						for (int iType = 0; iType < exportedTypes.Length; iType++)
						{
							// Abstract types are skipped, and so are reference types without a
							// public parameterless constructor, because CreateInstance needs one;
							// value types always pass this check.
							if (exportedTypes[iType].IsAbstract || (exportedTypes[iType].IsValueType == false && exportedTypes[iType].GetConstructor(Type.EmptyTypes) == null))
								continue;

							// GetInterface matches by the interface's simple name, and a type that
							// implements both interfaces gets two separate instances.
							if (exportedTypes[iType].GetInterface("IFormInfo") != null)
							{
								IFormInfo formInfo = (IFormInfo)assembly.CreateInstance(exportedTypes[iType].FullName, true);
								AppendCustomFormInfo(formInfo);
							}

							if (exportedTypes[iType].GetInterface("ICommandsExtensionInfo") != null)
							{
								ICommandsExtensionInfo commandsExtensionInfo = (ICommandsExtensionInfo)assembly.CreateInstance(exportedTypes[iType].FullName, true);
								AppendCustomCommandsExtensionInfo(commandsExtensionInfo);
							}
						}
					}
					catch (Exception exc)
					{
						// Unlike a failed load, an error while reading types or creating instances
						// is rethrown with the file path, which stops the scan and propagates out
						// of the setter or the static constructor.
						throw new Exception
							(
							string.Format(Resources.ErrorWhilePluginAssemblyLoading, pluginsFilesPaths[i], exc.ToString()), exc
							);
					}					
				}
			}

		}

		/// <summary>
		/// A null or empty categoryNames returns every registered info from all lists, so an info
		/// filed under several category and attribute pairs appears once for each pair. Otherwise
		/// attributeNames, if not null, is read by the same index as categoryNames and must be at
		/// least as long.
		/// </summary>
		public static ICommandsExtensionInfo[] GetCommandsExtensionInfo(string[] categoryNames, string[][] attributeNames)
		{
			
			if (categoryNames == null || categoryNames.Length == 0)
			{
				List<ICommandsExtensionInfo> infos = new List<ICommandsExtensionInfo>();
				foreach (var item in _CommandsExtensionInfo)
				{
					foreach (var item2 in item.Value)
					{
						infos.AddRange(item2.Value);
					}
				}

				return infos.ToArray();
			}
			
			Dictionary<string, object> processedCategoryNames = new Dictionary<string, object>();
			List<ICommandsExtensionInfo> commandsExtensionInfoList = new List<ICommandsExtensionInfo>();

			for (int iCategoryNames = 0; iCategoryNames < categoryNames.Length; iCategoryNames++)
			{
				// Null entries are written back into the caller's array as empty strings, the same
				// key that registration uses for them.
				if (string.IsNullOrEmpty(categoryNames[iCategoryNames]) == true)
					categoryNames[iCategoryNames] = string.Empty;

				// Only the first occurrence of a repeated category is used, together with its
				// attribute row. For example, categories [A, A] with attribute rows [[x], [y]]
				// return only what is filed under A and x.
				if (processedCategoryNames.ContainsKey(categoryNames[iCategoryNames]) == false)
				{
					processedCategoryNames[categoryNames[iCategoryNames]] = null;
					Dictionary<string, List<ICommandsExtensionInfo>> commandsExtensionInfoByCategoryNames;
					if (_CommandsExtensionInfo.TryGetValue(categoryNames[iCategoryNames], out commandsExtensionInfoByCategoryNames) == true)
					{
						// A missing or empty attribute row takes every attribute list of this
						// category.
						if (attributeNames == null || attributeNames[iCategoryNames] == null || attributeNames[iCategoryNames].Length == 0)
						{
							List<List<ICommandsExtensionInfo>> tmp = new List<List<ICommandsExtensionInfo>>(commandsExtensionInfoByCategoryNames.Values);
							for (int iTmp = 0; iTmp < tmp.Count; iTmp++)
							{
								if (tmp[iTmp] != null && tmp[iTmp].Count != 0)
								{
									commandsExtensionInfoList.AddRange(tmp[iTmp]);
								}
							}
						}
						else
						{
							for (int iAttributeNames = 0; iAttributeNames < attributeNames[iCategoryNames].Length; iAttributeNames++)
							{
								// Empty names in a row are skipped, so infos filed under the empty
								// attribute are found only when the row is missing or empty.
								if (string.IsNullOrEmpty(attributeNames[iCategoryNames][iAttributeNames]) == false)
								{
									List<ICommandsExtensionInfo> convertLogicsInfoByAttributeOID = null;
									if (commandsExtensionInfoByCategoryNames.TryGetValue(attributeNames[iCategoryNames][iAttributeNames], out convertLogicsInfoByAttributeOID))
									{
										commandsExtensionInfoList.AddRange(convertLogicsInfoByAttributeOID);
									}
								}
							}
						}
					}
				}
			}

			return commandsExtensionInfoList.ToArray();
		}

		/// <summary>
		/// Selects infos the same way as GetCommandsExtensionInfo, but keeps an info only if its
		/// Context shares at least one flag with formContext. For example, an info whose context
		/// has two flags matches a query for either flag.
		/// </summary>
		public static IFormInfo[] GetFormInfo(FormContext formContext, string[] categoryNames, string[][] attributeNames)
		{
			if (categoryNames == null || categoryNames.Length == 0 )
			{
				List<IFormInfo> formInfoAll = new List<IFormInfo>();
				foreach (var item in _FormInfos)
				{
					foreach (var item2 in item.Value)
					{
						foreach (var item3 in item2.Value)
						{
							if ((item3.Context & formContext) != FormContext.None)
								formInfoAll.Add(item3);
						}
					}
				}

				return formInfoAll.ToArray();
			}
			
			Dictionary<string, object> processedCategoryNames = new Dictionary<string, object>();
			List<IFormInfo> formInfoList = new List<IFormInfo>(); 

			for (int iCategoryNames = 0; iCategoryNames < categoryNames.Length; iCategoryNames++)
			{
				if (string.IsNullOrEmpty(categoryNames[iCategoryNames]) == true)
					categoryNames[iCategoryNames] = string.Empty;

				if (processedCategoryNames.ContainsKey(categoryNames[iCategoryNames]) == false)
				{
					processedCategoryNames[categoryNames[iCategoryNames]] = null;
					Dictionary<string, List<IFormInfo>> formInfosByCategoryNames;
					if (_FormInfos.TryGetValue(categoryNames[iCategoryNames], out formInfosByCategoryNames) == true)
					{
						if (attributeNames == null || attributeNames[iCategoryNames] == null || attributeNames[iCategoryNames].Length == 0)
						{
							List<List<IFormInfo>> tmp = new List<List<IFormInfo>>(formInfosByCategoryNames.Values);
							for (int iTmp = 0; iTmp < tmp.Count; iTmp++)
							{
								if (tmp[iTmp] != null && tmp[iTmp].Count != 0)
								{
									for (int i = 0; i < tmp[iTmp].Count; i++)
									{
										if ((tmp[iTmp][i].Context & formContext) != FormContext.None)
											formInfoList.Add(tmp[iTmp][i]);
									}
								}
							}
						}
						else
						{
							for (int iAttributeNames = 0; iAttributeNames < attributeNames[iCategoryNames].Length; iAttributeNames++)
							{
								if (string.IsNullOrEmpty(attributeNames[iCategoryNames][iAttributeNames]) == false)
								{
									List<IFormInfo> formInfoByAttributeOID = null;
									if (formInfosByCategoryNames.TryGetValue( attributeNames[iCategoryNames][iAttributeNames], out formInfoByAttributeOID ) == true)
									{
										for (int i = 0; i < formInfoByAttributeOID.Count; i++)
										{
											if ((formInfoByAttributeOID[i].Context & formContext) != FormContext.None)
												formInfoList.Add(formInfoByAttributeOID[i]);
										}
									}
								}
							}
						}
					}
				}
			}

			return formInfoList.ToArray();
		}
		
		public static void AppendCustomCommandsExtensionInfo( ICommandsExtensionInfo commandsExtensionInfo )
		{
			// CategoryNames is required: a null array throws, while an empty array registers
			// nothing.
			string[] categoryNames = commandsExtensionInfo.CategoryNames;
			if (categoryNames == null)
				throw new ArgumentNullException("ICommandsExtensionInfo.CategoryNames");

			for (int i = 0; i < categoryNames.Length; i++)
			{
				// Null names are replaced with empty strings in the info's own array, and the
				// attribute names below are treated the same way.
				if (categoryNames[i] == null)
					categoryNames[i] = string.Empty;

				Dictionary<string, List<ICommandsExtensionInfo>> commandsExtensionInfoByCategoryNames;
				if (_CommandsExtensionInfo.TryGetValue(categoryNames[i], out commandsExtensionInfoByCategoryNames) == false)
				{
					commandsExtensionInfoByCategoryNames = new Dictionary<string, List<ICommandsExtensionInfo>>();
					_CommandsExtensionInfo.Add(categoryNames[i], commandsExtensionInfoByCategoryNames);
				}

				string[] attributeNames = commandsExtensionInfo.GetCategoryAttributeNames(categoryNames[i]);
				// With no attribute list, the info is filed under the empty attribute name of each
				// category, where only a query without attributes for that category finds it.
				if (attributeNames == null)
					attributeNames = new string[] { string.Empty };

				for (int j = 0; j < attributeNames.Length; j++)
				{
					if (attributeNames[j] == null)
						attributeNames[j] = string.Empty;

					List<ICommandsExtensionInfo> commandsExtensionInfoList = null;
					if (commandsExtensionInfoByCategoryNames.TryGetValue(attributeNames[j], out commandsExtensionInfoList) == false)
					{
						commandsExtensionInfoList = new List<ICommandsExtensionInfo>();
						commandsExtensionInfoByCategoryNames.Add(attributeNames[j], commandsExtensionInfoList);
					}

					// Adding the same info twice files it twice, so lookups then return it twice.
					commandsExtensionInfoList.Add(commandsExtensionInfo);
				}
			}
		}
		
		public static void AppendCustomFormInfo( IFormInfo formInfo )
		{
			// Files the info the same way as AppendCustomCommandsExtensionInfo, but in the
			// form-info dictionary. For example, categories [A] with attributes [x, y] add it to
			// the lists for A/x and A/y.
			string[] categoryNames = formInfo.CategoryNames;
			if (categoryNames == null)
				throw new ArgumentNullException("IFormInfo.CategoryNames");

			for (int i = 0; i < categoryNames.Length; i++)
			{
				if (categoryNames[i] == null)
					categoryNames[i] = string.Empty;

				Dictionary<string, List<IFormInfo>> formInfosByCategoryNames;
				if (_FormInfos.TryGetValue(categoryNames[i], out formInfosByCategoryNames) == false)
				{
					formInfosByCategoryNames = new Dictionary<string, List<IFormInfo>>();
					_FormInfos.Add(categoryNames[i], formInfosByCategoryNames);
				}

				string[] attributeNames = formInfo.GetCategoryAttributeNames(categoryNames[i]);
				if (attributeNames == null)
					attributeNames = new string[] { string.Empty };

				for (int j = 0; j < attributeNames.Length; j++)
				{
					if (attributeNames[j] == null)
						attributeNames[j] = string.Empty;

					List<IFormInfo> formInfoList = null;
					if (formInfosByCategoryNames.TryGetValue(attributeNames[j], out formInfoList) == false)
					{
						formInfoList = new List<IFormInfo>();
						formInfosByCategoryNames.Add(attributeNames[j], formInfoList);
					}

					formInfoList.Add(formInfo);
				}
			}
		}
	}
}
