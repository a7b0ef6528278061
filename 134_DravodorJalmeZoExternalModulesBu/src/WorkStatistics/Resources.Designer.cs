namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска localized строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс через такие средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ресурса .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.Resources", typeof(Resources).Assembly);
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

        internal static string AdviseOnBeginWorkError {
            get {
                return ResourceManager.GetString("AdviseOnBeginWorkError", resourceCulture);
            }
        }

        internal static string AuthorAndDocumentSuffix {
            get {
                return ResourceManager.GetString("AuthorAndDocumentSuffix", resourceCulture);
            }
        }

        internal static string ConvertedRecords {
            get {
                return ResourceManager.GetString("ConvertedRecords", resourceCulture);
            }
        }

        internal static string DocumentCount {
            get {
                return ResourceManager.GetString("DocumentCount", resourceCulture);
            }
        }
        
        internal static string DocumentNotExistsWhileEndWork {
            get {
                return ResourceManager.GetString("DocumentNotExistsWhileEndWork", resourceCulture);
            }
        }

        internal static string EndWorkForced {
            get {
                return ResourceManager.GetString("EndWorkForced", resourceCulture);
            }
        }

        internal static string ErrorWhileBeginningActAs {
            get {
                return ResourceManager.GetString("ErrorWhileBeginningActAs", resourceCulture);
            }
        }

        internal static string ErrorWhileBeginningActAsFromNotSystemAccount {
            get {
                return ResourceManager.GetString("ErrorWhileBeginningActAsFromNotSystemAccount", resourceCulture);
            }
        }

        internal static string ErrorWhileEndingActAs {
            get {
                return ResourceManager.GetString("ErrorWhileEndingActAs", resourceCulture);
            }
        }

        internal static string ErrorWhileEndingWork {
            get {
                return ResourceManager.GetString("ErrorWhileEndingWork", resourceCulture);
            }
        }
        
        internal static string ErrorWhileObjectDeleting {
            get {
                return ResourceManager.GetString("ErrorWhileObjectDeleting", resourceCulture);
            }
        }
        
        internal static string ErrorWhileParentUpdating {
            get {
                return ResourceManager.GetString("ErrorWhileParentUpdating", resourceCulture);
            }
        }

        internal static string ErrorWhileSessionClonning {
            get {
                return ResourceManager.GetString("ErrorWhileSessionClonning", resourceCulture);
            }
        }
        
        internal static string ErrorWhileUpdatingAccessRights {
            get {
                return ResourceManager.GetString("ErrorWhileUpdatingAccessRights", resourceCulture);
            }
        }

        internal static string ErrorWhileUpdatingFileCard {
            get {
                return ResourceManager.GetString("ErrorWhileUpdatingFileCard", resourceCulture);
            }
        }
        
        internal static string ExceptionBeginWork {
            get {
                return ResourceManager.GetString("ExceptionBeginWork", resourceCulture);
            }
        }
        
        internal static string ExceptionEndWork {
            get {
                return ResourceManager.GetString("ExceptionEndWork", resourceCulture);
            }
        }

        internal static string LicenseNotAllowStatistics {
            get {
                return ResourceManager.GetString("LicenseNotAllowStatistics", resourceCulture);
            }
        }

        internal static string MultipleStatisticsLogDetectedForRolledUser {
            get {
                return ResourceManager.GetString("MultipleStatisticsLogDetectedForRolledUser", resourceCulture);
            }
        }
        
        internal static string MultipleStatisticsLogDetectedForUser {
            get {
                return ResourceManager.GetString("MultipleStatisticsLogDetectedForUser", resourceCulture);
            }
        }
        
        internal static string NoStatisticsApplicableDocumentTypesFound {
            get {
                return ResourceManager.GetString("NoStatisticsApplicableDocumentTypesFound", resourceCulture);
            }
        }
        
        internal static string RemovedEntries {
            get {
                return ResourceManager.GetString("RemovedEntries", resourceCulture);
            }
        }
        
        internal static string RemovingStatisticsEntriesDone {
            get {
                return ResourceManager.GetString("RemovingStatisticsEntriesDone", resourceCulture);
            }
        }
        
        internal static string RemovingStatisticsEntriesStart {
            get {
                return ResourceManager.GetString("RemovingStatisticsEntriesStart", resourceCulture);
            }
        }
        
        internal static string RolledAuthorAndDocumentSuffix {
            get {
                return ResourceManager.GetString("RolledAuthorAndDocumentSuffix", resourceCulture);
            }
        }
        
        internal static string StatisticEntryStorage {
            get {
                return ResourceManager.GetString("StatisticEntryStorage", resourceCulture);
            }
        }
        
        internal static string StatisticsEntryDisplayNameFormat {
            get {
                return ResourceManager.GetString("StatisticsEntryDisplayNameFormat", resourceCulture);
            }
        }
        
        internal static string StatisticsEntryDisplayNameFormatRolled {
            get {
                return ResourceManager.GetString("StatisticsEntryDisplayNameFormatRolled", resourceCulture);
            }
        }

        internal static string StatisticsRecordsConversionFinished {
            get {
                return ResourceManager.GetString("StatisticsRecordsConversionFinished", resourceCulture);
            }
        }
        
        internal static string StatisticsRecordsConversionStarted {
            get {
                return ResourceManager.GetString("StatisticsRecordsConversionStarted", resourceCulture);
            }
        }
        
        internal static string StatisticsSettingsObjectName {
            get {
                return ResourceManager.GetString("StatisticsSettingsObjectName", resourceCulture);
            }
        }
        
        internal static string StatisticsUpdateFinished {
            get {
                return ResourceManager.GetString("StatisticsUpdateFinished", resourceCulture);
            }
        }
        
        internal static string StatisticsUpdateRecords {
            get {
                return ResourceManager.GetString("StatisticsUpdateRecords", resourceCulture);
            }
        }
        
        internal static string StatisticsUpdateStarted {
            get {
                return ResourceManager.GetString("StatisticsUpdateStarted", resourceCulture);
            }
        }
        
        internal static string UnknownErrorInCheckUserWorkActivity {
            get {
                return ResourceManager.GetString("UnknownErrorInCheckUserWorkActivity", resourceCulture);
            }
        }

        internal static string UpdatingAccessRights {
            get {
                return ResourceManager.GetString("UpdatingAccessRights", resourceCulture);
            }
        }
    }
}
