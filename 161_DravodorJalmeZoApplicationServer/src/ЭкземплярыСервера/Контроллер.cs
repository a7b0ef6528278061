/*
 * Keeps an in-memory list of server instances, one per subfolder of the Instances folder under the
 * server folder, and keeps it in step with the disk. Setting ИмяПапкиСервера calls Обновить, which
 * checks the base configuration file, creates the folder if needed, checks the identifier file,
 * upgrades the folder layout from version 1 to 2, and loads each subfolder through
 * ЭкземплярСервера.Загрузить. It then re-arms a FileSystemWatcher so that creating, deleting or
 * renaming a folder reloads everything. Instances report creation, deletion and edits through the
 * internal Сообщить methods, which share the instance monitor with the synchronized Обновить and
 * raise the events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer;
using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
  /// <summary>
  /// Управляет списком экземпляров сервера, хранящихся в папке экземпляров.
  /// </summary>
  internal class Контроллер : Component
  {
    /// <summary>
    /// Обновить joins this name with the server folder and throws if the file is missing.
    /// СоздатьНовыйЭкземплярСервера passes that full path to ЭкземплярСервера.Создать.
    /// </summary>
    private const string КраткоеИмяБазовогоФайлаКонфигурацииСервера = "JalmeZo Application Server.exe.config";
    private const string КраткоеИмяПапкиЭкземпляровСервера = "Instances";
    /// <summary>
    /// The Identifier file must hold exactly this text. The whole file content is compared, so a
    /// trailing newline or extra whitespace fails the check.
    /// </summary>
    private const string _ИдентификаторХранилища = "26E21C83-8E8B-4c32-AF84-4AB0D82A6C11";

    /// <summary>
    /// These are keys into Component.Events. Each event stores its handlers under its own key
    /// object, so the three objects must stay distinct.
    /// </summary>
    private static object _КлючСобытияОбИзмененииСпискаЭкземпляровСервера = new object();
    private static object _КлючСобытияОбИзмененииЭкземпляраСервера = new object();
    private static object _КлючСобытияОбИзмененииЭкземпляровСервера = new object();

    private string _ИмяПапкиСервера;
    private string _ИмяБазовогоФайлаКонфигурацииСервера;
    private string _ИмяПапкиЭкземпляровСервера;
    /// <summary>
    /// This field is null until the first Обновить reaches its assignment.
    /// </summary>
    private List<ЭкземплярСервера> _ЭкземплярыСервера;
    private IContainer components;
    private FileSystemWatcher _НаблюдениеЗаФайловойСистемой;
    /// <summary>
    /// Cache for _ВерсияХранилища, where -1 means the Version file has not been read yet. Обновить
    /// resets it so that a replaced folder is read afresh.
    /// </summary>
    private int _ПоследняяВерсияХранилища = -1;

    public Контроллер()
    {
      InitializeComponent();
    }

    public Контроллер(IContainer container)
    {
      container.Add(this);
      InitializeComponent();
    }

    /// <summary>
    /// Перечитывает папку экземпляров сервера и при необходимости обновляет её формат.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Обновить()
    {
      // The watcher is off while this method creates and renames folders. It is switched back on
      // only at the very end, so after any exception it stays off.
      _НаблюдениеЗаФайловойСистемой.EnableRaisingEvents = false;
      _ПоследняяВерсияХранилища = -1;
      // GetFullPath normalises the combined path. For example, "C:\Srv\..\Srv" plus "Instances"
      // becomes "C:\Srv\Instances".
      _ИмяПапкиЭкземпляровСервера = Path.GetFullPath(Path.Combine(_ИмяПапкиСервера, КраткоеИмяПапкиЭкземпляровСервера));
      Trace.TraceInformation(Resource.String62, ProductName.Name, _ИмяПапкиЭкземпляровСервера);
      _ИмяБазовогоФайлаКонфигурацииСервера = Path.Combine(_ИмяПапкиСервера, КраткоеИмяБазовогоФайлаКонфигурацииСервера);
      if (!File.Exists(_ИмяБазовогоФайлаКонфигурацииСервера))
        throw new ApplicationException(string.Format(Resource.String61, ProductName.Name, _ИмяБазовогоФайлаКонфигурацииСервера));
      if (!Directory.Exists(_ИмяПапкиЭкземпляровСервера))
      {
        try
        {
          Directory.CreateDirectory(_ИмяПапкиЭкземпляровСервера);
        }
        catch (ThreadAbortException)
        {
          // ThreadAbortException is rethrown unchanged throughout this class, so an abort is never
          // wrapped into an ApplicationException.
          throw;
        }
        catch (Exception ex)
        {
          throw new ApplicationException(string.Format(Resource.String60, ProductName.Name, _ИмяПапкиЭкземпляровСервера), ex);
        }
      }
      try
      {
        // The identifier is checked before the upgrade, because the upgrade is what writes it. A
        // version 1 folder passes without an identifier.
        if (!_ИдентификаторХранилищаВерен())
          throw new ApplicationException(Resource.String59);
        _ОбновитьХранилище();
        // Each subdirectory counts as one instance. Plain files such as Version and Identifier are
        // not listed.
        string[] имена = _ПолучитьИменаПапокЭкземпляроаСерверов();
        _ЭкземплярыСервера = new List<ЭкземплярСервера>(имена.Length);
        foreach (string имя in имена)
        {
          try
          {
            _ЭкземплярыСервера.Add(ЭкземплярСервера.Загрузить(this, имя));
          }
          catch (ThreadAbortException)
          {
            throw;
          }
          catch (Exception ex)
          {
            // A folder that fails to load is traced and skipped, so one broken instance does not
            // empty the whole list.
            Trace.TraceError(ex.ToString());
          }
        }
      }
      catch (ThreadAbortException)
      {
        throw;
      }
      catch (Exception ex)
      {
        // Any other failure is wrapped with the folder path, traced and rethrown. In that case the
        // events below are not raised and the watcher is not re-armed.
        ApplicationException ошибка = new ApplicationException(string.Format(Resource.String58, ProductName.Name, _ИмяПапкиЭкземпляровСервера), ex);
        Trace.TraceError(ошибка.ToString());
        throw ошибка;
      }
      // The list event and then the general change event fire once per reload, whether or not the
      // content changed.
      _ГенерацияСобытияОбИзмененииСпискаЭкземпляровСервера();
      _НаблюдениеЗаФайловойСистемой.Path = _ИмяПапкиЭкземпляровСервера;
      _НаблюдениеЗаФайловойСистемой.EnableRaisingEvents = true;
    }

    public string ИмяПапкиСервера
    {
      get { return _ИмяПапкиСервера; }
      set
      {
        // Assigning the current value does nothing. Any other value is stored first and then
        // triggers a full reload, which can throw after the new name is already kept.
        if (value == _ИмяПапкиСервера)
          return;
        _ИмяПапкиСервера = value;
        Обновить();
      }
    }

    public string ИмяПапкиЭкземпляровСервера
    {
      get { return _ИмяПапкиЭкземпляровСервера; }
    }

    private string[] _ПолучитьИменаПапокЭкземпляроаСерверов()
    {
      return Directory.GetDirectories(_ИмяПапкиЭкземпляровСервера);
    }

    private string _ИмяФайлаВерсииХранилища
    {
      get { return Path.Combine(_ИмяПапкиЭкземпляровСервера, "Version"); }
    }

    /// <summary>
    /// Version 1 is represented by the absence of the Version file. A file holding "1" is rejected,
    /// and text that does not parse as a number also ends as an ApplicationException with the parse
    /// error inside.
    /// </summary>
    private int _ВерсияХранилища
    {
      get
      {
        if (_ПоследняяВерсияХранилища != -1)
          return _ПоследняяВерсияХранилища;
        string имяФайла = _ИмяФайлаВерсииХранилища;
        try
        {
          if (!File.Exists(имяФайла))
            _ПоследняяВерсияХранилища = 1;
          else
          {
            _ПоследняяВерсияХранилища = int.Parse(File.ReadAllText(имяФайла));
            if (_ПоследняяВерсияХранилища == 1)
              throw new ApplicationException(Resource.String57);
          }
          return _ПоследняяВерсияХранилища;
        }
        catch (ThreadAbortException)
        {
          throw;
        }
        catch (Exception ex)
        {
          throw new ApplicationException(Resource.String56, ex);
        }
      }
      set
      {
        if (value < 1)
          throw new ArgumentOutOfRangeException();
        if (value == _ПоследняяВерсияХранилища)
          return;
        string имяФайла = _ИмяФайлаВерсииХранилища;
        try
        {
          // Writing 1 deletes the file, so "no file" stays the only form of version 1. The cache
          // is updated only after the file operation succeeds.
          if (value == 1)
            File.Delete(имяФайла);
          else
            File.WriteAllText(имяФайла, value.ToString());
          _ПоследняяВерсияХранилища = value;
        }
        catch (ThreadAbortException)
        {
          throw;
        }
        catch (Exception ex)
        {
          throw new ApplicationException(Resource.String55, ex);
        }
      }
    }

    private void _ОбновитьХранилище()
    {
      // The loop repeats until a known final version is reached. Version 1 is upgraded, the setter
      // stores 2, and the next pass returns. Any other number is traced and the folder is left as
      // is.
      while (true)
      {
        int версия = _ВерсияХранилища;
        switch (версия)
        {
          case 1:
            _ОбновитьХранилищеДоВерсии2();
            break;
          case 2:
            return;
          default:
            Trace.WriteLine(string.Format(Resource.String54, ProductName.Name, версия));
            return;
        }
      }
    }

    /// <summary>
    /// Renames instance folders whose names begin with "jalmezo" in any case. The prefix and
    /// separators are removed, then a leading "20", "2_0" or "2". For example "JalmeZo_2_0 Main"
    /// becomes "Main". "JalmeZo 2" would become empty, so it falls back to "2". Other folders are
    /// left as they are.
    /// </summary>
    private void _ОбновитьХранилищеДоВерсии2()
    {
      string[] папки = _ПолучитьИменаПапокЭкземпляроаСерверов();
      for (int индекс = 0; индекс < папки.Length; индекс++)
      {
        string папка = папки[индекс];
        string новоеИмя = null;
        string краткоеИмя = Path.GetFileName(папка);
        // The prefix match ignores case, so "JALMEZO-X" matches. Remove then strips seven
        // characters from the original text.
        if (краткоеИмя.ToLower().StartsWith("jalmezo"))
        {
          новоеИмя = краткоеИмя.Remove(0, "jalmezo".Length);
          новоеИмя = новоеИмя.TrimStart('_', ' ', '-');
          string безПрефикса = новоеИмя;
          // The order of checks matters. "20 Main" loses "20", and "2_0 Main" fails the first test
          // and loses "2_0". If "2" were tested first, "20 Main" would be left as "0 Main".
          if (новоеИмя.StartsWith("20"))
            новоеИмя = новоеИмя.Remove(0, 2);
          else if (новоеИмя.StartsWith("2_0"))
            новоеИмя = новоеИмя.Remove(0, 3);
          else if (новоеИмя.StartsWith("2"))
            новоеИмя = новоеИмя.Remove(0, 1);
          новоеИмя = новоеИмя.TrimStart('_', ' ', '-');
          if (string.IsNullOrEmpty(новоеИмя))
            новоеИмя = безПрефикса;
        }
        if (!string.IsNullOrEmpty(новоеИмя))
        {
          новоеИмя = Path.Combine(_ИмяПапкиЭкземпляровСервера, новоеИмя);
          string свободноеИмя = новоеИмя;
          int номер = 2;
          // Name clashes get a number appended. If "Main" already exists, the code tries "Main 2",
          // then "Main 3", and so on until it finds a free name.
          while (Directory.Exists(свободноеИмя))
          {
            свободноеИмя = новоеИмя + " " + номер.ToString();
            if (индекс > 10000)
              throw new InvalidOperationException(Resource.String53);
            номер++;
          }
          новоеИмя = свободноеИмя;
          Directory.Move(папка, новоеИмя);
        }
      }
      // The identifier is written before the version is stored, so version 2 never appears on disk
      // without an identifier. If either write fails, the next run still sees version 1 and
      // repeats the upgrade.
      _ЗаписатьИдентификаторХранилища();
      _ВерсияХранилища = 2;
    }

    private string _ИмяФайлаИдентификатораХранилища
    {
      get { return Path.Combine(_ИмяПапкиЭкземпляровСервера, "Identifier"); }
    }

    private bool _ИдентификаторХранилищаВерен()
    {
      string имяФайла = _ИмяФайлаИдентификатораХранилища;
      // Because of short-circuit evaluation, the Identifier file is not read for version 1.
      // Reading _ВерсияХранилища here can itself throw.
      return _ВерсияХранилища == 1 || (File.Exists(имяФайла) && File.ReadAllText(имяФайла) == _ИдентификаторХранилища);
    }

    private void _ЗаписатьИдентификаторХранилища()
    {
      File.WriteAllText(_ИмяФайлаИдентификатораХранилища, _ИдентификаторХранилища);
    }

    public ЭкземплярСервера[] ЭкземплярыСервера
    {
      // Returns a new array, so callers cannot change the internal list through it.
      get { return _ЭкземплярыСервера.ToArray(); }
    }

    public event EventHandler СписокЭкземпляровСервераИзменён
    {
      add { Events.AddHandler(_КлючСобытияОбИзмененииСпискаЭкземпляровСервера, value); }
      remove { Events.RemoveHandler(_КлючСобытияОбИзмененииСпискаЭкземпляровСервера, value); }
    }

    private void _ГенерацияСобытияОбИзмененииСпискаЭкземпляровСервера()
    {
      EventHandler обработчик = (EventHandler)Events[_КлючСобытияОбИзмененииСпискаЭкземпляровСервера];
      if (обработчик != null)
        обработчик(this, EventArgs.Empty);
      _ГенерацияСобытияОбИзмененииЭкземпляровСервера();
    }

    public event ОбработчикСобытияОбИзмененииЭкземпляраСервера ЭкземплярСервераИзменён
    {
      add { Events.AddHandler(_КлючСобытияОбИзмененииЭкземпляраСервера, value); }
      remove { Events.RemoveHandler(_КлючСобытияОбИзмененииЭкземпляраСервера, value); }
    }

    private void _ГенерацияСобытияОбИзмененииЭкземпляраСервера(ПараметрыСобытияОбИзмененииЭкземпляраСервера параметрыСобытияОбИзмененииЭкземпляраСервера)
    {
      ОбработчикСобытияОбИзмененииЭкземпляраСервера обработчик = (ОбработчикСобытияОбИзмененииЭкземпляраСервера)Events[_КлючСобытияОбИзмененииЭкземпляраСервера];
      if (обработчик != null)
        обработчик(this, параметрыСобытияОбИзмененииЭкземпляраСервера);
      _ГенерацияСобытияОбИзмененииЭкземпляровСервера();
    }

    internal void СообщитьОСозданииЭкземпляраСервера(ЭкземплярСервера экземплярСервера)
    {
      lock (this)
      {
        // A second report with exactly the same name, compared case-sensitively, is ignored and
        // raises no event. The event is raised after the lock is released.
        if (_ЭкземплярыСервера.Exists(i => i.Имя == экземплярСервера.Имя))
          return;
        _ЭкземплярыСервера.Add(экземплярСервера);
      }
      _ГенерацияСобытияОбИзмененииСпискаЭкземпляровСервера();
    }

    internal void СообщитьОбУдаленииЭкземпляраСервера(ЭкземплярСервера экземплярСервера)
    {
      lock (this)
      {
        // Removes every entry with that name. If nothing was removed, no event is raised.
        if (_ЭкземплярыСервера.RemoveAll(i => i.Имя == экземплярСервера.Имя) == 0)
          return;
      }
      _ГенерацияСобытияОбИзмененииСпискаЭкземпляровСервера();
    }

    internal void СообщитьОбИзмененииЭкземпляраСервера(ЭкземплярСервера экземплярСервера)
    {
      _ГенерацияСобытияОбИзмененииЭкземпляраСервера(new ПараметрыСобытияОбИзмененииЭкземпляраСервера(экземплярСервера));
    }

    public event EventHandler ЭкземплярыСервераИзменёны
    {
      add { Events.AddHandler(_КлючСобытияОбИзмененииЭкземпляровСервера, value); }
      remove { Events.RemoveHandler(_КлючСобытияОбИзмененииЭкземпляровСервера, value); }
    }

    private void _ГенерацияСобытияОбИзмененииЭкземпляровСервера()
    {
      EventHandler обработчик = (EventHandler)Events[_КлючСобытияОбИзмененииЭкземпляровСервера];
      if (обработчик != null)
        обработчик(this, EventArgs.Empty);
    }

    public bool НетНиОдногоЭкземпляраСервера
    {
      get { return _ЭкземплярыСервера.Count == 0; }
    }

    public ЭкземплярСервера СоздатьНовыйЭкземплярСервера()
    {
      return ЭкземплярСервера.Создать(this, _ИмяБазовогоФайлаКонфигурацииСервера);
    }

    public bool ЭкземплярСервераСуществует(string имя)
    {
      foreach (ЭкземплярСервера экземпляр in _ЭкземплярыСервера)
      {
        // This comparison ignores case through ToLower, unlike the exact name match used by the
        // Сообщить methods.
        if (экземпляр.Имя.ToLower() == имя.ToLower())
          return true;
      }
      return false;
    }

    /// <summary>
    /// Each of these handlers reloads the whole list. The watcher calls them on its own threads,
    /// and the synchronized Обновить serialises them with the lock(this) blocks.
    /// </summary>
    private void _НаблюдениеЗаФайловойСистемой_Created(object sender, FileSystemEventArgs e)
    {
      Обновить();
    }

    private void _НаблюдениеЗаФайловойСистемой_Deleted(object sender, FileSystemEventArgs e)
    {
      Обновить();
    }

    private void _НаблюдениеЗаФайловойСистемой_Renamed(object sender, RenamedEventArgs e)
    {
      Обновить();
    }

    /// <summary>
    /// Changes to last-write time arrive here and cause no reload.
    /// </summary>
    private void _НаблюдениеЗаФайловойСистемой_Changed(object sender, FileSystemEventArgs e)
    {
    }

    public ЭкземплярСервера ПолучитьЭкземплярСервераИспользующегоСетевойПорт(string порт, ЭкземплярСервера кроме)
    {
      foreach (ЭкземплярСервера экземпляр in _ЭкземплярыСервера)
      {
        // The exclusion compares references, so the instance being edited is skipped even if
        // another instance shares its name. The first match is returned, or null if there is none.
        if (!object.ReferenceEquals(экземпляр, кроме) && экземпляр.ИспользуетСетевойПорт(порт))
          return экземпляр;
      }
      return null;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      // The watcher is created in InitializeComponent and is not added to components, so it is
      // disposed separately here.
      if (disposing)
        _НаблюдениеЗаФайловойСистемой.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// The watcher is enabled here before any Path is set. Обновить later turns it off, assigns the
    /// instances folder and turns it back on, watching folder names and last-write times for every
    /// entry.
    /// </summary>
    private void InitializeComponent()
    {
      this._НаблюдениеЗаФайловойСистемой = new FileSystemWatcher();
      ((ISupportInitialize)this._НаблюдениеЗаФайловойСистемой).BeginInit();
      this._НаблюдениеЗаФайловойСистемой.EnableRaisingEvents = true;
      this._НаблюдениеЗаФайловойСистемой.Filter = "*";
      this._НаблюдениеЗаФайловойСистемой.NotifyFilter = NotifyFilters.DirectoryName | NotifyFilters.LastWrite;
      this._НаблюдениеЗаФайловойСистемой.Created += new FileSystemEventHandler(this._НаблюдениеЗаФайловойСистемой_Created);
      this._НаблюдениеЗаФайловойСистемой.Deleted += new FileSystemEventHandler(this._НаблюдениеЗаФайловойСистемой_Deleted);
      this._НаблюдениеЗаФайловойСистемой.Renamed += new RenamedEventHandler(this._НаблюдениеЗаФайловойСистемой_Renamed);
      this._НаблюдениеЗаФайловойСистемой.Changed += new FileSystemEventHandler(this._НаблюдениеЗаФайловойСистемой_Changed);
      ((ISupportInitialize)this._НаблюдениеЗаФайловойСистемой).EndInit();
    }

    public class ПараметрыСобытияОбИзмененииЭкземпляраСервера : EventArgs
    {
      public readonly ЭкземплярСервера ЭкземплярСервера;

      public ПараметрыСобытияОбИзмененииЭкземпляраСервера(ЭкземплярСервера экземплярСервера)
      {
        this.ЭкземплярСервера = экземплярСервера;
      }
    }

    public delegate void ОбработчикСобытияОбИзмененииЭкземпляраСервера(object sender, ПараметрыСобытияОбИзмененииЭкземпляраСервера e);
  }
}
