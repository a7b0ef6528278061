/*
 * Hosts the business logic as an external module of the application server. The constructor hands
 * the base class a trace source and a module path and logs start-up, while Dispose logs shutdown
 * once base cleanup has run. For each user session the base class needs served,
 * CreateServerSession wraps it in a ServerSession. SupportedInterfaceNames lists every name by
 * which configuration may refer to this module.
 */
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic
{
    /// <summary>
    /// Main reference to the external module
    /// </summary>
    public class ExternalModule : ExternalModuleBase, ISupportedInterfaceNamesProvider
    {
        #region Initialization

        /// <summary>
        /// The base class receives the main trace source and the fixed string
        /// "JalmeZo/BusinessLogic"; the same trace source instance is used for the start and stop
        /// messages below.
        /// </summary>
        public ExternalModule() : base(TraceSources.Main.Instance, "JalmeZo/BusinessLogic")
        {
            // Runs only after the base constructor has finished, so the running message is written
            // once base initialization has succeeded.
            TraceSources.Main.Instance.TraceInformation(Resource.BusinessLogicRunning);
        }

        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first, so the stopped message follows base cleanup; it is logged
            // whether disposing is true or false.
            base.Dispose(disposing);

            TraceSources.Main.Instance.TraceInformation(Resource.BusinessLogicStopped);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Each call returns a new ServerSession built from the given internal session and location
        /// string, passed on unchanged.
        /// </summary>
        protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
        {
            return new ServerSession(internalSession, locationString);
        }

        #endregion

        #region ISupportedInterfaceNamesProvider

        public string[] SupportedInterfaceNames
        {
            get
            {
                // A new array is built on every get, so a caller that changes its copy does not
                // affect later reads. The first two entries are plain text names kept for
                // configuration that refers to the module that way. The rest come from
                // typeof(...).FullName, so they follow a rename of an interface or namespace at
                // compile time.
                return new[]
                {
                    "Business logic", // The old configuration references the business logic by this name!
                    "Business logic 2",
                    typeof(global::CallaTia.IBusinessLogic).FullName, // To make configuration simple
                    typeof(global::Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2).FullName, // To make configuration simple
                    typeof(ApplicationServer.Managment.TaskManager.ITaskExecutor).FullName, // To make configuration simple
                    typeof(global::Dravodor.JalmeZo.BusinessLogic.WorkStatistics.IWorkStatistics).FullName, // To make configuration simple
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.IRegistrationManager2).FullName,
                    typeof(global::Dravodor.JalmeZo.BusinessLogic.WorkStatistics.IWorkStatistics).FullName,
                    typeof(Routes.IRouteManager).FullName,
                    typeof(Routes.IRouteManager2).FullName,
                    typeof(Routes.IRouteManager3).FullName,
                    typeof(global::Dravodor.JalmeZo.ApplicationServer.Utilities.Events.IPersistentEventsManager).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory.IDocumentTypeExtenderCategory).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Calendar.ICalendarManager).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.INotificationManager).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport.IDocumentLibraryManagement).FullName,
                    typeof(DocumentsLibrary.ImportExport.IDocumentLibraryManagement2).FullName,
                    typeof(Routes.ITemplateRouteManager).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.WordTemplates.IWordTemplateManager).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Scanning.IOCRManager).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Attachments.IAttachmentsManager).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.IUsersAndDepartmentsManager).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.IUsersAndDepartmentsManager2).FullName,
                    typeof(global::Dravodor.JalmeZo.ApplicationServer.Licensing.IModuleLicensing).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.IRouteStorageManager).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.PDFConverter.IPDFConverterManager).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.DeferredAddLinks.IDeferredAddLinksManager).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing.IMailingManagement).FullName,
                    typeof(global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.IFileHandling).FullName
                };
            }
        }

        #endregion
    }
}
