/*
 * Adapts a ParameterizedThreadStart so that whichever thread runs it is registered in
 * ProcessThreadMonitor under the given name while the callback runs, and unregistered in a finally
 * block even when it throws.
 */
using System;
using System.Threading;

namespace Dravodor.JalmeZo.ThreadManagement
{
  public class ParameterizedThreadStartMonitor
  {
    readonly String _Name;
    readonly ParameterizedThreadStart _Callback;

    public ParameterizedThreadStartMonitor(ParameterizedThreadStart callback, string name)
    {
      this._Callback = callback;
      this._Name = name;
    }

    public void ParameterizedThreadStart(object obj)
    {
      ProcessThreadMonitor.RegisterThread(this._Name);
      try
      {
        this._Callback(obj);
      }
      finally
      {
        ProcessThreadMonitor.UnregisterThread();
      }
    }
  }
}
