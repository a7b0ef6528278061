using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.AdministratorForm;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins {
    /// <summary>
    /// Registry of plugin extensions, filled once on first query from the DLLs under PluginsPath or
    /// directly through the Append methods. Nothing here is locked, so concurrent first calls are
    /// not guarded.
    /// </summary>
    public static class PluginManagment {
        #region Fields

        /// <summary>
        /// Category name, then attribute name, then the form infos registered under that pair. An
        /// empty attribute name holds infos that gave no attribute names for the category.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, List<IFormInfo>>> _FormInfos;
        private static readonly Dictionary<string, Dictionary<string, List<ICommandsExtensionInfo>>> _CommandsExtensionInfo;
        /// <summary>
        /// Keyed by UniqueName, so a later info with the same name replaces the earlier one.
        /// </summary>
        private static readonly Dictionary<string, IGlobalSettingsInfo> _GlobalSettingsInfos;
        private static readonly Dictionary<string, IAdministratorFormInfo> _AdministratorFormInfos;
        private static bool _PluginsLoaded;

        #endregion //Fields

        #region constructor

        static PluginManagment() {
            _FormInfos = new Dictionary<string, Dictionary<string, List<IFormInfo>>>();
            _CommandsExtensionInfo = new Dictionary<string, Dictionary<string, List<ICommandsExtensionInfo>>>();
            _GlobalSettingsInfos = new Dictionary<string, IGlobalSettingsInfo>();
            _AdministratorFormInfos = new Dictionary<string, IAdministratorFormInfo>();

            //Default is a "Plugins" subdirectory under the directory of the current assembly
            PluginsPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Plugins");
        }

        #endregion //constructor

        #region Properties

        /// <summary>
        /// Gets or sets the path containing the extension assemblies
        /// </summary>
        public static string PluginsPath { get; set; }

        #endregion //Properties

        #region Helpers
        /// <summary>
        /// Runs the scan at most once. The flag is set in finally, so a scan that throws is never
        /// retried and later queries see whatever was registered before the failure.
        /// </summary>
        private static void _LoadPlugins() {
            if (_PluginsLoaded) {
                return;
            }

            try
            {
                _LoadPlugins(PluginsPath);
            }
            finally
            {
                _PluginsLoaded = true;
            }
        }

        /// <summary>
        /// Loads only files ending in plugin.dll or plugins.dll, skips satellite .resources.dll
        /// files and files already loaded into the AppDomain, then registers the extensions found
        /// in each one.
        /// </summary>
        private static void _LoadPlugins(string path) {
            string[] dlls;
            Dictionary<string, object> appDomainAssemblieNames;

            try {
                // The resolution service is activated, and every DLL folder is added as a probing
                // path, so a plugin's dependencies in its own subfolder can be resolved when it
                // loads.
                AssemblyResolutionService.Activate();

                //Get a list of dlls in the specified subdirectory
                dlls = Directory.GetFiles(path, "*.dll", SearchOption.AllDirectories);

                //Initialize the probing directory list with subdirectories
                var pluginDlls = new List<String>();
                // Keyed by lower-cased file name, so a second copy of the same plugin file in
                // another subfolder is skipped and the first one found wins.
                var pluginNames = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

                foreach (var dll in dlls) {
                    //Ensure all dll subdirectories are under the probing list
                    AssemblyResolutionService.AddProbingDirectoryPath(Path.GetDirectoryName(dll));

                    //Exclude resource sattelite assemblies 
                    var fileName = Path.GetFileName(dll);
                    // The probing path was added before this filter, so folders that hold only
                    // dependency DLLs are still probed.
                    if (fileName != null) {
                        var file = fileName.ToLower();
                        if (file.EndsWith(".resources.dll")
                            || (!file.EndsWith("plugin.dll") && (!file.EndsWith("plugins.dll")))
                            || pluginNames.ContainsKey(file)
                            ) {
                            continue;
                        }
                        pluginNames[file] = null;
                    }

                    //Include all main assemblies
                    pluginDlls.Add(dll);

                }

                //Use the filtered list for loading
                dlls = pluginDlls.ToArray();
            }
            catch {
                // Any failure while listing files, such as a missing Plugins folder, silently
                // loads nothing.
                return;
            }

            //Exit if there were no files to load
            if (dlls.Length == 0) {
                return;
            }

            //Get a list of the names of the assemblies already loaded in the AppDomain
            var appDomainAssemblies = AppDomain.CurrentDomain.GetAssemblies();
            appDomainAssemblieNames = new Dictionary<string, object>();

            // Keyed by simple assembly name and matched against the file name without extension,
            // so a plugin whose file name differs from its assembly name is not caught by this
            // check.
            foreach (var appDomainAssembly in appDomainAssemblies) {
                appDomainAssemblieNames[appDomainAssembly.GetName().Name] = null;
            }

            //Load our custom forms and commandsextensions from the list of called dlls
            foreach (var dll in dlls) {
                //Make sure it's a real dll
                if (string.Compare(Path.GetExtension(dll), ".dll", true) == 0) {
                    Assembly assembly;

                    //Make sure the assembly wasn't already loaded
                    try {
                        // Plugins already in the AppDomain are skipped entirely, and their
                        // extensions are not registered again from here.
                        if (!appDomainAssemblieNames.ContainsKey(Path.GetFileNameWithoutExtension(dll))) {
                            assembly = Assembly.LoadFrom(dll);
                            // Recording the name stops a second file that holds the same assembly
                            // from loading it twice.
                            appDomainAssemblieNames[assembly.GetName().Name] = null;
                            AssemblyResolutionService.AddProbingDirectoryPath(assembly);
                        }
                        else {
                            continue;
                        }
                    }
                    catch {
                        //Unable to load assembly, so skip it
                        continue;
                    }

                    //Load any cutom form extensions
                    LoadExtensionsFromAssembly(assembly);
                }
            }
        }
        #endregion

        /// <summary>
        /// Instantiates every exported type that implements one of the four extension interfaces
        /// and registers it. One type can implement several and is then registered for each.
        /// Abstract types and types without a public parameterless constructor are skipped; any
        /// other exception stops the rest of this assembly and is only traced.
        /// </summary>
        public static void LoadExtensionsFromAssembly(Assembly assembly)
        {
            try {
                //Check to see if this assembly contains any custom form types
                var types = assembly.GetExportedTypes();
                foreach (var type in types) {
                    if (type.IsAbstract || (!type.IsValueType && type.GetConstructor(Type.EmptyTypes) == null)) {
                        continue;
                    }

                    //IFormInfo Extension Type
                    if (type.GetInterface("IFormInfo") != null) {
                        //Try to create an instance of the class
                        try {
                            // With ignoreCase set to true, CreateInstance needs a public
                            // parameterless constructor; types without one are skipped above.
                            AppendCustomFormInfo((IFormInfo) assembly.CreateInstance(type.FullName, true));
                        }
                        catch (MissingMethodException) {
                            //No constructor on the custom class -- ignore it
                        }
                    }

                    //ICommandsExtensionInfo Extension Type
                    if (type.GetInterface("ICommandsExtensionInfo") != null) {
                        //Try to create an instance of the class
                        AppendCustomCommandsExtensionInfo((ICommandsExtensionInfo) assembly.CreateInstance(type.FullName, true));
                    }

                    //IGlobalSettingsInfos Extention Type
                    if (type.GetInterface("IGlobalSettingsInfo") != null) {
                        //Try to create an instance of the class
                        AppenGlobalSettingsInfo((IGlobalSettingsInfo)assembly.CreateInstance(type.FullName, true));
                    }

                    //IAdministratorFormInfo Extention Type
                    if (type.GetInterface("IAdministratorFormInfo") != null)
                    {
                        //Try to create an instance of the class
                        AppenAdministratorFormInfo((IAdministratorFormInfo)assembly.CreateInstance(type.FullName, true));
                    }
                }
            }
            catch (Exception e) {
                Trace.WriteLine(string.Format("Failed to load assembly. {0}" + Environment.NewLine + "Error: {1}", assembly.Location, e.ToString()));
            }
        }

        #region ICommandsExt
        /// <summary>
        /// With no categories given, returns every registration, so an info registered under
        /// several category/attribute pairs appears once per pair. Otherwise returns the infos
        /// matching each distinct category and its attribute names, with the same duplicate rule.
        /// </summary>
        public static ICommandsExtensionInfo[] GetCommandsExtensionInfo(string[] categoryNames, string[][] attributeNames) {
            _LoadPlugins();

            Dictionary<string, object> uniqueCategoryNames;
            List<ICommandsExtensionInfo> infos;

            //If the first parameter was not passed in or was empty, select all
            if (categoryNames == null || categoryNames.Length == 0) {
                //Since we're bringing everything back, we will return here
                var returnList = new List<ICommandsExtensionInfo>();

                foreach (var attributes in _CommandsExtensionInfo) {
                    foreach (var extensions in attributes.Value) {
                        returnList.AddRange(extensions.Value);
                    }
                }

                return returnList.ToArray();
            }
            //We need to start comparing the categories and attributes
            uniqueCategoryNames = new Dictionary<string, object>();
            infos = new List<ICommandsExtensionInfo>();

            // attributeNames is indexed by category position, so when it is given it needs at
            // least as many entries as categoryNames.
            for (var catIndex = 0; catIndex < categoryNames.Length; catIndex++) {
                //Exit loop if category isn't unqique
                if (uniqueCategoryNames.ContainsKey(categoryNames[catIndex] ?? string.Empty)) {
                    continue;
                }

                //Normalize categories so they always have at least empty string
                if (string.IsNullOrEmpty(categoryNames[catIndex])) {
                    // This writes back into the caller's array.
                    categoryNames[catIndex] = string.Empty;
                }

                //Mark the current category as found and process the category
                uniqueCategoryNames[categoryNames[catIndex]] = null;

                Dictionary<string, List<ICommandsExtensionInfo>> attributeInfo;
                if (_CommandsExtensionInfo.TryGetValue(categoryNames[catIndex], out attributeInfo)) {
                    //If there are no attributes passed in then go back everything for the category
                    if (attributeNames == null || attributeNames[catIndex] == null || attributeNames[catIndex].Length == 0) {
                        var extensionList = new List<List<ICommandsExtensionInfo>>(attributeInfo.Values);
                        for (var attributeInfoIndex = 0; attributeInfoIndex < extensionList.Count; attributeInfoIndex++) {
                            if (extensionList[attributeInfoIndex] != null && extensionList[attributeInfoIndex].Count > 0) {
                                infos.AddRange(extensionList[attributeInfoIndex]);
                            }
                        }
                    }
                    else //For each attribute within a category, if we find a perfect match, then return the expected commandsextension info
                    {
                        for (var attIndex = 0; attIndex < attributeNames[catIndex].Length; attIndex++) {
                            List<ICommandsExtensionInfo> attributeInfos;
                            // Only exact attribute names match. Infos registered under the empty
                            // attribute name are not returned for a named attribute.
                            if (!String.IsNullOrEmpty(attributeNames[catIndex][attIndex]) &&
                                attributeInfo.TryGetValue(attributeNames[catIndex][attIndex], out attributeInfos)) {
                                infos.AddRange(attributeInfos);
                            }
                        }
                    }
                }
            }

            return infos.ToArray();
        }
        #endregion

        #region IFormInfo
        /// <summary>
        /// Works like GetCommandsExtensionInfo, but keeps only infos whose Context shares at least
        /// one flag with formContext. In the filtered path each info is returned once. The
        /// select-all path keeps repeats, one per category/attribute pair.
        /// </summary>
        public static IFormInfo[] GetFormInfo(FormContext formContext, string[] categoryNames, string[][] attributeNames) {
            _LoadPlugins();

            Dictionary<string, object> uniqueCategoryNames;
            var uniqueFormInfo = new HashSet<IFormInfo>();
            var infos = new List<IFormInfo>();


            //If the first parameter was not passed in, then select all
            if (categoryNames == null || categoryNames.Length == 0) {
                //Since we're bringing everything back, we will return here
                var returnList = new List<IFormInfo>();
                foreach (var category in _FormInfos) {
                    foreach (var attributes in category.Value) {
                        foreach (var form in attributes.Value) {
                            // A formContext of zero matches nothing.
                            if ((form.Context & formContext) != 0) {
                                returnList.Add(form);
                            }
                        }
                    }
                }

                return returnList.ToArray();
            }
            //We need to start comparing the categories and attributes
            uniqueCategoryNames = new Dictionary<string, object>();

            for (var catIndex = 0; catIndex < categoryNames.Length; catIndex++) {
                //Exit loop if category isn't unqique
                if (uniqueCategoryNames.ContainsKey(categoryNames[catIndex] ?? string.Empty)) {
                    continue;
                }

                //Normalize categories so they always have at least empty string
                if (string.IsNullOrEmpty(categoryNames[catIndex])) {
                    categoryNames[catIndex] = string.Empty;
                }

                //Mark the current category as found and process the category
                uniqueCategoryNames[categoryNames[catIndex]] = null;

                Dictionary<string, List<IFormInfo>> attributeInfo;
                if (_FormInfos.TryGetValue(categoryNames[catIndex], out attributeInfo)) {
                    //If there are no attributes passed in, then go back everything for the category
                    if (attributeNames == null || attributeNames[catIndex] == null || attributeNames[catIndex].Length == 0) {
                        foreach (var formInfos in new List<List<IFormInfo>>(attributeInfo.Values)) {
                            if (formInfos != null && formInfos.Count > 0) {
                                foreach (var formInfo in formInfos) {
                                    if (((formInfo.Context & formContext) != 0) && !uniqueFormInfo.Contains(formInfo)) {
                                        uniqueFormInfo.Add(formInfo);
                                        infos.Add(formInfo);
                                    }
                                }
                            }
                        }
                    }
                    else //For each attribute within a category, if we find a perfect match, then return the expected form info
                    {
                        for (var attIndex = 0; attIndex < attributeNames[catIndex].Length; attIndex++) {
                            List<IFormInfo> attributeInfos;
                            if (!String.IsNullOrEmpty(attributeNames[catIndex][attIndex]) && attributeInfo.TryGetValue(attributeNames[catIndex][attIndex], out attributeInfos)) {
                                foreach (var formInfo in attributeInfos) {
                                    if (((formInfo.Context & formContext) != 0) && !uniqueFormInfo.Contains(formInfo)) {
                                        uniqueFormInfo.Add(formInfo);
                                        infos.Add(formInfo);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return infos.ToArray();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Registers the info under every category it names and, within each category, under every
        /// attribute name it reports. A null attribute list files it under the empty attribute
        /// name. Calling this twice adds the info twice.
        /// </summary>
        public static void AppendCustomCommandsExtensionInfo(ICommandsExtensionInfo commandsExtensionInfo) {
            //Validate categories
            var categoryNames = commandsExtensionInfo.CategoryNames;
            if (categoryNames == null) {
                // A null CategoryNames throws, and LoadExtensionsFromAssembly then traces it and
                // skips the rest of that assembly. An empty array registers nothing.
                throw new ArgumentNullException("ICommandsExtensionInfo.CategoryNames");
            }

            for (var catIndex = 0; catIndex < categoryNames.Length; catIndex++) {
                //Ensure there's at least an empty string
                if (categoryNames[catIndex] == null) {
                    // This writes back into the array returned by the info itself.
                    categoryNames[catIndex] = string.Empty;
                }

                //Make sure a dictionary entry exists for the specified form category
                Dictionary<string, List<ICommandsExtensionInfo>> attributeInfo;
                if (!_CommandsExtensionInfo.TryGetValue(categoryNames[catIndex], out attributeInfo)) {
                    attributeInfo = new Dictionary<string, List<ICommandsExtensionInfo>>();
                    _CommandsExtensionInfo.Add(categoryNames[catIndex], attributeInfo);
                }

                //Validate the forminfo by category
                var attributeNames = commandsExtensionInfo.GetCategoryAttributeNames(categoryNames[catIndex]);
                if (attributeNames == null) {
                    //Add an empty string if no attribute names were specified. This will pertain to all attributes in the category.
                    attributeNames = new[] {string.Empty};
                }

                //Add each forminfo under its category and attribute name
                for (var attIndex = 0; attIndex < attributeNames.Length; attIndex++) {
                    //Ensure there's at least an empty string
                    if (attributeNames[attIndex] == null) {
                        attributeNames[attIndex] = string.Empty;
                    }

                    //Make sure a dictionary entry exists for the specified form attribute
                    List<ICommandsExtensionInfo> formInfos;
                    if (!attributeInfo.TryGetValue(attributeNames[attIndex], out formInfos)) {
                        formInfos = new List<ICommandsExtensionInfo>();
                        attributeInfo.Add(attributeNames[attIndex], formInfos);
                    }
                    //Add the command extension info under the current category/attribute
                    formInfos.Add(commandsExtensionInfo);
                }
            }
        }

        /// <summary>
        /// Same registration rules as AppendCustomCommandsExtensionInfo, applied to form infos.
        /// </summary>
        public static void AppendCustomFormInfo(IFormInfo formInfo) {
            //Validate categories
            var categoryNames = formInfo.CategoryNames;
            if (categoryNames == null) {
                throw new ArgumentNullException("IFormInfo.CategoryNames");
            }

            for (var catIndex = 0; catIndex < categoryNames.Length; catIndex++) {
                //Ensure there's at least an empty string
                if (categoryNames[catIndex] == null) {
                    categoryNames[catIndex] = string.Empty;
                }

                //Make sure a dictionary entry exists for the specified form category
                Dictionary<string, List<IFormInfo>> attributeInfo;
                if (!_FormInfos.TryGetValue(categoryNames[catIndex], out attributeInfo)) {
                    attributeInfo = new Dictionary<string, List<IFormInfo>>();
                    _FormInfos.Add(categoryNames[catIndex], attributeInfo);
                }

                //Validate the forminfo by category
                var attributeNames = formInfo.GetCategoryAttributeNames(categoryNames[catIndex]);
                if (attributeNames == null) {
                    //Add an empty string if no attribute names were specified. This will pertain to all attributes in the category.
                    attributeNames = new[] {string.Empty};
                }

                //Add each forminfo under its category and attribute name
                for (var attIndex = 0; attIndex < attributeNames.Length; attIndex++) {
                    //Ensure there's at least an empty string
                    if (attributeNames[attIndex] == null) {
                        attributeNames[attIndex] = string.Empty;
                    }

                    //Make sure a dictionary entry exists for the specified form attribute
                    List<IFormInfo> formInfos;
                    if (!attributeInfo.TryGetValue(attributeNames[attIndex], out formInfos)) {
                        formInfos = new List<IFormInfo>();
                        attributeInfo.Add(attributeNames[attIndex], formInfos);
                    }
                    //Add the form info under the current category/attribute
                    formInfos.Add(formInfo);
                }
            }
        }
        #endregion
        #region Global Settings

        /// <summary>
        /// Null is ignored. An info with the same UniqueName replaces the earlier one.
        /// </summary>
        public static void AppenGlobalSettingsInfo(IGlobalSettingsInfo globalSettingsInfo)
        {
            if (globalSettingsInfo == null)
            {
                return;
            }
            
            _GlobalSettingsInfos[globalSettingsInfo.UniqueName] = globalSettingsInfo;
        }

        public static IGlobalSettingsInfo[] GlobalSettingsInfos {
            get
            {
                _LoadPlugins();
                return Sets.GetValueArray(_GlobalSettingsInfos);
            }
        }

        /// <summary>
        /// Returns the settings infos sorted by ascending FormPriority. Infos with equal priority
        /// keep the order of GlobalSettingsInfos.
        /// </summary>
        public static IGlobalSettingsInfo[] GlobalSettingsInfosByPriority
        {
            get
            {
                _LoadPlugins();
                var priorities = new SortedDictionary<FormPriority, List<IGlobalSettingsInfo>>();

                foreach (var globalSettingsInfo in GlobalSettingsInfos)
                {
                    List<IGlobalSettingsInfo> infos;
                    if(!priorities.TryGetValue(globalSettingsInfo.Priority, out infos))
                    {
                        infos = new List<IGlobalSettingsInfo>();
                        priorities[globalSettingsInfo.Priority] = infos;
                    }
                    infos.Add(globalSettingsInfo);
                }

                var result = new List<IGlobalSettingsInfo>();
                foreach (var prioritie in priorities) {
                    if (prioritie.Value != null) {
                        foreach (var item in prioritie.Value) {
                            result.Add(item);
                        }
                    }
                }

                return result.ToArray();
            }
        }

        /// <summary>
        /// Lets callers force the one-time plugin scan before registering or querying anything
        /// else.
        /// </summary>
        public static void EnsurePluginsLoaded() {
            _LoadPlugins();
        }
        #endregion

        #region AdministratorFormInfo
        /// <summary>
        /// Null is ignored. An info with the same UniqueName replaces the earlier one.
        /// </summary>
        public static void AppenAdministratorFormInfo(IAdministratorFormInfo administratorFormInfo)
        {
            if (administratorFormInfo == null) {
                return;
            }
            
            _AdministratorFormInfos[administratorFormInfo.UniqueName] = administratorFormInfo;
        }

        public static IAdministratorFormInfo[] AdministratorFormInfos {
            get
            {
                _LoadPlugins();
                return Sets.GetValueArray(_AdministratorFormInfos);
            }
        }
        #endregion
    }
}
