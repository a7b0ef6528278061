namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Resources", typeof(Resources).Assembly);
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

        internal static string AcceptToExecutionCoExecutorsNotSpecified {
            get {
                return ResourceManager.GetString("AcceptToExecutionCoExecutorsNotSpecified", resourceCulture);
            }
        }
        
        internal static string AcceptToExecutionExecutorIsNotDepartmentAndCoExecutorsNotSpecified {
            get {
                return ResourceManager.GetString("AcceptToExecutionExecutorIsNotDepartmentAndCoExecutorsNotSpecified", resourceCulture);
            }
        }
        
        internal static string AcceptToExecutionExecutorNotFound {
            get {
                return ResourceManager.GetString("AcceptToExecutionExecutorNotFound", resourceCulture);
            }
        }
        
        internal static string AcceptToExecutionPointLockedByUser {
            get {
                return ResourceManager.GetString("AcceptToExecutionPointLockedByUser", resourceCulture);
            }
        }
        
        internal static string AcceptToExecutionRoutePointNotActive {
            get {
                return ResourceManager.GetString("AcceptToExecutionRoutePointNotActive", resourceCulture);
            }
        }
        
        internal static string AutomaticallyChangedExecutorText {
            get {
                return ResourceManager.GetString("AutomaticallyChangedExecutorText", resourceCulture);
            }
        }
        
        internal static string CreatingExternalModule {
            get {
                return ResourceManager.GetString("CreatingExternalModule", resourceCulture);
            }
        }
        
        internal static string DeploySchemeStarted {
            get {
                return ResourceManager.GetString("DeploySchemeStarted", resourceCulture);
            }
        }
        
        internal static string MSG_TASK_INFO {
            get {
                return ResourceManager.GetString("MSG_TASK_INFO", resourceCulture);
            }
        }
        
        internal static string NoCategoryBusinesslogic {
            get {
                return ResourceManager.GetString("NoCategoryBusinesslogic", resourceCulture);
            }
        }
        
        internal static string NoRecordsInDictionaryText {
            get {
                return ResourceManager.GetString("NoRecordsInDictionaryText", resourceCulture);
            }
        }
        
        internal static string NotActiveExecutorText {
            get {
                return ResourceManager.GetString("NotActiveExecutorText", resourceCulture);
            }
        }
        
        internal static string NotActiveUsersText {
            get {
                return ResourceManager.GetString("NotActiveUsersText", resourceCulture);
            }
        }
        
        internal static string PointWasAutomaticallyCompletedSystemText {
            get {
                return ResourceManager.GetString("PointWasAutomaticallyCompletedSystemText", resourceCulture);
            }
        }
        
        internal static string ProcessedSystemReactionTimeOutReportText {
            get {
                return ResourceManager.GetString("ProcessedSystemReactionTimeOutReportText", resourceCulture);
            }
        }
        
        internal static string ProcessedSystemReactionTimeOutWithApprovalResultReportText {
            get {
                return ResourceManager.GetString("ProcessedSystemReactionTimeOutWithApprovalResultReportText", resourceCulture);
            }
        }
        
        internal static string ProcessingTasksColoring {
            get {
                return ResourceManager.GetString("ProcessingTasksColoring", resourceCulture);
            }
        }
        
        internal static string ProcessingTasksColoringDone {
            get {
                return ResourceManager.GetString("ProcessingTasksColoringDone", resourceCulture);
            }
        }
        
        internal static string TaskAlreadyClosed {
            get {
                return ResourceManager.GetString("TaskAlreadyClosed", resourceCulture);
            }
        }
        
        internal static string TaskCancelledByUser {
            get {
                return ResourceManager.GetString("TaskCancelledByUser", resourceCulture);
            }
        }
        
        internal static string TaskClosed {
            get {
                return ResourceManager.GetString("TaskClosed", resourceCulture);
            }
        }
        
        internal static string TaskColoringDueDateApproachingLogMsg {
            get {
                return ResourceManager.GetString("TaskColoringDueDateApproachingLogMsg", resourceCulture);
            }
        }
        
        internal static string TaskColoringForTodayLogMsg {
            get {
                return ResourceManager.GetString("TaskColoringForTodayLogMsg", resourceCulture);
            }
        }
        
        internal static string TaskColoringOverdueLogMsg {
            get {
                return ResourceManager.GetString("TaskColoringOverdueLogMsg", resourceCulture);
            }
        }
        
        internal static string TaskColoringRemoveAllLogMsg {
            get {
                return ResourceManager.GetString("TaskColoringRemoveAllLogMsg", resourceCulture);
            }
        }
        
        internal static string TaskColoringRemoveFarFromDueDateLogMsg {
            get {
                return ResourceManager.GetString("TaskColoringRemoveFarFromDueDateLogMsg", resourceCulture);
            }
        }
        
        internal static string TaskColoringRemoveNotDeadlinedAndNotTodayLogMsg {
            get {
                return ResourceManager.GetString("TaskColoringRemoveNotDeadlinedAndNotTodayLogMsg", resourceCulture);
            }
        }
        
        internal static string TaskExpiredNotificationContent {
            get {
                return ResourceManager.GetString("TaskExpiredNotificationContent", resourceCulture);
            }
        }
        
        internal static string TaskTermApproachNotificationContent {
            get {
                return ResourceManager.GetString("TaskTermApproachNotificationContent", resourceCulture);
            }
        }
        
        internal static string UnableDetermineAddressErrorText {
            get {
                return ResourceManager.GetString("UnableDetermineAddressErrorText", resourceCulture);
            }
        }
        
        internal static string UnableToStartModule {
            get {
                return ResourceManager.GetString("UnableToStartModule", resourceCulture);
            }
        }

        internal static string ValidatingExternalModulesInformation {
            get {
                return ResourceManager.GetString("ValidatingExternalModulesInformation", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Документ добавлен в папку..
        /// </summary>
        internal static string GoodStatus {
            get {
                return ResourceManager.GetString("GoodStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на У исполнителя {0} не указано подразделение..
        /// </summary>
        internal static string NotDepartmentExecutor {
            get {
                return ResourceManager.GetString("NotDepartmentExecutor", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка &quot;{0}&quot; не найдена среди папок исполнителя {1}..
        /// </summary>
        internal static string NotFolderExecutor {
            get {
                return ResourceManager.GetString("NotFolderExecutor", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Папка &quot;{0}&quot; не найдена среди папок подразделения исполнителя {1}..
        /// </summary>
        internal static string NotFolderInDepartmentExecutor {
            get {
                return ResourceManager.GetString("NotFolderInDepartmentExecutor", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на У исполнителя {0} нет точки входа (корневой папки)..
        /// </summary>
        internal static string NotRootFolder {
            get {
                return ResourceManager.GetString("NotRootFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на У подразделения {0} нет корневой папки..
        /// </summary>
        internal static string NotRootFolderInDepartment {
            get {
                return ResourceManager.GetString("NotRootFolderInDepartment", resourceCulture);
            }
        }
    }
}
