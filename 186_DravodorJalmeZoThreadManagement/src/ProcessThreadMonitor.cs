/*
 * Keeps a registry of threads that call RegisterThread, indexed by managed thread id and,
 * case-insensitively, by name. UnregisterThread, called on the same thread, raises
 * OnBeforeUnregisterThread, stops that thread's stopwatch and drops the id entry. It leaves the
 * name entry in place, so Informations, which reads the name map, still lists finished threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Dravodor.JalmeZo.ThreadManagement
{
  public static class ProcessThreadMonitor
  {
    static Dictionary<int, ProcessThreadInformation> _Threads = new Dictionary<int, ProcessThreadInformation>();
    static Dictionary<String, ProcessThreadInformation> _NamesToThreads = new Dictionary<string, ProcessThreadInformation>(StringComparer.InvariantCultureIgnoreCase);
    static HashSet<string> _ThreadNamesFilter = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
    public static void RegisterThread(String name = null)
    {
      if (string.IsNullOrEmpty(name))
        name = Thread.CurrentThread.Name;

      // A non-empty filter admits only listed names; an empty filter admits every thread.
      if (ProcessThreadMonitor._ThreadNamesFilter.Count > 0)
      {
        if (!ProcessThreadMonitor._ThreadNamesFilter.Contains(name))
        {
          return;
        }
      }


      // A repeated name or id replaces the earlier entry; a null name is stored by id only and
      // never appears in Informations.
      var info = new ProcessThreadInformation(name);
      lock (_Threads)
        _Threads[Thread.CurrentThread.ManagedThreadId] = info;
      if (name != null)
        lock (_NamesToThreads)
          _NamesToThreads[name] = info;
    }

    public static event EventHandler OnBeforeUnregisterThread;
    public static void UnregisterThread()
    {

      if( ProcessThreadMonitor.OnBeforeUnregisterThread != null )
      {
        try
        {
          // Handler exceptions are swallowed so unregistration still proceeds; the sender is null.
          ProcessThreadMonitor.OnBeforeUnregisterThread( null, EventArgs.Empty );
        }
        catch { }
      }

      ProcessThreadInformation info;
      lock (_Threads)
      {
        if( _Threads.TryGetValue(Thread.CurrentThread.ManagedThreadId, out info))
        {
          info.Startwatch.Stop();
        }
      }

      lock (_Threads)
        _Threads.Remove(Thread.CurrentThread.ManagedThreadId);
    }


    public static ProcessThreadInformation[] Informations
    {
      get
      {
        lock (_NamesToThreads)
          return _NamesToThreads.Values.ToArray();
      }
    }

    public static String[] ThreadNamesFilter
    {
      get
      {
        return _ThreadNamesFilter.ToArray();
      }
      set
      {
        // A null value just clears the filter; changes affect only later registrations.
        _ThreadNamesFilter.Clear();
        if (value != null)
        {
          foreach (var item in value)
          {
            _ThreadNamesFilter.Add(item);
          }
        }
      }
    }
  }
}
