/*
 * Hosts the digital signature external module. The constructor aligns the thread culture,
 * activates assembly version inheritance and traces start-up. CreateServerSession checks the
 * license before it builds one ServerSession per user session. Each session receives this module
 * object, and through it all sessions share one lazily created authentication algorithms provider.
 * Dispose traces the stop message after the base class has disposed.
 */
using System;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature
{
    /// <summary>
    /// Digital signature external module.
    /// </summary>
    public class ExternalModule : ExternalModuleBase
    {
        AuthenticationAlgorithmsProvider _AuthenticationAlgorithmsProvider;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ExternalModule()
            : base(TraceSources.Main.Instance, "JalmeZo/DigitalSignature")
        {
            // Sets the UI culture to match the current culture so that resource strings, such as
            // the trace message below, are resolved in that same culture.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            AssembliesVersionInheritance.Activate();
            TraceSources.Main.Instance.TraceInformation(Resource.DSRunning);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                TraceSources.Main.Instance.TraceInformation(Resource.DSStopped);
            }
        }

        /// <summary>
        /// Creates the server side session using the object provided.
        /// </summary>
        /// <param name="internalSession">The server session object.</param>
        /// <param name="locationString">Connection string for any outgoing connections</param>
        /// <returns>Server side external module session</returns>
        protected override ServerSessionBase CreateServerSession(
            FD.IUserSession internalSession
            , string locationString
            )
        {
            // A missing license value for this key makes session creation fail with the
            // LicenseViolation message, so no ServerSession is built without it.
            if (((ISession)internalSession).LicensingManager.GetLicenseUserValue("EDMS_DigitalSignature") == null)
                throw new ApplicationException(Resource.LicenseViolation);
            return new ServerSession(internalSession, locationString, this);
        }

        /// <summary>
        /// Authentication algorithm provider.
        /// </summary>
        internal AuthenticationAlgorithmsProvider AuthenticationAlgorithmsProvider
        {
            get
            {
                // The provider is created on first access and returned on every later call, so all
                // sessions see the same provider object.
                if (_AuthenticationAlgorithmsProvider == null)
                {
                    _AuthenticationAlgorithmsProvider = new AuthenticationAlgorithmsProvider();
                }
                return (_AuthenticationAlgorithmsProvider);
            }
        }
    }
} // namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature
