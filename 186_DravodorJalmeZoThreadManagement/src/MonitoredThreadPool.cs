/*
 * Passes calls through to the .NET ThreadPool. The QueueUserWorkItem overloads also name the pool
 * thread and list it in ThreadMonitor while the callback runs. Each queued item removes its thread
 * in a finally block, so an exception from the callback still clears the entry.
 */
using System;
using System.Security;
using System.Threading;

namespace Dravodor.JalmeZo.ThreadManagement
{
  public static class MonitoredThreadPool
  {
    [SecuritySafeCritical]
    public static bool QueueUserWorkItem(WaitCallback callBack, String name)
    {
      return QueueUserWorkItem(callBack, null, name);
    }

    [SecuritySafeCritical]
    public static bool QueueUserWorkItem(WaitCallback callBack, object state, String name)
    {
      // The lambda ignores the pool's own state argument and passes the captured state to the
      // callback instead.
      return ThreadPool.QueueUserWorkItem(_ =>
      {
        // This sets the name on the pool thread the item runs on. A thread's name can be set only
        // once, so a reused pool thread keeps the name it was given first.
        try { Thread.CurrentThread.Name = name; } catch (InvalidOperationException) { }
        // Registration is keyed by managed thread id, so a pool thread that runs several items in
        // turn reuses one entry, which each item adds and removes.
        ThreadMonitor.Add(Thread.CurrentThread);
        try
        {
          callBack(state);
        }
        finally
        {
          ThreadMonitor.Remove(Thread.CurrentThread);
        }
      });
    }

    public static void GetAvailableThreads(out int workerThreads, out int completionPortThreads)
    {
      ThreadPool.GetAvailableThreads(out workerThreads, out completionPortThreads);
    }

    public static void GetMaxThreads(out int workerThreads, out int completionPortThreads)
    {
      ThreadPool.GetMaxThreads(out workerThreads, out completionPortThreads);
    }

    public static void GetMinThreads(out int workerThreads, out int completionPortThreads)
    {
      ThreadPool.GetMinThreads(out workerThreads, out completionPortThreads);
    }

    public static bool SetMaxThreads(int workerThreads, int completionPortThreads)
    {
      return ThreadPool.SetMaxThreads(workerThreads, completionPortThreads);
    }

    public static bool SetMinThreads(int workerThreads, int completionPortThreads)
    {
      return ThreadPool.SetMinThreads(workerThreads, completionPortThreads);
    }

    /// <summary>
    /// Unlike the QueueUserWorkItem overloads, this neither names the thread nor registers it in
    /// ThreadMonitor.
    /// </summary>
    public static bool UnsafeQueueUserWorkItem(WaitCallback callBack, object state)
    {
      return ThreadPool.UnsafeQueueUserWorkItem(callBack, state);
    }
  }
}
