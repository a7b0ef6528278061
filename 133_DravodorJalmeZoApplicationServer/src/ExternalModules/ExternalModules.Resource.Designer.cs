namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // посредством такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.ExternalModules.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AdministratorsPermissionsNeed {
            get {
                return ResourceManager.GetString("AdministratorsPermissionsNeed", resourceCulture);
            }
        }
        
        internal static string ApplyConfigFinish {
            get {
                return ResourceManager.GetString("ApplyConfigFinish", resourceCulture);
            }
        }
        
        internal static string ApplyConfigStart {
            get {
                return ResourceManager.GetString("ApplyConfigStart", resourceCulture);
            }
        }
        
        internal static string AssemblyDownloadError {
            get {
                return ResourceManager.GetString("AssemblyDownloadError", resourceCulture);
            }
        }
        
        internal static string AssemblyExternalModule {
            get {
                return ResourceManager.GetString("AssemblyExternalModule", resourceCulture);
            }
        }
        
        internal static string AssemblyInvalidPointed {
            get {
                return ResourceManager.GetString("AssemblyInvalidPointed", resourceCulture);
            }
        }
        
        internal static string AssemblyNotContainTypeExternalModuleInterface {
            get {
                return ResourceManager.GetString("AssemblyNotContainTypeExternalModuleInterface", resourceCulture);
            }
        }
        
        internal static string AssemblyNotFound {
            get {
                return ResourceManager.GetString("AssemblyNotFound", resourceCulture);
            }
        }
        
        internal static string AssemblyTypeMissmatch {
            get {
                return ResourceManager.GetString("AssemblyTypeMissmatch", resourceCulture);
            }
        }
        
        internal static string AssemblyTypeWithoutEmptyConstructor {
            get {
                return ResourceManager.GetString("AssemblyTypeWithoutEmptyConstructor", resourceCulture);
            }
        }
        
        internal static string Attempt {
            get {
                return ResourceManager.GetString("Attempt", resourceCulture);
            }
        }
        
        internal static string AttemptingToRecoverConnection {
            get {
                return ResourceManager.GetString("AttemptingToRecoverConnection", resourceCulture);
            }
        }
        
        internal static string ConnectionCheck {
            get {
                return ResourceManager.GetString("ConnectionCheck", resourceCulture);
            }
        }
        
        internal static string ConnectionCheckEndedSuccessfully {
            get {
                return ResourceManager.GetString("ConnectionCheckEndedSuccessfully", resourceCulture);
            }
        }
        
        internal static string ConnectionCheckThreadUnexpectedError {
            get {
                return ResourceManager.GetString("ConnectionCheckThreadUnexpectedError", resourceCulture);
            }
        }
        
        internal static string ConnectionCheckUnexpectedError {
            get {
                return ResourceManager.GetString("ConnectionCheckUnexpectedError", resourceCulture);
            }
        }
        
        internal static string ConnectionLost {
            get {
                return ResourceManager.GetString("ConnectionLost", resourceCulture);
            }
        }
        
        internal static string CreatedExternalModule {
            get {
                return ResourceManager.GetString("CreatedExternalModule", resourceCulture);
            }
        }
        
        internal static string ExtermoduleStartError {
            get {
                return ResourceManager.GetString("ExtermoduleStartError", resourceCulture);
            }
        }
        
        internal static string ExternalModuleAttached {
            get {
                return ResourceManager.GetString("ExternalModuleAttached", resourceCulture);
            }
        }
        
        internal static string ExternalModuleAttachError {
            get {
                return ResourceManager.GetString("ExternalModuleAttachError", resourceCulture);
            }
        }
        
        internal static string ExternalModuleAttaching {
            get {
                return ResourceManager.GetString("ExternalModuleAttaching", resourceCulture);
            }
        }
        
        internal static string ExternalModuleCreationError {
            get {
                return ResourceManager.GetString("ExternalModuleCreationError", resourceCulture);
            }
        }
        
        internal static string ExternalModuleDoesNotSupportInterface {
            get {
                return ResourceManager.GetString("ExternalModuleDoesNotSupportInterface", resourceCulture);
            }
        }
        
        internal static string ExternalModuleDownloadError {
            get {
                return ResourceManager.GetString("ExternalModuleDownloadError", resourceCulture);
            }
        }
        
        internal static string ExternalModuleException {
            get {
                return ResourceManager.GetString("ExternalModuleException", resourceCulture);
            }
        }
        
        internal static string ExternalModuleLaunch {
            get {
                return ResourceManager.GetString("ExternalModuleLaunch", resourceCulture);
            }
        }
        
        internal static string ExternalModuleLaunchError {
            get {
                return ResourceManager.GetString("ExternalModuleLaunchError", resourceCulture);
            }
        }
        
        internal static string ExternalModuleLaunching {
            get {
                return ResourceManager.GetString("ExternalModuleLaunching", resourceCulture);
            }
        }
        
        internal static string ExternalModuleLinkNotRemoved {
            get {
                return ResourceManager.GetString("ExternalModuleLinkNotRemoved", resourceCulture);
            }
        }
        
        internal static string ExternalModuleNotFound {
            get {
                return ResourceManager.GetString("ExternalModuleNotFound", resourceCulture);
            }
        }
        
        internal static string ExternalModuleNotStarted {
            get {
                return ResourceManager.GetString("ExternalModuleNotStarted", resourceCulture);
            }
        }
        
        internal static string ExternalModulesControlNotAllowedInTransaction {
            get {
                return ResourceManager.GetString("ExternalModulesControlNotAllowedInTransaction", resourceCulture);
            }
        }
        
        internal static string ExternalModuleStartedAlready {
            get {
                return ResourceManager.GetString("ExternalModuleStartedAlready", resourceCulture);
            }
        }
        
        internal static string ExternalModuleStartedAlreadyName {
            get {
                return ResourceManager.GetString("ExternalModuleStartedAlreadyName", resourceCulture);
            }
        }
        
        internal static string ExternalModuleStartedLaunchedAlreadyName {
            get {
                return ResourceManager.GetString("ExternalModuleStartedLaunchedAlreadyName", resourceCulture);
            }
        }
        
        internal static string ExternalModuleStartError {
            get {
                return ResourceManager.GetString("ExternalModuleStartError", resourceCulture);
            }
        }
        
        internal static string ExternalModuleStartMethodError {
            get {
                return ResourceManager.GetString("ExternalModuleStartMethodError", resourceCulture);
            }
        }
        
        internal static string ExternalModuleStopped {
            get {
                return ResourceManager.GetString("ExternalModuleStopped", resourceCulture);
            }
        }
        
        internal static string ExternalModuleStoppingError {
            get {
                return ResourceManager.GetString("ExternalModuleStoppingError", resourceCulture);
            }
        }
        
        internal static string ExternalModuleURLForDeleting {
            get {
                return ResourceManager.GetString("ExternalModuleURLForDeleting", resourceCulture);
            }
        }
        
        internal static string LocalExternalModuleStartError {
            get {
                return ResourceManager.GetString("LocalExternalModuleStartError", resourceCulture);
            }
        }
        
        internal static string MalformedExtrnalModuleConfig {
            get {
                return ResourceManager.GetString("MalformedExtrnalModuleConfig", resourceCulture);
            }
        }
        
        internal static string OBJECT_NOT_EXISTS {
            get {
                return ResourceManager.GetString("OBJECT_NOT_EXISTS", resourceCulture);
            }
        }
        
        internal static string PermissionsAbsent {
            get {
                return ResourceManager.GetString("PermissionsAbsent", resourceCulture);
            }
        }
        
        internal static string ReconnectionError {
            get {
                return ResourceManager.GetString("ReconnectionError", resourceCulture);
            }
        }
        
        internal static string RecoverConnectionError {
            get {
                return ResourceManager.GetString("RecoverConnectionError", resourceCulture);
            }
        }
        
        internal static string StatusErrorExternalModuleStarting {
            get {
                return ResourceManager.GetString("StatusErrorExternalModuleStarting", resourceCulture);
            }
        }
        
        internal static string StatusErrorExternalModuleStopping {
            get {
                return ResourceManager.GetString("StatusErrorExternalModuleStopping", resourceCulture);
            }
        }
        
        internal static string UnavailableFindLoader {
            get {
                return ResourceManager.GetString("UnavailableFindLoader", resourceCulture);
            }
        }
        
        internal static string URLBuilInServiceFormatInvalid {
            get {
                return ResourceManager.GetString("URLBuilInServiceFormatInvalid", resourceCulture);
            }
        }
        
        internal static string URLInvalid {
            get {
                return ResourceManager.GetString("URLInvalid", resourceCulture);
            }
        }
        
        internal static string URLLocalServiceFormatInvalid {
            get {
                return ResourceManager.GetString("URLLocalServiceFormatInvalid", resourceCulture);
            }
        }
        
        internal static string URLParameterNotUniq {
            get {
                return ResourceManager.GetString("URLParameterNotUniq", resourceCulture);
            }
        }
        
        internal static string URLParametersInvalid {
            get {
                return ResourceManager.GetString("URLParametersInvalid", resourceCulture);
            }
        }
    }
}
