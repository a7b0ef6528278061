/*
 * Connects the server address book to the watcher over the FAB file folders and keeps both in step
 * with the server settings. The constructor resolves the folders, loads the server FAB file and
 * syncs all users into it. It then builds the chain the folder synchronizer uses: loader, saver,
 * contact and department managers, removers, updater and creator. The watcher starts only when
 * Initialize is called. SynchronizeAll stops the watcher, reloads and resyncs the server book,
 * then restarts watching; it does nothing before Initialize or while another sync is running.
 * Container notifications are passed to the controller, and errors there are logged, not thrown.
 */
using System;
using Dravodor.FAB.NorleDex.AddressBook;
using Dravodor.FAB.NorleDex.Contact;
using Dravodor.FAB.NorleDex.Department;
using Dravodor.FAB.NorleDex.FileSystem;
using Dravodor.FAB.NorleDex.ServerAddressBook;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema;
using System.Diagnostics;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

namespace Dravodor.FAB.NorleDex
{
  public class GlobalAddressBookSynchronizationManager : Disposable, IGlobalAddressBookSynchronizationManager, IObjectContainerNotifierEx
  {
    private readonly IServerAddressBookManager _ServerAddressBookManager;
    private readonly IServerAddressBookController _ServerAddressBookController;
    private readonly IFABsFolderWatcher _FABsFolderWatcher;
    private readonly TraceSource _Trace;
    private readonly IFolders _Folders;

    /// <summary>
    /// Set only by Initialize; until then SynchronizeAll returns at once.
    /// </summary>
    private bool _IsInitialized;

    /// <summary>
    /// True while the body of SynchronizeAll runs. The finally block clears it, so a failed run
    /// does not block later calls.
    /// </summary>
    private volatile bool _SynchronizeInProgress;

    private readonly object _SynchronizeLock = new object();


    /// <summary>
    /// Создание основного менеджера адресной книги.
    /// </summary>
    /// <param name="domainName">Имя домена</param>
    /// <param name="instanceFolderPath">Путь к каталогу инстанса</param>
    /// <param name="traceSource">Trace source</param>
    public GlobalAddressBookSynchronizationManager(
      ISession session, 
      IUserManagment userManagment,
      IManager accessManager,
      string domainName,
      string instanceFolderPath,
      TraceSource traceSource)
    {
      if (session == null)
        throw new ArgumentNullException("session");
      if (userManagment == null)
        throw new ArgumentNullException("userManagment");

      // This one object manager is shared by every component built below.
      var om = session.ObjectDataManager;

      if (string.IsNullOrEmpty(domainName))
        throw new ArgumentException("domainName IsNullOrEmpty", "domainName");
      if (string.IsNullOrEmpty(instanceFolderPath))
        throw new ArgumentException("instanceFolderPath IsNullOrEmpty", "instanceFolderPath");


      _Trace = traceSource ?? throw new ArgumentNullException("traceSource");

      // Reads the folder settings and may create the default folders on disk at this point.
      _Folders = new Folders(instanceFolderPath, domainName, om, traceSource);

      _ServerAddressBookManager = new ServerAddressBookManager(om, userManagment, domainName);

      // The manager must get the FAB file path before SynchronizeAllUsers runs. SynchronizeAll
      // repeats the same two steps in the same order.
      _ServerAddressBookManager.Initialize(_Folders.ServerFABFilePath);

      _ServerAddressBookManager.SynchronizeAllUsers();

      var globalAddressBookOID = GlobalAddressBook.Objects.GlobalAddressBookOID;
      var fabCategoryOID = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.FAB.Category.OID;
      var addressBookFolderCategoryOID = AddressBookFolder.Category.OID;
      var mailUserCategoryOID = MailUser.Category.OID;


      // The components below are built bottom-up. Each one takes the ones created before it, and
      // they all end up in abManager, which the folder synchronizer drives.
      var validator = new GlobalAddressBookValidator(om);

      ITimeSupplier timeSupplier = new TimeSupplier(session);

      var getter = new SynchronizedDataLoader(om);
      var saver = new SynchronizedDataSaver(om, timeSupplier);
      var contactManager = new ContactManager(session, mailUserCategoryOID);
      var lddManager = new LocationDepartmentManagement(om, globalAddressBookOID, addressBookFolderCategoryOID, traceSource);
      var contactRemover = new ContactRemover(om, contactManager, globalAddressBookOID);
      var addressBookRemover = new AddressBookRemover(om, contactManager, contactRemover, lddManager);
      var addressBookUpdater = new AddressBookUpdater(_ServerAddressBookManager, om, contactManager, contactRemover, saver, traceSource,
                                                      lddManager, globalAddressBookOID);
      var addressBookCreator = new AddressBookCreator(addressBookUpdater, om, globalAddressBookOID, fabCategoryOID);

      var abManager = new AddressBookManager(new AddressBookFactory(getter), addressBookCreator, om, validator,
        globalAddressBookOID,
        addressBookRemover, addressBookUpdater, traceSource);

      IFABsFolderSynchronizer synchronizer = new FABsFolderSynchronizer(abManager, traceSource);

      // The watcher is only created here; nothing is watched until Initialize passes it the folder
      // list.
      _FABsFolderWatcher = new FABsFolderWatcher(synchronizer, traceSource);

      // Receives the object-container notifications that this class forwards.
      _ServerAddressBookController = new ServerAddressBookController(om, accessManager, _ServerAddressBookManager);
    }

    /// <summary>
    /// Выполнить основную инициализацию
    /// </summary>
    public void Initialize()
    {
      // Starts watching the main folder and any additional folders, then enables SynchronizeAll.
      _FABsFolderWatcher.Initialize(_Folders.GetAddressBooksFoldersPathes());

      _IsInitialized = true;
    }

    /// <summary>
    /// Глобальная синхронизация адресной книги.
    /// </summary>
    public void SynchronizeAll()
    {
      if (!_IsInitialized)
        return;

      // A volatile flag that skips reentrant or overlapping calls; the check and the set below are
      // done under a lock, so only one thread can pass.
      lock (_SynchronizeLock)
      {
      if (_SynchronizeInProgress)
      {
        _Trace.TraceInformation("SynchronizeAll in progress, exiting");
        return;
      }

      // Also backs off when the watcher is running its own sync, so the two syncs never overlap.
      if (_FABsFolderWatcher.SyncInProgress)
      {
        _Trace.TraceInformation("SynchronizeAll FABsFolderWatcher sync in progress, exiting");
        return;
      }

      _SynchronizeInProgress = true;
      }

      // Runs outside the lock, so the long work does not hold it. Competing callers see the flag
      // and return.
      _Trace.TraceInformation("SynchronizeAll started");

      try
      {
        // The watcher is stopped first, so no folder changes are handled while the server book is
        // reloaded.
        _FABsFolderWatcher.Shutdown();

        _ServerAddressBookManager.Initialize(_Folders.ServerFABFilePath);

        _ServerAddressBookManager.SynchronizeAllUsers();

        // Restarts with the paths Folders resolved last. The settings are not re-read here; a
        // settings change is handled in _ValidateFolderPathChanged.
        _FABsFolderWatcher.Initialize(_Folders.GetAddressBooksFoldersPathes());
      }
      finally
      {
        // Runs even if a step above throws. The exception still reaches the caller after the flag
        // is cleared.
        _SynchronizeInProgress = false;
        _Trace.TraceInformation("SynchronizeAll finished");
      }
    }

    /// <summary>
    /// См. <see cref="IObjectContainerNotifierEx"/>
    /// </summary>
    public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs,
                            OID[] newObjectCategoryOIDs, _Event[] events)
    {
      // Any exception from the controller is logged and swallowed, so the notification source
      // never sees a failure.
      try
      {
        ((IObjectContainerNotifierEx)_ServerAddressBookController).OnRowsAdded(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs,
                          newObjectCategoryOIDs, events);
      }
      catch (Exception ex)
      {        
        Trace.TraceError(ex.ToString());
      }
    }

    /// <summary>
    /// См. <see cref="IObjectContainerNotifierEx"/>
    /// </summary>
    public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs,
                              OID[] objectCategoryOIDs, _Event[] events)
    {
      try
      {
        ((IObjectContainerNotifierEx)_ServerAddressBookController).OnRowsDeleted(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs,
                          objectCategoryOIDs, events);
      }
      catch (Exception ex)
      {        
        Trace.TraceError(ex.ToString());
      }
    }

    /// <summary>
    /// См. <see cref="IObjectContainerNotifierEx"/>
    /// </summary>
    public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
    {
      try
      {
        // Runs before forwarding, so a folder path change restarts the watcher before the
        // controller handles the change.
        _ValidateFolderPathChanged(objectOIDs, modifiedTags);

        ((IObjectContainerNotifierEx)_ServerAddressBookController).OnRowsModified(objectOIDs, objectCategoryOIDs, modifiedTags, events);
      }
      catch (Exception ex)
      {        
        Trace.TraceError(ex.ToString());
      }
    }

    /// <summary>
    /// Treats objectOIDs[i] and modifiedTags[i] as a pair, so both arrays must have the same
    /// length. It re-reads the paths at most once per call.
    /// </summary>
    private void _ValidateFolderPathChanged(OID[] objectOIDs, TPropertyTag[][] modifiedTags)
    {
      for (int i = 0; i < objectOIDs.Length; i++)
      {
        if (objectOIDs[i].IsEquals(Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings.ObjectID))
        {
          foreach (var tag in modifiedTags[i])
          {
            // A change to either the main path or the additional paths re-reads both from the
            // settings and restarts the watcher with the new list.
            if (tag.IsEquals(GlobalAddressBook.Attributes.FabFolderPath.Tag) || tag.IsEquals(GlobalAddressBook.Attributes.AdditionalFabFolderPaths.Tag))
            {
              _Folders.InitializeFabsFoldersPaths();
              _FABsFolderWatcher.Initialize(_Folders.GetAddressBooksFoldersPathes());
              // Returns after the first match, since one re-read already covers every path
              // setting.
              return;
            }
          }
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      // The watcher is stopped only on an explicit Dispose, not from a finalizer path.
      if (disposing)
        _FABsFolderWatcher.Shutdown();
      base.Dispose(disposing);
    }
  }
}
