/*
 * Serves as the module entry point. On construction it sets the thread's UI culture to match its
 * culture. Each time a server session is created, it checks the DocumentDiscussion licence value,
 * replaces the single shared DiscussionManagerInternal with one bound to the new session, and
 * returns a ServerSession that reads that manager back. Disposal releases the manager after the
 * base class.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.TemplateLibrary;
using System.Threading;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion
{
   public class ExternalModule: ExternalModuleBase
	{
      internal DiscussionManagerInternal _InternalManager;

		public ExternalModule() : base(TraceSources.Main.Instance, "JalmeZo/DocumentDiscussion")
		{
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			AssembliesVersionInheritance.Activate();
		}

      protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
      {
         ISession session = (ISession)internalSession;
         object licenseValue = session.LicensingManager.GetLicenseUserValue("DocumentDiscussion");
         // Only a missing value is rejected here; ModuleLicensing.ValidateLicense is where the
         // value is parsed as a boolean.
         if (licenseValue == null)
            throw new ApplicationException(Resource.LicenseViolation);

         // Each call discards the previous manager and its document hubs, so subscriptions made
         // through the old manager are not carried over.
         Disposable.TryDisposeAndClear(ref _InternalManager);
         _InternalManager = new DiscussionManagerInternal(session);

         return new ServerSession(internalSession, locationString, this);
      }

      protected override void Dispose(bool disposing)
      {
         base.Dispose(disposing);

         if (disposing)
         {
            Disposable.TryDisposeAndClear(ref _InternalManager);
         }
      }
	}
}
