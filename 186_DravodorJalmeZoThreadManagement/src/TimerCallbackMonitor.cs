/*
 * Adapts a TimerCallback so the thread running each tick is registered in ProcessThreadMonitor
 * under the given name while the callback runs, and unregistered in a finally block.
 */
using System;
using System.Threading;

namespace Dravodor.JalmeZo.ThreadManagement
{
  public class TimerCallbackMonitor
  {
    readonly String _Name;
    readonly TimerCallback _Callback;

    public TimerCallbackMonitor(TimerCallback callback, string name)
    {
      this._Callback = callback;
      this._Name = name;
    }

    public void TimerCallback(object state)
    {
      ProcessThreadMonitor.RegisterThread(this._Name);
      try
      {
        this._Callback(state);
      }
      finally
      {
        ProcessThreadMonitor.UnregisterThread();
      }
    }
  }
}
