namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        /// <summary>
        /// Created lazily on first access and then reused; the check is not locked, so concurrent
        /// first calls may each build one, with the last one kept.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Null means lookups use the current thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The name must match the embedded .resx manifest name, or every property
                    // returns null.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.Resource", typeof(Resource).Assembly);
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
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This wizard will perform selected actions to export or import solution of {0} application from XML file.
        /// </summary>
        internal static string ChooseModePage_label1_Text {
            get {
                // Format argument {0} is the product name.
                return ResourceManager.GetString("ChooseModePage_label1_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Click &quot;Next&quot; when ready to finish {0} solution importing or exporting.
        /// </summary>
        internal static string ChooseModePage_label2_Text {
            get {
                // Format argument {0} is the product name.
                return ResourceManager.GetString("ChooseModePage_label2_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} solution (*.xml)|*.xml|All files (*.*)|*.*.
        /// </summary>
        internal static string ChooseSaveOpenDumpFilePage_Open_SaveFD_Filter {
            get {
                // Pipe-separated open-file-dialog filter; {0} is the product name.
                return ResourceManager.GetString("ChooseSaveOpenDumpFilePage_Open_SaveFD_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Select and open or create {0} solution file..
        /// </summary>
        internal static string ChooseSaveOpenDumpFilePage_PageDescription {
            get {
                // Format argument {0} is the product name.
                return ResourceManager.GetString("ChooseSaveOpenDumpFilePage_PageDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Solution file selecting.
        /// </summary>
        internal static string ChooseSaveOpenDumpFilePage_PageTitle {
            get {
                // No placeholders, although callers still pass the product name to string.Format.
                return ResourceManager.GetString("ChooseSaveOpenDumpFilePage_PageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Specify {0} solution file name..
        /// </summary>
        internal static string ChooseSaveOpenDumpFilePage_toolTip1_Tag {
            get {
                // Used both as the tooltip tag and as the tooltip text for the path box.
                return ResourceManager.GetString("ChooseSaveOpenDumpFilePage_toolTip1_Tag", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Save {0} solution in a file.
        /// </summary>
        internal static string ChooseSolutionForExportText {
            get {
                // Format argument {0} is the product name.
                return ResourceManager.GetString("ChooseSolutionForExportText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Save {0} solution to database.
        /// </summary>
        internal static string ChooseSolutionForImportText {
            get {
                // Format argument {0} is the product name.
                return ResourceManager.GetString("ChooseSolutionForImportText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Destination solution file:{1}&apos;{0}&apos;.
        /// </summary>
        internal static string DestinationSolutionFileName {
            get {
                // {0} is the file path and {1} sits between the label and the quoted path.
                return ResourceManager.GetString("DestinationSolutionFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Dump file location must be in {0} application context.
        /// </summary>
        internal static string DumpFilePathParameter {
            get {
                // One of the argument descriptions substituted into PossibleCLArguments.
                return ResourceManager.GetString("DumpFilePathParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на - Elapsed time: {0} s
        ///- Stop the service
        ///-------------------------------------------------------------------------------------·.
        /// </summary>
        internal static string ElapsedTimeStopTheService {
            get {
                // {0} is an elapsed time in seconds; the text spans several lines.
                return ResourceManager.GetString("ElapsedTimeStopTheService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Exporting {0} solution from MySQL database fails..
        /// </summary>
        internal static string ExportSolutionErrorText {
            get {
                // Format argument {0} is the product name.
                return ResourceManager.GetString("ExportSolutionErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} file does not exist.
        /// </summary>
        internal static string FileDoesNotExistErrorText {
            get {
                // Format argument {0} is a file name.
                return ResourceManager.GetString("FileDoesNotExistErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на /? | -? | ?  - Program help.
        /// </summary>
        internal static string HelpParameter {
            get {
                // Substituted as argument {0} of PossibleCLArguments.
                return ResourceManager.GetString("HelpParameter", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key must exist in the .resx; otherwise this returns null.
        /// </summary>
        internal static string ImportSolutionErrorText {
            get {
                return ResourceManager.GetString("ImportSolutionErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap install_banner {
            get {
                // Returns null if the resource is missing; the cast then passes the null through.
                object obj = ResourceManager.GetObject("install_banner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Invalid wizard mode: &apos;{0}&apos;.
        /// </summary>
        internal static string InvalidWizardMode {
            get {
                // {0} is the rejected -m value as typed.
                return ResourceManager.GetString("InvalidWizardMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} solution to XML File Deployer.
        /// </summary>
        internal static string MainForm_Text {
            get {
                // {0} is the product name; also used as the caption of error boxes in Program.
                return ResourceManager.GetString("MainForm_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на my.ini file location.
        /// </summary>
        internal static string MyIniFilePathParameter {
            get {
                // Substituted as argument {6} of PossibleCLArguments by MainForm.
                return ResourceManager.GetString("MyIniFilePathParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Not found {0} instance of MySQL server. Application exits..
        /// </summary>
        internal static string NotFoundInstanceText {
            get {
                // Format argument {0} is the product name.
                return ResourceManager.GetString("NotFoundInstanceText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Solution data not found in {0} MySQL database.
        /// </summary>
        internal static string NotFoundSolutionsMysqlErrorText {
            get {
                // Format argument {0} is the product name.
                return ResourceManager.GetString("NotFoundSolutionsMysqlErrorText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Parameter &apos;{0}&apos; absense..
        /// </summary>
        internal static string ParameterAbsense {
            get {
                // {0} is the key that had no value after it.
                return ResourceManager.GetString("ParameterAbsense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Possible command line arguments:
        ///{0}{1} ({2} | -m export | -m import) - Wizard operation mode, sequence: parameter + action description.
        ///{0}{1} -fp -fp path to {3} solution XML file - application will be open a solution file or will be create it with initial saving.
        ///{0}{1} -pmi -pmi &apos;path to my.ini file&apos; - my.ini file location.
        ///{0}{0}Example: {3} -fp -fp d:\Temp\F_TS.XML -m import.
        /// </summary>
        internal static string PossibleCLArguments {
            get {
                // MainForm passes seven arguments: help, new line, mode, new line, dump file, new
                // line, my.ini. Placeholders in the text must stay within {0} to {6}, or
                // string.Format throws FormatException.
                return ResourceManager.GetString("PossibleCLArguments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Selected file {0} does not exist.
        /// </summary>
        internal static string SelectedFileNotExists {
            get {
                // Thrown from import validation when the chosen path does not exist; {0} is that
                // path.
                return ResourceManager.GetString("SelectedFileNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Create a new or select a solution file..
        /// </summary>
        internal static string SelectingSolutionFileText {
            get {
                // Format argument {0} is the product name.
                return ResourceManager.GetString("SelectingSolutionFileText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Service &apos;{0}&apos; solution not found.
        /// </summary>
        internal static string ServiceSolutionNotFound {
            get {
                // {0} is a service name.
                return ResourceManager.GetString("ServiceSolutionNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Side_banner {
            get {
                object obj = ResourceManager.GetObject("Side_banner", resourceCulture);
                // Returns null if the resource is missing.
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспорт {0} solution в файл.
        /// </summary>
        internal static string SolutionExportToFile {
            get {
                // Format argument {0} is the product name.
                return ResourceManager.GetString("SolutionExportToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Opening a {0} solution File..
        /// </summary>
        internal static string SolutionFileOpening {
            get {
                // Used as the dialog title in import mode, with no format arguments.
                return ResourceManager.GetString("SolutionFileOpening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Saving a created {0} solution File with initial values..
        /// </summary>
        internal static string SolutionFileSaving {
            get {
                // Used as the dialog title in export mode, with no format arguments.
                return ResourceManager.GetString("SolutionFileSaving", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт {0} solution из файла.
        /// </summary>
        internal static string SolutionImportFile {
            get {
                // Format argument {0} is the product name.
                return ResourceManager.GetString("SolutionImportFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Source solution file:{1}&apos;{0}&apos;.
        /// </summary>
        internal static string SourceSolutionFileName {
            get {
                // Same layout as DestinationSolutionFileName: {0} is the path and {1} comes before
                // it.
                return ResourceManager.GetString("SourceSolutionFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The process of starting the service has stopped without starting completely..
        /// </summary>
        internal static string TheProcessOfStartingTheServiceHasStoppedWithoutStartingCompletely {
            get {
                // Plain text with no placeholders.
                return ResourceManager.GetString("TheProcessOfStartingTheServiceHasStoppedWithoutStartingCompletely", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The time allotted for starting the service has expired..
        /// </summary>
        internal static string TheTimeAllotedForStartingTheServiceHasExpired {
            get {
                // Plain text with no placeholders.
                return ResourceManager.GetString("TheTimeAllotedForStartingTheServiceHasExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Overriting an existing file is not allowed - &apos;{0}&apos;. Please select another file..
        /// </summary>
        internal static string ToOverriteExistingFile {
            get {
                // {0} is the existing file that export would overwrite.
                return ResourceManager.GetString("ToOverriteExistingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknow command line argument: &apos;{0}&apos;..
        /// </summary>
        internal static string UnknowCLKey {
            get {
                // {0} is the unrecognized argument as typed.
                return ResourceManager.GetString("UnknowCLKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Warning.
        /// </summary>
        internal static string Warning {
            get {
                // Caption of the overwrite confirmation box.
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на This wizard will perform selected actions to export or import solution of {0} application from XML file.
        ///
        ///Click &quot;Next&quot; to continue or click &quot;Cancel&quot; to exit the wizard..
        /// </summary>
        internal static string WelcomePage_InfoLabel_Text {
            get {
                // Format argument {0} is the product name; the text spans several lines.
                return ResourceManager.GetString("WelcomePage_InfoLabel_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wizard operation mode: export | import (default - value will be selected automatically, if it specified with &apos;-fp&apos;).
        /// </summary>
        internal static string WizardModeParameter {
            get {
                // Substituted as argument {2} of PossibleCLArguments.
                return ResourceManager.GetString("WizardModeParameter", resourceCulture);
            }
        }
    }
}
