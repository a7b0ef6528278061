/*
 * Sets up one server-side user session for the module, hands out its interfaces by name, and tears
 * it down again. The constructor runs in a fixed order. It wraps the session, creates the event
 * manager, starts a schema version update through SchemaLoader and saves the client folder path
 * into the address book settings. It then creates five controllers and subscribes each one to the
 * event manager, and copies plugins last. GetInterface picks an object by exact interface name and
 * caches only the transport providers supplier. Dispose unsubscribes the controllers in the
 * reverse of the order they were added, then disposes the delegates synchronizer and the event
 * manager before calling the base.
 */
using System;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.VelveLin.CertificatesSynchronization;
using Dravodor.JalmeZo.VelveLin.DelegatesSynchronization;
using Dravodor.JalmeZo.VelveLin.Events;
using Dravodor.JalmeZo.VelveLin.FMSchema;
using Dravodor.JalmeZo.VelveLin.Licensing;
using Dravodor.JalmeZo.VelveLin.UserNameChange;
using Dravodor.JalmeZo.VelveLin.UserSynchronization;
using Dravodor.JalmeZo.VelveLin.Versioning;
using Dravodor.GalviNor.Provider;
using Dravodor.GalviNor.Provider.FPKProcessor;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.VelveLin.Components.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema;
using MsgSch = Dravodor.JalmeZo.ApplicationServer.Messaging;
using Settings = Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.VelveLin
{
  internal class ServerSession : ServerSessionBase
  {
    #region Fields
    #region Controllers
    private DelegatesSynchronization.Controller _DelegatesSynchronizer;
    private readonly CertificatesSynchronization.Controller _CertificatesSynchronizer;
    private readonly UserSynchronization.Controller _UserSynchronizer;
    private readonly Licensing.Controller _LicensingController;
    private readonly UserNameChange.Controller _UserNameChange;
    #endregion

    private Events.Manager _EventManager;
    /// <summary>
    /// This key is used both to read the current path and to write the new one in
    /// _UpdateFabsFolder, so renaming it makes the stored entry under the old key invisible to the
    /// comparison.
    /// </summary>
    private const string FolderPathUniqueName = "GalviNor";
    /// <summary>
    /// Created on the first "Messaging Transports Supplier" request and returned again on later
    /// requests.
    /// </summary>
    private TransportProvidersSupplier _TransportProvidersSupplier;
    #endregion

    #region Interface

    internal Events.Manager EventManager
    {
      get { return _EventManager; }
    }
    #endregion

    #region Construction

    public ServerSession(FD.IUserSession internalUserSession, string externalModuleLS)
    : base(internalUserSession, externalModuleLS)
    {
      TraceSources.Main.Instance.TraceInformation(Resource.ServerSessionCreated);

      // The constructor requires internalUserSession to implement ISession; otherwise this cast
      // throws InvalidCastException before anything is set up.
      var session = (ISession)internalUserSession;
      var sh = new ServerSessionHolder(session);


      // The event manager must exist before the controllers, because each controller is subscribed
      // right after it is created.
      _EventManager = new Events.Manager(sh);
      var vu = new VersionUpdater(sh.Session, new Versioning.SchemaLoader(sh.Session));
      // The version update runs inside the constructor, before any controller is created.
      vu.StartUpdate();
      _UpdateFabsFolder(sh.Session);

      bool smtpSupportEnabled = ProcessorStarter.SMTPSupportEnabled;
      TraceSources.Main.Instance.TraceInformation(string.Format("SMTP support is {0}", smtpSupportEnabled ? "on" : "off"));

      _DelegatesSynchronizer = new DelegatesSynchronization.Controller(session);
      _EventManager.AddSubscriber(_DelegatesSynchronizer);

      _CertificatesSynchronizer = new CertificatesSynchronization.Controller(session);
      _EventManager.AddSubscriber(_CertificatesSynchronizer);

      _UserNameChange = new UserNameChange.Controller(session);
      _EventManager.AddSubscriber(_UserNameChange);

      // This controller receives the certificates and delegates synchronizers, so those two must
      // be constructed before this line.
      _UserSynchronizer = new UserSynchronization.Controller(session, _CertificatesSynchronizer, _DelegatesSynchronizer);
      _EventManager.AddSubscriber(_UserSynchronizer);

      _LicensingController = new Licensing.Controller(session);
      _EventManager.AddSubscriber(_LicensingController);

      // Runs last, and any failure is traced rather than thrown, so a plugin problem does not
      // abort session construction.
      _CopyPlugins();
    }

    /// <summary>
    /// Wraps the base copy so that any exception is only logged as an error.
    /// </summary>
    void _CopyPlugins()
    {
      try
      {
        _CopyPlugins(typeof(ServerSession));
      }
      catch (Exception x)
      {
        TraceSources.Main.Instance.TraceError(x.ToString());
      }
    }

    /// <summary>
    /// Stores the client folder path under the "GalviNor" key in the address book settings,
    /// writing only when it differs from the stored one.
    /// </summary>
    private void _UpdateFabsFolder(ISession session)
    {
      // Reads the multi-valued folder paths property from the settings object; only the first
      // returned value is inspected.
      var allPaths = session.ObjectDataManager.GetProperties(Settings.ObjectID,
        new[] { GlobalAddressBook.Attributes.AdditionalFabFolderPaths.Tag });

      var fabFoldersManager = new AdditionalFoldersManager();
      if (allPaths != null)
      {
        // The stored paths are loaded only when the value is a multi-valued 8-bit string;
        // otherwise the manager stays empty and the lookup below works on no data.
        if (allPaths[0].Value.Discriminator == DS.ptmvString8.ConstVal)
        {
					fabFoldersManager.LoadFromStringsArray(allPaths[0].Value.GetMVstrVal());
        }
      }

      var currentPath = fabFoldersManager.GetFolderPath(FolderPathUniqueName);

      var newPath = ProcessorStarter.ClientFolderPath;
      // The comparison is ordinal and case-sensitive, so "C:\Fab" and "c:\fab" count as different
      // and cause a write; equal strings skip the write entirely.
      if (string.CompareOrdinal(newPath, currentPath) == 0)
      {
        return;
      }

      fabFoldersManager.AddFolderPath(FolderPathUniqueName, newPath);

      // Writes back all of the manager's data as one property, not only the entry just added.
      session.ObjectDataManager.SetProperties(Settings.ObjectID,
        new[] { ObjectPropertyBuilder.Create(fabFoldersManager.AllData, GlobalAddressBook.Attributes.AdditionalFabFolderPaths.Tag) });
    }

    #endregion

    #region Getting interfaces
    /// <summary>
    /// Interface names are matched exactly, including case. The two account managers are created
    /// anew on every call, and only AccountManager2 receives the caller's userSession. The
    /// transport supplier is built from the base InternalUserSession.
    /// </summary>
    public override MarshalByRefObject GetInterface(FD.IUserSession userSession, string interfaceName)
    {
      using (new ExecutionTimeTrace("GalviNor transport.ServerSession.GetInterface"))
      {
        switch (interfaceName)
        {
          case "Dravodor.GalviNor.Provider.IAccountManager":
            return new AccountManager();

          case "Dravodor.JalmeZo.VelveLin.IAccountManager2":
            return new AccountManager2(userSession);

          case "Messaging Transports Supplier":
            {
              if (_TransportProvidersSupplier == null)
              {
                _TransportProvidersSupplier = new TransportProvidersSupplier(InternalUserSession);
              }
              return _TransportProvidersSupplier;
            }

          default:
            // Any name not listed above ends in this exception.
            throw new EXT.InterfaceRetrievingError();
        }
      }
    }

    #endregion
    #region Disposing

    /// <summary>
    /// Освобождение используемых объектов.
    /// </summary>
    /// <param name="disposing">Признак необходимости освобождения используемых управляемых 
    /// (освобождаемых с помощью вызова Dispose) объектов вызывающей стороной.</param>
    protected override void Dispose(bool disposing)
    {
      using (new ExecutionTimeTrace("GalviNor transport.ServerSession.Dispose"))
      {
        try
        {
          if (disposing)
          {
            // Subscribers are removed in the reverse of the order the constructor added them:
            // licensing, users, user name change, certificates, then delegates.
            if (_EventManager != null)
            {
              if (_LicensingController != null)
                _EventManager.RemoveSubscriber(_LicensingController);

              if (_UserSynchronizer != null)
                _EventManager.RemoveSubscriber(_UserSynchronizer);

              if (_UserNameChange != null)
                _EventManager.RemoveSubscriber(_UserNameChange);

              if (_CertificatesSynchronizer != null)
                _EventManager.RemoveSubscriber(_CertificatesSynchronizer);

              if (_DelegatesSynchronizer != null)
                _EventManager.RemoveSubscriber(_DelegatesSynchronizer);

              // These two fields are passed by ref, which the language allows only because they
              // are not readonly.
              Disposable.TryDisposeAndClear(ref _DelegatesSynchronizer);
              Disposable.TryDisposeAndClear(ref _EventManager);
            }

            // The base dispose and the trace run only on the disposing path.
            base.Dispose(disposing);
            TraceSources.Main.Instance.TraceVerbose(Resource.ServerSessionKilled);
          }
        }
        catch
        {
        }
      }

    }

    #endregion

  }
}
