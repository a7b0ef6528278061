using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;

namespace Dravodor.JalmeZo.Updater
{
  /// <summary>
  /// Реестр известных имен пользователей и соответствующих паролей.
  /// Предназначен для сохранения логинов и паролей пользователей для последующего автовхода
  /// без ввода имени пользователя и пароля.
  /// </summary>
  /// <remarks>
  /// При получении доступа к свойствам данного класса кампонент обеспечивает обработку
  /// <see cref="AppDomain.CurrentDomain.ProcessExit"/>,
  /// которая записывает изменения в реестр при коректном завершении процесса.
  /// </remarks>
  public static class KnownUserAndPasswordRegistry
  {
    #region Поля геттеры 

    /// <summary>
    /// Every static member goes through this getter. The first access hooks ProcessExit, so pending
    /// changes are saved on a normal exit.
    /// </summary>
    static Storage _UserStorageProperty
    {

      get
      {

        // Calling the empty Activate runs ProcessExitHandler's static constructor once, which
        // subscribes the exit handler.
        ProcessExitHandler.Activate();
        return UserStorage.Instance;
      }
    }



    /// <summary>
    /// Exceptions are swallowed here. A failed save during exit loses the pending changes without
    /// notice.
    /// </summary>
    private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
    {
      try
      {
        // в случае нормального завершения
        KnownUserAndPasswordRegistry.Save();

      }
      catch (Exception ex)
      {
      }
    }

    #endregion Поля геттеры 

    #region Подклассы

    /// <summary>
    /// Хранилище пар пользователь и его пароль.
    /// </summary>
    abstract class Storage
    {
      #region Поля

      /// <summary>
      /// Maps a user name to its stored password value. Callers get copies through
      /// UsersAndPasswords, never this instance.
      /// </summary>
      protected Dictionary<string, string> Registry;
      /// <summary>
      /// Import and Export must use the same entropy. Otherwise Unprotect fails and Reload starts
      /// with an empty registry.
      /// </summary>
      byte[] _AditionalEntropy = new byte[] { 1, 2, 3, 4, 5, 6, 7 }; // для еще большей запутанности
      /// <summary>
      /// True while the in-memory data differs from the file. Save writes only in that case.
      /// </summary>
      private bool _Dirty;

      #endregion Поля

      /// <summary>
      /// Reload calls the abstract OpenIsolatedStorageFile before any subclass constructor body
      /// runs. Overrides must not depend on subclass fields.
      /// </summary>
      public Storage()
      {
        Reload();
      }

      #region Методы

      /// <summary>
      /// Указывает, что реестры для сохранения находится в стадии ожидания сохранения.
      /// </summary>
      public void Invalidate()
      {
        _Dirty = true;
      }

      /// <summary>
      /// Загружает данные из хранилища.
      /// </summary>
      public void Reload()
      {
        // The file is opened with OpenOrCreate, so the first run reads an empty file. Any import
        // failure, including an empty file or data protected for another Windows user, leaves an
        // empty registry.
        using (var storage = OpenIsolatedStorageFile())
        using (var stream = _GetIsolatedStorageFileStream(storage, FileAccess.Read))
        {
          lock (this)
          {
            try
            {
              Import(stream);
            }
            catch (Exception ex)
            {
              Registry = new Dictionary<string, string>();
            }
            // Import marks the data dirty. Resetting the flag here keeps a plain reload from being
            // written back.
            _Dirty = false;
          }
        }
      }

      /// <summary>
      /// Сохраняет данные в хранилище.
      /// </summary>
      public void Save()
      {
        lock (this)
        {
          if (_Dirty)
          {
            using (var storage = OpenIsolatedStorageFile())
            using (var stream = _GetIsolatedStorageFileStream(storage, FileAccess.Write))
            {
              Export(stream);

              // Truncates to the bytes just written. Otherwise a shorter blob would keep the tail
              // of an older, longer file, and that tail would break decryption.
              stream.SetLength(stream.Position); // установить точную длину
            }
            // The flag is cleared only after a successful write. If Export throws, the data stays
            // dirty.
            _Dirty = false;
          }
        }
      }

      /// <summary>
      /// Читает данные из переданного потока.
      /// </summary>
      /// <param name="stream">Поток для чтения данных.</param>
      public void Import(Stream stream)
      {
        lock (this)
        {
          using (var ms = new MemoryStream())
          {
            stream.CopyTo(ms);
            var dataBlob = ms.ToArray();
            ms.Close();

            // CurrentUser scope means only the same Windows user can decrypt the file.
            using (var inFormattedStream = new MemoryStream(System.Security.Cryptography.ProtectedData.Unprotect(dataBlob, _AditionalEntropy, System.Security.Cryptography.DataProtectionScope.CurrentUser)))
            {
              // The whole registry is replaced. If Unprotect or Deserialize throws, the previous
              // Registry stays in place.
              this.Registry = (Dictionary<string, string>)(DataSerialization.Formatter.Deserialize(inFormattedStream));
            }
          }
        }
        // Runs outside the lock. It marks imported data dirty so the next Save persists it.
        this.Invalidate();
      }

      /// <summary>
      /// Сохраняет данные в переданный поток.
      /// </summary>
      /// <param name="isoStream">Поток для записи данных.</param>
      public void Export(Stream isoStream)
      {
        lock (this)
        {
          byte[] outData = null;
          using (var outFormattedStream = new MemoryStream())
          {
            DataSerialization.Formatter.Serialize(outFormattedStream, Registry);
            outData = outFormattedStream.ToArray();
          }
          // Uses the same entropy and scope that Import uses to unprotect.
          outData = System.Security.Cryptography.ProtectedData.Protect(outData, _AditionalEntropy, System.Security.Cryptography.DataProtectionScope.CurrentUser);

          // Writes at the stream's current position. Save relies on that position to set the file
          // length.
          isoStream.Write(outData, 0, outData.Length);
        }
      }

      /// <summary>
      /// Создает файл изолированного хранилища.
      /// </summary>
      /// <param name="file">Файл изолированного хранилища.</param>
      /// <param name="fileAccess">Доступ к файлу изолированного хранилища.</param>
      /// <returns>Файл изолированного хранилища.</returns>
      IsolatedStorageFileStream _GetIsolatedStorageFileStream(IsolatedStorageFile file, FileAccess fileAccess)
      {
        // There is one fixed file name in the store. Because of OpenOrCreate, the file exists
        // after the first Reload.
        return new IsolatedStorageFileStream("Known user and password.bin", FileMode.OpenOrCreate, fileAccess, file);
      }

      #endregion Методы
      #region Методы получающие свойства 

      /// <summary>
      /// Открывает файл в нзоированном хранилище.
      /// </summary>
      /// <returns>Файл в изолированном хранилище.</returns>
      protected abstract IsolatedStorageFile OpenIsolatedStorageFile();

      /// <summary>
      /// Реестр известных имен пользователей и паролей.
      /// </summary>
      public Dictionary<string, string> UsersAndPasswords
      {
        get
        {

          lock (this)
          {
            // Returns a copy so callers cannot change the registry without going through the dirty
            // flag.
            return new Dictionary<string, string>(Registry);
          }
        }
      }

      /// <summary>
      /// Добавляет новую пару пользователь-пароль.
      /// </summary>
      /// <param name="name">Имя пользователя.</param>
      /// <param name="connectionString">Пароль.</param>
      public void Add(string name, string connectionString)
      {
        // Dictionary.Add throws on a duplicate name. The static Add calls Change instead for an
        // existing user.
        lock (this) { Registry.Add(name, connectionString); }
        Invalidate();
      }

      /// <summary>
      /// Удаляет пару пользователь-пароль по имени пользователя.
      /// </summary>
      /// <param name="name">Имя пользователя.</param>
      public void Remove(string name)
      {
        lock (this)
        {
          // Only an actual removal marks the data dirty.
          if (Registry.Remove(name)) Invalidate();
        }
      }

      /// <summary>
      /// Очищает реестр пар пользователь-пароль.
      /// </summary>
      public void Clear()
      {
        lock (this)
        {
          // Checked before clearing so that clearing an already empty registry does not cause a
          // write.
          if (Registry.Count != 0) Invalidate();

          Registry.Clear();
        }
      }

      /// <summary>
      /// Проверяет наличие пары пользователь-пароль по имени пользователя.
      /// </summary>
      /// <param name="name">Имя пользователя.</param>
      /// <returns>Признак наличия пары пользователь-пароль у реестра.</returns>
      public bool Contains(string name)
      {
        lock (this)
        {
          return Registry.ContainsKey(name);
        }
      }

      /// <summary>
      /// Получает строку подключения соответствующую переданному имени пользователя.
      /// </summary>
      /// <param name="userName">Имя пользователя.</param>
      /// <returns>Строка подклчения для переданного имени пользователя.</returns>
      public string GetPasswordHash(string userName)
      {
        string passwordHash = null;
        // Returns null for an unknown user.
        lock (this) { Registry.TryGetValue(userName, out passwordHash); }
        return passwordHash;
      }


      /// <summary>
      /// Замена пароля для имени пользователя.
      /// </summary>
      /// <param name="userName">Имя пользователя.</param>
      /// <param name="passworHash">Новый пароль.</param>
      public void Change(string userName, string passworHash)
      {
        lock (this)
        {
          // Monitor locks are re-entrant, so the nested Contains does not deadlock. An unknown
          // user is ignored here; Add inserts new users.
          if (!Contains(userName))
            return;

          Registry[userName] = passworHash;
          Invalidate();
        }
      }

      /// <summary>
      /// Удаляет файл с реестром пар пользователь-пароль.
      /// </summary>
      public void Uninstall()
      {
        // Removes the whole isolated store of this assembly, including the file. The in-memory
        // Registry is emptied and the dirty flag is cleared.
        lock (this)
        {
          using (var file = OpenIsolatedStorageFile())
            file.Remove();
          Registry.Clear();
          _Dirty = false;
        }
      }

      #endregion Методы получающие свойства
    }

    /// <summary>
    /// Хранилище пар пользователь-пароль в каталоге пользователя.
    /// </summary>
    class UserStorage : Storage
    {
      /// <summary>
      /// Синглетон хранилища пар пользователь-пароль.
      /// </summary>
      public readonly static UserStorage Instance = new UserStorage();

      /// <summary>
      /// Открывает файл пар пользователь-пароль в каталоге пользователя.
      /// </summary>
      /// <returns>Файл пар пользователь-пароль в каталоге пользователя.</returns>
      protected override IsolatedStorageFile OpenIsolatedStorageFile()
      {
        // выносим метод из конструктора, т.к. явно или вызывает переопределенные 
        // методы, что чревато ошибками. 
        return IsolatedStorageFile.GetUserStoreForAssembly();
      }
    }

    /// <summary>
    /// Обработчик выгрузки приложения.
    /// </summary>
    class ProcessExitHandler
    {
      /// <summary>
      /// Runs once per AppDomain on the first Activate, so the exit handler is subscribed only
      /// once.
      /// </summary>
      static ProcessExitHandler()
      {
        AppDomain.CurrentDomain.ProcessExit += new EventHandler(KnownUserAndPasswordRegistry.CurrentDomain_ProcessExit);
      }
      public static void Activate()
      {
      }
    }

    #endregion Подклассы

    #region Методы обрабатывающие известные имен пользователей и соответствующих паролей.

    /// <summary>
    /// Перезагружает данные.
    /// </summary>
    public static void Reload()
    {
      // The type lock serializes calls through this static API. Storage also locks its own
      // instance inside.
      lock (typeof(KnownUserAndPasswordRegistry))
      {
        _UserStorageProperty.Reload();
      }
    }

    /// <summary>
    /// Сохраняет данные.
    /// </summary>
    public static void Save()
    {
      lock (typeof(KnownUserAndPasswordRegistry))
      {

        _UserStorageProperty.Save();
      }
    }

    /// <summary>
    /// Читает данные из переданного потока.
    /// </summary>
    /// <param name="stream">Поток для чтения данных.</param>
    public static void Import(Stream stream)
    {
      lock (typeof(KnownUserAndPasswordRegistry))
      {

        _UserStorageProperty.Import(stream);
      }
    }

    /// <summary>
    /// Записывает данные в переданный поток.
    /// </summary>
    /// <param name="stream">Поток для записи данных.</param>
    public static void Export(Stream stream)
    {
      lock (typeof(KnownUserAndPasswordRegistry))
      {

        _UserStorageProperty.Export(stream);
      }
    }

    /// <summary>
    /// Проверяет наличие пары пользователь-пароль для имени заданного пользователя.
    /// </summary>
    /// <param name="userName">Имя пользователя.</param>
    /// <returns>Признак наличия пары пользователь-пароль для имени заданного пользователя.</returns>
    public static bool Contains(string userName)
    {
      lock (typeof(KnownUserAndPasswordRegistry))
      {
        return _UserStorageProperty.Contains(userName);
      }
    }

    /// <summary>
    /// Добавляет пару пользователь-пароль.
    /// </summary>
    /// <param name="userName">Имя пользователя.</param>
    /// <param name="passwordHash">Пароль.</param>
    public static void Add(string userName, string passwordHash)
    {
      lock (typeof(KnownUserAndPasswordRegistry))
      {
        // Insert-or-update. Both steps run under the type lock, so no other static call can insert
        // the same name in between.
        if (!Contains(userName))
        {
          _UserStorageProperty.Add(userName, passwordHash);
        }
        else
        {
          _UserStorageProperty.Change(userName, passwordHash);
        }
      }
    }

    /// <summary>
    /// Удаляет пары пользователь-пароль с заданным именем пользователя.
    /// </summary>
    /// <param name="userName">Имя пользователя.</param>
    public static void Remove(string userName)
    {
      lock (typeof(KnownUserAndPasswordRegistry))
      {
        _UserStorageProperty.Remove(userName);
      }
    }

    /// <summary>
    /// Очищает реестр пар пользователь-пароль.
    /// </summary>
    public static void Clear()
    {
      lock (typeof(KnownUserAndPasswordRegistry))
      {
        _UserStorageProperty.Clear();
      }
    }

    /// <summary>
    /// Возвращает пароль для заданного имени пользователя.
    /// </summary>
    /// <param name="userName">Имя пользователя.</param>
    /// <returns>Пароль для заданного имени пользователя.</returns>
    public static string GetPasswordHash(string userName)
    {
      lock (typeof(KnownUserAndPasswordRegistry))
      {
        return _UserStorageProperty.GetPasswordHash(userName);
      }
    }

    /// <summary>
    /// Возвращает реестр пар пользователь-пароль.
    /// </summary>
    public static Dictionary<string, string> UsersAndPasswords
    {
      get
      {
        lock (typeof(KnownUserAndPasswordRegistry))
        {
          return _UserStorageProperty.UsersAndPasswords;
        }
      }
    }


    /// <summary>
    /// Изменяет пароль для заданного имени пользователя.
    /// </summary>
    /// <param name="userName">Имя пользователя.</param>
    /// <param name="passwordHash">Пароль.</param>
    public static void Change(string userName, string passwordHash)
    {
      lock (typeof(KnownUserAndPasswordRegistry))
      {
        _UserStorageProperty.Change(userName, passwordHash);
      }
    }

    /// <summary>
    /// Удаляет реестр пар пользователь-пароль.
    /// </summary>
    public static void Uninstall()
    {
      // Unlike the other members, this takes no type lock.
      _UserStorageProperty.Uninstall();
    }

    #endregion Методы обрабатывающие известные имен пользователей и соответствующих паролей.
  }
}
