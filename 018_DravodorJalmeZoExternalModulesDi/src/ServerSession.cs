/*
 * Sets up and serves one user's session with the digital signature module. The constructor
 * switches the thread to the solution culture, starts the token authentication and business logic
 * modules, and updates the module schema according to the signature status license. Only under
 * that license does it start a controller that turns signature add and remove events into queued
 * document records. GetInterface then maps requested interface names to service objects built on
 * the caller's session. Dispose stops the controller and its queue host.
 */
using System;
using System.Globalization;
using System.Threading;

using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;

using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Versioning;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Verify;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Export;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Export.Single;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.Sign;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Mailing;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Licensing;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Queue;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.SignatureStatus.Queue.Reload;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature
{
    /// <summary>
    /// Server-side external module session.
    /// </summary>
    class ServerSession
        : ServerSessionBase
    {
        /// <summary>
        /// The owning module, kept so that GetInterface can return its shared authentication
        /// algorithms provider.
        /// </summary>
        ExternalModule _ExternalModule;

        /// <summary>
        /// The culture built from the solution's IETF language tag and applied to the thread during
        /// construction.
        /// </summary>
        CultureInfo _SolutionCultureInfo;

		#region SignatureStatusSettings stuff

		/// <summary>
		/// Both fields stay null unless the signature status feature is licensed; Dispose passes
		/// them to TryDispose in either case.
		/// </summary>
		QueueHost _SignatureStatusQueueHost;
        Controller _SignatureStatusController;

        #endregion

        /// <summary>
        /// Constructor. Starts the session.
        /// </summary>
        public ServerSession(
            FD.IUserSession internalUserSession
            , string externalModuleLS
            , ExternalModule externalModule
            )
            : base(internalUserSession, externalModuleLS)
        {
            try
            {
                ISession session = (ISession)internalUserSession;
                ApplicationServer.Utilities.SessionHolder sessionHolder = new ApplicationServer.Utilities.SessionHolder(session);
                // A tag such as en-US is turned into a CultureInfo; an unknown tag makes this call
                // throw, which the catch below traces and rethrows.
                _SolutionCultureInfo = CultureInfo.GetCultureInfoByIetfLanguageTag(session.LocalizationManager.SolutionCultureName);
                Thread.CurrentThread.CurrentCulture = _SolutionCultureInfo;
                Thread.CurrentThread.CurrentUICulture = _SolutionCultureInfo;

				// Starts the two named modules with this session before the schema update and the
				// signature status controller are set up.
				ExternalModuleHelper.CreateAndStartExternalModules(
                    session,
                    TraceSources.Main.Instance,
					new string[] { "TokenAuthentication", "Business logic" }
                    );

                _ExternalModule = externalModule;
                var licenseValidator = new LicenseValidator();
                // This single license result drives two later steps: whether the schema loader
                // imports the signature status category and whether the controller is started.
                bool signatureStatusLicensed = licenseValidator.CheckLicense(session);
                VersionUpdater versionUpdater =
                    new VersionUpdater(session, new SchemaLoader(session, signatureStatusLicensed));
                versionUpdater.StartUpdate();

                if (signatureStatusLicensed)
                {
                    _InitSignatureStatusController(session);
                }
                // Plugin copying comes last and cannot fail construction, because _CopyPlugins
                // only traces its errors.
                _CopyPlugins();
                TraceSources.Main.Instance.TraceInformation("Digital signature module ready (export-import single pack features)");
            }
            catch (Exception ex)
            {
                // Any start-up failure is written at information level with its full stack trace
                // and then rethrown, so the module's CreateServerSession fails as well.
                TraceSources.Main.Instance.TraceInformation(ex.ToString());
                throw;
            }
        }

        private void _InitSignatureStatusController(ISession session)
        {
            // The build order follows the dependencies: the queue host supplies the queue, the
            // processor writes records to that queue and marks documents through the marker, and
            // the controller feeds events to the processor before Start is called on it.
            _SignatureStatusQueueHost = new QueueHost(session);
            DocumentMarker documentMarker = new DocumentMarker(session);
            var processor = new SignatureAddRemoveProcessor(session, _SignatureStatusQueueHost.Queue, documentMarker);
            _SignatureStatusController = new Controller(session, processor);
            _SignatureStatusController.Start();
            TraceSources.Main.Instance.TraceInformation("Signature status controller started");
        }

        private void _CopyPlugins()
        {
            try
            {
                _CopyPlugins(typeof(ServerSession));
            }
            catch (Exception e)
            {
                TraceSources.Main.Instance.TraceError(e.ToString());
            }
        }

        /// <summary>
        /// Implementation of <see cref="ApplicationServer.ExternalModules.Implementation.ServerSessionBase.GetInterface">ServerSessionBase.GetInterface</see> abstract method.
        /// </summary>
        /// <param name="userSession">user session object</param>
        /// <param name="interfaceName">name of the requested interface</param>
        /// <returns>The requested interface_objRef.</returns>
        /// <remarks>If the requested interface is not supported by this module, method throws <see cref="System.NotSupportedException">NotSupportedException</see>.</remarks>
        public override MarshalByRefObject GetInterface(
            FD.IUserSession userSession
            , string interfaceName
            )
        {
            ISession session = (ISession)userSession;
            // Names are compared exactly against the interfaces' full type names, except for the
            // authentication provider, which uses a fixed string. Each matching branch builds a
            // new object per call, except the provider, which is shared.
            if (interfaceName == typeof(ISignatureVerifier).FullName)
            {
                // The verifier receives two sessions: this session's internal session, used to
                // read user properties and decrypt, and the caller's session, whose ActAsUserOID
                // chooses the user for the verification run.
                return new SignatureVerifier((ISession)this.InternalUserSession, session);
            }
            else if (interfaceName == typeof(IDigitalSignatureImport).FullName)
            {
                // The import object receives its own SignatureUserProperties, built on the
                // caller's session.
                ISignatureUserProperties userProperties = new SignatureUserProperties(session);
                return new DigitalSignatureImport(
                    session.ObjectDataManager,
                    session.TransactionManager,
                    userProperties);
            }
            else if (interfaceName == typeof(IDigitalSignatureExportManager).FullName)
            {
                return new DigitalSignatureExportManager(session.ObjectDataManager);
            }
            else if (interfaceName == typeof(IDigitalSignatureSinglePackageExport).FullName)
            {
                return new DigitalSignatureSinglePackageExport(session.ObjectDataManager);
            }
            else if (interfaceName == "Server Authentication Algorithms Provider")
            {
                return (_ExternalModule.AuthenticationAlgorithmsProvider);
            }
            else if (interfaceName == typeof(ISignatureUserProperties).FullName)
            {
                return new SignatureUserProperties(session);
            }
            else if (interfaceName == typeof(IMailingManagement).FullName)
            {
                return new MailingManagement(session);
            }
            else
            {
                // Any other name is rejected, with the requested name as the exception message.
                throw new NotSupportedException(interfaceName);
            }
        }

        protected override void Dispose(bool disposed)
        {
            if (disposed)
            {
                // The controller is disposed before the queue host whose queue its processor
                // writes to, and the base class is disposed last.
                Disposable.TryDispose(_SignatureStatusController);
                Disposable.TryDispose(_SignatureStatusQueueHost);
            }
            base.Dispose(disposed);
        }
    }
}
