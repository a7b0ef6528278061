/*
 * Works out and holds the folders where the server address book (.fab) files are kept. The
 * constructor and each call to InitializeFabsFoldersPaths read the main folder and the additional
 * folders from the settings object in the object manager. If the main path is empty or does not
 * exist on disk, the code falls back to MailServer\AddressBook under the instance folder and
 * creates that folder if needed. One lock guards both path fields, so a reader never sees a
 * half-finished re-read. ServerFABFilePath joins the main folder with the domain name plus ".fab",
 * and GetAddressBooksFoldersPathes returns the main folder first and then any additional ones.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema;
using DS;
using DS.Events;

namespace Dravodor.FAB.NorleDex
{
  /// <summary>
  /// Класс, реализующий работу с папками FAB
  /// </summary>
  internal class Folders : IFolders
  {
    /// <summary>
    /// Names of the two nested subfolders that make up the default path under the instance folder.
    /// </summary>
    public const string MAIL_SERVER_FOLDER_NAME = "MailServer";
    public const string ADDRESS_BOOK_FOLDER_NAME = "AddressBook";

    /// <summary>
    /// Appended to the domain name to form the server file name: domain "corp" gives "corp.fab".
    /// </summary>
    public const string FAB_EXT = ".fab";
    
    private readonly IObjectDataManager _Obj;    
    private readonly TraceSource _Trace;
    private readonly string _InstanceFolderPath;
    private readonly string _ServerFABFileName;

    private string _ServerAddressBookFolderPath;
    private string[] _AdditionalServerAddressBookFolderPath;

    /// <summary>
    /// Guards _ServerAddressBookFolderPath and _AdditionalServerAddressBookFolderPath. Every read
    /// and write of those fields takes this lock.
    /// </summary>
    private object _LockRoot = new object();
    
    /// <summary>
    /// Create the instance.
    /// </summary>
    /// <param name="instanceFolderPath">Путь к папке инстанса</param>
    /// <param name="domainName">Имя домена</param>
    /// <param name="obj">OM</param>
    /// <param name="trace">Trace source.</param>
    public Folders(
      string instanceFolderPath,
      string domainName,
      IObjectDataManager obj,
      TraceSource trace)
    {
      // An empty string is rejected with the same exception as null.
      if (string.IsNullOrEmpty(instanceFolderPath))   
        throw new ArgumentNullException("instanceFolderPath");
      if (string.IsNullOrEmpty(domainName))
        throw new ArgumentNullException("domainName");

      // The file name is fixed here; only the folder it lives in can change later.
      _ServerFABFileName = domainName + FAB_EXT;

      _InstanceFolderPath = instanceFolderPath;
      _Obj = obj ?? throw new ArgumentNullException("obj");
      _Trace = trace ?? throw new ArgumentNullException("trace");

      // Resolves the paths now, so ServerFABFilePath works right after construction. This may
      // create the default folders on disk.
      InitializeFabsFoldersPaths();
    }

    /// <summary>
    /// Базовый путь к папке FAB
    /// </summary>
    public string ServerAddressBookFolderPath
    {
      get
      {
        lock (_LockRoot)
        {
          return _ServerAddressBookFolderPath;
        }
      }
    }

    /// <summary>
    /// Полный путь к файлу FAB сервера
    /// </summary>
    public string ServerFABFilePath
    {
      get
      {
        return Path.Combine(ServerAddressBookFolderPath, _ServerFABFileName);
      }
    }

    public string[] GetAddressBooksFoldersPathes()
    {
      lock (_LockRoot)
      {
        // The main folder always comes first. The ServerAddressBookFolderPath getter takes
        // _LockRoot again, which works because a thread can re-enter a lock it already holds.
        var list = new List<string> {ServerAddressBookFolderPath};

        if (_AdditionalServerAddressBookFolderPath != null && _AdditionalServerAddressBookFolderPath.Length > 0)
          list.AddRange(_AdditionalServerAddressBookFolderPath);

        // Returns a new array on each call, so callers never get the stored additional-paths array
        // itself.
        return list.ToArray();
      }
    }

    /// <summary>
    /// Проинициализировать папки FAB
    /// </summary>
    /// <remarks>
    /// Перечитывает папки FAB из OM
    /// </remarks>
    public void InitializeFabsFoldersPaths()
    {
      var listOIDs = new[] {GlobalAddressBook.Attributes.FabFolderPath.Tag, GlobalAddressBook.Attributes.AdditionalFabFolderPaths.Tag};
      // Both settings are read in one call. The code below expects the results at index 0 and 1,
      // in the same order as listOIDs.
      var objProps = _Obj.GetProperties(Dravodor.JalmeZo.ApplicationServer.ServerSettings.Schema.Settings.ObjectID, listOIDs);
      var addressBookFolderPath = string.Empty;

      if (objProps != null)
      {
        // The main path is used only when the value is a single string. Any other type leaves it
        // empty, which leads to the default folder.
        if (objProps[0].Value.Discriminator == DS.ptString8.ConstVal)
          addressBookFolderPath = objProps[0].Value.GetstrVal();

        // The additional list is replaced only when the value is a multi-valued string. Otherwise,
        // or when objProps is null, the earlier list is kept.
        if (objProps[1].Value.Discriminator == DS.ptmvString8.ConstVal)
          lock (_LockRoot)
          {
            _AdditionalServerAddressBookFolderPath = AdditionalFoldersManager.GetAllPathes(objProps[1].Value.GetMVstrVal());
          }
      }


      // An empty setting and a path that is missing on disk both fall back to the default folder.
      if (string.IsNullOrEmpty(addressBookFolderPath) || !Directory.Exists(addressBookFolderPath))
      {
        lock (_LockRoot)
        {
          _ServerAddressBookFolderPath = this._GetDefaultAddressBookFolderPath();
        }
        //Директория для адресной книги задана, но не существует
        if (!string.IsNullOrEmpty(addressBookFolderPath) && !Directory.Exists(addressBookFolderPath))
        {
          // An error is logged only when a path was set but not found. An empty setting falls back
          // without logging.
          Trace.TraceError(Resource.AdressBookFolderNotExist, addressBookFolderPath);
        }
      }
      else
      {
        lock (_LockRoot)
        {
          // A configured path that exists is used as it is, and nothing is created.
          _ServerAddressBookFolderPath = addressBookFolderPath;
        }
      }
    }

    /// <summary>
    /// Проверка существования папок для хранения FAB.
    /// Создание папок, если их нет.
    /// Создание новой или получение существующей информационной структуры для работы с адресной книгой сервера.
    /// </summary>
    /// <returns>
    /// Путь к папке FAB.
    /// </returns>
    private string _GetDefaultAddressBookFolderPath()
    {
      var mailServerFolder = Path.Combine(this._InstanceFolderPath, MAIL_SERVER_FOLDER_NAME);
      if (!Directory.Exists(mailServerFolder))
        Directory.CreateDirectory(mailServerFolder);
      
      var addressBookFolder = Path.Combine(mailServerFolder, ADDRESS_BOOK_FOLDER_NAME);
      if (!Directory.Exists(addressBookFolder))
        Directory.CreateDirectory(addressBookFolder);

      return addressBookFolder;
    }
  }
}
