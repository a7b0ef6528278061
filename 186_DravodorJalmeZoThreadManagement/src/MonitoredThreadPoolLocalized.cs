/*
 * Queues work through MonitoredThreadPool and carries the caller's current culture and UI culture
 * over to the pool thread; when Enabled is false it runs the callback synchronously on the calling
 * thread instead.
 */
using System;
using System.Threading;

namespace Dravodor.JalmeZo.ThreadManagement
{
  public static class MonitoredThreadPoolLocalized
  {
    static MonitoredThreadPoolLocalized()
    {
      MonitoredThreadPoolLocalized.Enabled = true;
    }

    public static bool Enabled { get; set; }
    public static void QueueUserWorkItem(WaitCallback callBack, String name)
    {
      QueueUserWorkItem(callBack, null, name);
    }
    public static bool QueueUserWorkItem(WaitCallback callBack, object state, String name)
    {
      if (!MonitoredThreadPoolLocalized.Enabled)
      {
        // In disabled mode the caller blocks until the callback returns, and the callback's
        // exceptions reach the caller.
        callBack(state);
        return true;
      }

      var cultureInfo = Thread.CurrentThread.CurrentCulture;
      var cultureUIInfo = Thread.CurrentThread.CurrentUICulture;

      return MonitoredThreadPool.QueueUserWorkItem(_ =>
      {
        Thread.CurrentThread.CurrentCulture = cultureInfo;
        Thread.CurrentThread.CurrentUICulture = cultureUIInfo;
        callBack(state);
      },
      state,
      name);

    }

  }
}
