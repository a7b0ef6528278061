/*
 * Keeps a lock-guarded map from managed thread id to Thread for threads started through
 * MonitoredThread or MonitoredThreadPool, and offers inspection and stopping by id. GetThreadInfo
 * and StopThreads both look threads up through GetThread, which throws ArgumentException for an id
 * not in the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

namespace Dravodor.JalmeZo.ThreadManagement
{
  public static class ThreadMonitor
  {
    static readonly Dictionary<int, Thread> _ThreadList = new Dictionary<int, Thread>();
    static readonly Object _Locker = new object();

    internal static void Add(Thread thread)
    {
      lock (_Locker)
      {
        // Indexer assignment means a reused id overwrites the previous thread instead of throwing.
        _ThreadList[thread.ManagedThreadId] = thread;
      }
    }

    internal static void Remove(Thread thread)
    {
      lock (_Locker)
      {
        _ThreadList.Remove(thread.ManagedThreadId);
      }
    }

    public static int[] ThreadIDs
    {
      get
      {
        lock(_Locker)
          return _ThreadList.Keys.ToArray();
      }
    }

    public static String GetThreadInfo(int threadID)
    {
      var thread = GetThread(threadID);


      StringBuilder sb = new StringBuilder();
      sb.AppendFormat("Name: {0}\r\n", thread.Name);
      sb.AppendFormat("Id: {0}\r\n", thread.ManagedThreadId);
      sb.AppendFormat("ExecutionContext: {0}\r\n", thread.ExecutionContext);
      sb.AppendFormat("Priority: {0}\r\n", thread.Priority);
      sb.AppendFormat("ThreadState: {0}\r\n", thread.ThreadState);

      // The calling thread is skipped because suspending itself would leave nobody to resume it.
      // Other threads are suspended only long enough to capture their stack, and any failure just
      // omits the CallStack line.
      if (thread.ManagedThreadId != Thread.CurrentThread.ManagedThreadId)
      {
        try
        {
          thread.Suspend();
          var frames = new System.Diagnostics.StackTrace(thread, false);
          sb.AppendFormat("CallStack: {0}\r\n", frames.ToString());
        }
        catch { }
        finally
        {
          try
          {
            thread.Resume();
          }
          catch { }
        }
      }

      return sb.ToString();
    }

    static Thread GetThread(int threadID)
    {
      lock (_Locker)
      {
        Thread thread;
        if (!_ThreadList.TryGetValue(threadID, out thread))
          throw new ArgumentException("Invalid argument 'threadID'.");
        return thread;
      }
    }

    public static void StopThreads(params int[] ids)
    {
      if (ids == null || ids.Length == 0)
        throw new ArgumentNullException("ids");

      foreach (var item in ids)
      {
        // An id missing from the map throws from GetThread outside the try, which ends the loop
        // after earlier threads were already aborted.
        var t = GetThread(item);
        try
        {
          t.Abort();
          t.Join();
        }
        catch { }
      }
    }
  }
}
